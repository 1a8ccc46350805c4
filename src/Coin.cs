using UnityEngine;

/// <summary>
/// A coin's trigger: the player who touches it gets its value and the coin disappears.
/// </summary>
public class Coin : MonoBehaviour
{
    public float value = 1;

    void OnTriggerEnter2D(Collider2D other)
    {
        GlobalSceneSettings.AddCoins(value);
        Destroy(gameObject);
    }
}
