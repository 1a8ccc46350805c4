using UnityEngine;

/// <summary>
/// The trigger under the level: hands the player's collider that falls into it to the death handler.
/// </summary>
public class DeathZone : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        GlobalSceneSettings.PlayerDeathZone(other);
    }
}
