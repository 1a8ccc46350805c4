/*
 * Holds the game-wide static settings and the one shared UserGameState that other scripts read
 * directly. The MonoBehaviour part only keeps its object alive across scene loads.
 */
using UnityEngine;

public class GlobalGameSettings : MonoBehaviour {
    public enum GameLevel
    {
        white,
        blue,
        purple
    }


    /// <summary>
    /// Created when the type is first initialised, and the saved progress is loaded at that point.
    /// </summary>
    public static GameState.UserGameState MainState = new GameState.UserGameState();

    public const string play_google = "https://play.google.com/store/apps/details?id=com.ixvirel.aliceruner";

    public static GameLevel CurentGameLevel = GameLevel.white;
    public static bool ShowHelpImage = true;

    public static float blueLegueCost = 30;
    public static float purpleLegueCost = 50;
    public static float CastleCost = 1000f;

    /// <summary>
    /// Ad-free window length in hours and the number of videos needed to open it, used by IsAds and
    /// NoAdsVideoIsWatch.
    /// </summary>
    public static double NoAdsHours = 2; // 2
    public static int TatalVideoNoAdsCount = 3;
    public static int ShowAddCoinsBtnTimes = 5;
    public static string strVideoAddCoins = "videoAddCoins";
    public static string strVideoAdsOff = "videoAdsOff";
    public static string strSkipVideo = "video";

    // Use this for initialization
	void Start () {
        // Keeps this object across scene reloads.
        DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
