/*
 * Runs one gameplay session. Each physics step adds one point and raises gameSpeed until
 * PlayerDeathZone sets isGameOver. GameOver then runs one second later to save results, maybe show
 * ads, swap the canvases and pause time. ReloadGameScene resets the statics and reloads the active
 * scene. Score, Coins, speed and flags are static so other scripts can reach them without a
 * reference.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class GlobalSceneSettings : MonoBehaviour {

    public static bool IsAndroidBuild = true;

    public static float StartGameSpeed = 0.7f;// 0.7f;
    public static float gameSpeed = StartGameSpeed;
    public static float gameSpeedAdd = 0.0008f;

    public static float Score = 0;
    public static float Coins = 0;

    public static bool isGameOver = false;
    public GameObject GamePlayCanvas;
    public GameObject GameOverCanvas;

    public GameObject DeathPrefab;
    private static GameObject stDeathPrefab;
    
    public GameObject music;


    public GoogleMobileAdsDemoScript Admob;

    private static bool isFirst = true;

    public static AudioSource GMPMusic;
    public static bool IsNewRecord = false;

    public GameObject objHelpImage;

    public static int GamesForAddCoiunBtn = 0;

    void Awake()
    {
        if (GlobalGameSettings.ShowHelpImage)
        {
            // While ShowHelpImage is set, the help image is shown and time is frozen until
            // something else sets timeScale again.
            Time.timeScale = 0;
            objHelpImage.SetActive(true);
        }
    }

	// Use this for initialization
	void Start () {
        Admob.RequestBanner();

        GameOverCanvas.SetActive(false);
        
        // Copied to a static field because the static PlayerDeathZone has no instance to read it
        // from.
        stDeathPrefab = DeathPrefab;
    }
	
	// Update is called once per frame
	void FixedUpdate () {
        // Если игра закончилась - даст время померать
        if (!isGameOver)
        {
            // Score and speed grow once per physics step while the player is alive. After death,
            // GameOver is scheduled only when none is already pending.
            IcreaseTimeScore();
            IcreaseGameSpeed();
        }
        else if (!IsInvoking("GameOver"))
            PlayerDeath();
	}

    private void IcreaseTimeScore()
    {
        AddScore(1);
    }

    /// <summary>
    /// Прибавить к текущему счету
    /// </summary>
    /// <param name="addSc"></param>
    public static void AddScore(float addSc)
    {
        Score += addSc;
    }

    public static void AddCoins(float addCns)
    {
        Coins += addCns;
    }

    private void IcreaseGameSpeed()
    {
        gameSpeed += gameSpeedAdd;
    }

    // Обработчик события подения игрока
    public static void PlayerDeathZone(Collider2D player)
    {
        isGameOver = true;
        Transform playerTransform = player.gameObject.GetComponent<Transform>();
        // z of -9 puts the death effect at a fixed depth, and the effect takes on half the
        // player's velocity.
        Vector3 dethPos = new Vector3(playerTransform.position.x, playerTransform.position.y, -9);
        GameObject gm = (GameObject)Instantiate(stDeathPrefab, dethPos, new Quaternion());
        gm.GetComponent<Rigidbody2D>().velocity = player.gameObject.GetComponent<Rigidbody2D>().velocity / 2;
        
        Destroy(player.gameObject);
    }

    public void PlayerDeath()
    {
        Invoke("GameOver", 1);
    }

    public void GameOver()
    {
        SaveResults();
        // Counts games across reloads, since ReloadGameScene does not reset it.
        GamesForAddCoiunBtn++;
        if (GlobalGameSettings.MainState.IsAds())
        {
            // ПОказываем БАННЕР и видео
            if (Appodeal.isLoaded(Appodeal.BANNER_TOP))
            {
                Appodeal.show(Appodeal.BANNER_TOP);
            }
            else
                Admob.bannerView.Show();

            ShowVideo();
        }

        GamePlayCanvas.SetActive(false);
        GameOverCanvas.SetActive(true);
        // A timeScale of 0 also stops FixedUpdate until the reload sets it back to 1.
        Time.timeScale = 0;
    }

    private void SaveResults()
    {
        // Passes the score only if it beats the stored best, otherwise 0, which means no record.
        // With a best of 120, a score of 150 passes 150 and a score of 100 passes 0.
        float sc = Score > GlobalGameSettings.MainState.mEasy_Game_Score ? Score : 0;
        GlobalGameSettings.MainState.SetGameOverStatistic(Coins, sc);
    }

    public void ReloadGameScene()
    {
        Appodeal.hide(Appodeal.BANNER_TOP);
        Admob.bannerView.Destroy();
        Admob.RequestBanner();
        IsNewRecord = false;
        isGameOver = false;
        gameSpeed = StartGameSpeed;
        Score = 0;
        Coins = 0;

        GamePlayCanvas.SetActive(true);
        GameOverCanvas.SetActive(false);
        
        // These static flags survive a scene load, so they are cleared by hand.
        UnitySampleAssets._2D.PlatformerCharacter2D.oneJump = false;
        UnitySampleAssets._2D.PlatformerCharacter2D._Jump = false;
        UnitySampleAssets._2D.PlatformerCharacter2D._Rush = false;

        // GameOver left time at 0, so it must be restored before the scene starts again.
        Time.timeScale = 1;
        // Brings back the player.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    private static int intersCount = 0;
    void ShowVideo()
    {
        // A video is tried only on every fourth call: three calls raise the counter to 3, and the
        // fourth resets it and tries Appodeal and then Unity Ads. It skips the video if neither is
        // ready.
        if (intersCount >= 3)
        {
            intersCount = 0;
            // ПОказываем  видео
            if (Appodeal.isLoaded(Appodeal.VIDEO))
            {
                Appodeal.show(Appodeal.VIDEO);
            }
            else if (Advertisement.IsReady(GlobalGameSettings.strSkipVideo))
            {
                Advertisement.Show(GlobalGameSettings.strSkipVideo);
            }
        }
        else
            intersCount++;  
    }
}
