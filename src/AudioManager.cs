using UnityEngine;

/// <summary>
/// Named sounds of the game scene, each an AudioSource named after its sound.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    public AudioSource[] sounds;

    void Awake()
    {
        instance = this;
    }

    public void PlaySound(string name)
    {
        // Silent while the player has switched the sound off.
        if (!GlobalGameSettings.MainState.mSoundOn)
            return;
        foreach (AudioSource sound in sounds)
        {
            if (sound.name == name)
                sound.Play();
        }
    }
}
