/*
 * Drives the game-over screen. Each time it is enabled, it shows the current and best scores,
 * saves the diamond total, animates the footer in, shows the selected player sprite, and counts
 * toward an interstitial ad. It also logs an analytics event and subscribes to the rewarded-video
 * callback. Buttons switch panels and gameplay by sending messages to Camera.main, and nothing
 * fails if no receiver exists. OnDisable undoes what Init changed: it puts the footer back and
 * removes the reward handler, so every enable adds exactly one handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.IO;
using GoogleMobileAds.Api;
using Firebase.Analytics;

public class GameOverPanelController : MonoBehaviour
{
    private Vector2 initialFooterContainerPos;


    [SerializeField]
    private Text currentScoreText;
    [SerializeField]
    private Text bestScoreText;

    [SerializeField]
    private RectTransform ringTransform;
    [SerializeField]
    private RectTransform titleTransform;
    [SerializeField]
    private RectTransform footerContainerTransform;
    [SerializeField]
    private Image playerLeftImage;
    [SerializeField]
    private Image playerRightImage;
    [SerializeField]
    private Sprite[] playerSprites;

    [SerializeField]
    private Toggle soundToggle;

    [SerializeField]
    private GameObject earnDiamondsBtnObj;
    
    #region Unity Functions
    private void Awake()
    {
        // The footer position is captured once, before any tween moves it, so OnDisable can
        // restore it and the next slide-in starts from the same place.
        initialFooterContainerPos = footerContainerTransform.anchoredPosition;
    }

    private void OnEnable()
    {
        Init();
    }

    void Start()
    {
        // These tweens loop forever (-1), so they are started only once in Start rather than on
        // every enable.
        titleTransform.DOScale(0.55f, 1f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
        ringTransform.DORotate(Vector3.forward * 360, 4, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);

        // The toggle reflects the sound state the main menu loaded from storage.
        soundToggle.isOn = SoundManager.Instance.EnableSound;
    }

    void OnDisable()
    {
        // Moving the footer back lets the slide-in tween in Init play again on the next enable.
        footerContainerTransform.anchoredPosition = initialFooterContainerPos;

        //RewardBasedVideoAd Callbacks
        RewardBasedVideoAd.Instance.OnAdRewarded -= HandleRewardBasedVideoRewarded;
    }
    #endregion

    private void Init()
    {
        //Updating Score
        currentScoreText.text = GameManager.Instance.CurrentScore.ToString();
        // The best score is only read here; this panel never writes it.
        bestScoreText.text = "Best Score: " + DataStorage.RetrieveBestScore();

        //Store Diamonds
        DataStorage.StoreDiamonds(GameManager.Instance.Diamonds);

        //Animate Footer Buttons
        footerContainerTransform.DOAnchorPosY(-650, 0.6f).SetDelay(0.3f).SetEase(Ease.OutBack);

        //Updating Player Images
        playerLeftImage.sprite = playerSprites[GameManager.Instance.SelectedPlayerIndex];
        playerLeftImage.SetNativeSize();
        playerRightImage.sprite = playerSprites[GameManager.Instance.SelectedPlayerIndex];
        playerRightImage.SetNativeSize();

        // The counter rises once per game over, and an interstitial is shown when it is a multiple
        // of 3. For example, counts 1 and 2 show nothing, 3 shows an ad, and 6 shows the next one.
        AdMobAdsController.Instance.AdCounter++;
        if(AdMobAdsController.Instance.AdCounter % 3 == 0)
        {
            AdMobAdsController.Instance.ShowAdMobInterstitials();
        }
        FirebaseAnalytics.LogEvent("GameOver");

        // This pairs with the removal in OnDisable. Without that removal, each re-enable would add
        // another handler, and one rewarded video would grant diamonds several times.
        RewardBasedVideoAd.Instance.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // The button is shown only if a rewarded video is loaded at the moment the panel opens; it
        // is not refreshed afterward.
        earnDiamondsBtnObj.SetActive(AdMobAdsController.Instance.IsAdmobRewardedVideoLoaded());

        GameManager.Instance.IsGameContinued = false;
    }

    /* Button OnClick CallBacks */
    public void OnRetryButtonClick()
    {
        SoundManager.Instance.PlayButtonClickSound();

        // Gameplay is switched off and the flash panel shown right away, and the remaining
        // switches wait 0.15 s in StartNewGame.
        Camera.main.SendMessage("ActivateGamePlay", false, SendMessageOptions.DontRequireReceiver);
        Camera.main.SendMessage("ActivateBlackFlashPanel", true, SendMessageOptions.DontRequireReceiver);
        StartCoroutine(StartNewGame());
    }

    IEnumerator StartNewGame()
    {
        yield return new WaitForSeconds(0.15f);

        // The camera is reset first, then the HUD and gameplay are switched on, and the game-over
        // panel is hidden last, which also triggers this component's OnDisable cleanup.
        Camera.main.SendMessage("ResetCamera", true, SendMessageOptions.DontRequireReceiver);
        Camera.main.SendMessage("ActivateGameHUDPanel", true, SendMessageOptions.DontRequireReceiver);
        Camera.main.SendMessage("ActivateGamePlay", true, SendMessageOptions.DontRequireReceiver);
        Camera.main.SendMessage("ActivateGameOverPanel", false, SendMessageOptions.DontRequireReceiver);
    }

    public void OnRateGameButtonClick()
    {
        SoundManager.Instance.PlayButtonClickSound();
        // The market: scheme opens the store page for the app's own package identifier.
        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    public void OnLeaderBoardButtonClick()
    {
        SoundManager.Instance.PlayButtonClickSound();
        GPGController.Instance.ShowLeaderboard();
    }

    public void OnAlienShopButtonClick()
    {
        SoundManager.Instance.PlayButtonClickSound();

        // Marks that the shop was opened from the game-over panel rather than the main menu.
        GameManager.Instance.FromMainMenu = false;
        Camera.main.SendMessage("ActivateGameOverPanel", false, SendMessageOptions.DontRequireReceiver);
        Camera.main.SendMessage("ActivateShopPanel", true, SendMessageOptions.DontRequireReceiver);
    }

    public void OnSoundToggleClick()
    {
        if (soundToggle.isOn)
        {
            SoundManager.Instance.EnableSound = true;
            SoundManager.Instance.EnableGameMusic(true);
            // The stored status is 1 for on and 0 for off. The main menu treats only 1 as on.
            DataStorage.StoreSoundStatus(1);
        }
        else
        {
            SoundManager.Instance.EnableSound = false;
            SoundManager.Instance.EnableGameMusic(false);
            DataStorage.StoreSoundStatus(0);
        }
    }

    public void OnShareButtonClick()
    {
        SoundManager.Instance.PlayButtonClickSound();
        FirebaseAnalytics.LogEvent("GameCustomShare");
        StartCoroutine(TakeSSAndShare());
    }
    //Converts Unity ScreenShot to Bytes and share with Social Media
    IEnumerator TakeSSAndShare()
    {
        // Waiting for the end of the frame means the frame is fully rendered before ReadPixels
        // copies the screen.
        yield return new WaitForEndOfFrame();

        // RGB24 keeps no alpha, and false turns off mipmaps. The size matches the whole screen
        // read on the next line.
        Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        ss.Apply();

        // The same file name is used each time, so every share overwrites the previous image.
        string filePath = Path.Combine(Application.temporaryCachePath, "shared img.png");
        File.WriteAllBytes(filePath, ss.EncodeToPNG());

        // To avoid memory leaks
        Destroy(ss);

        new NativeShare().AddFile(filePath)
            .SetSubject("Alien Spin - Best Arcade Game").SetText("See my new record in Alien Spin!")
            .Share();
    }

    public void OnEardDiamondsButtonClick()
    {
        SoundManager.Instance.PlayButtonClickSound();
        AdMobAdsController.Instance.ShowAdmobRewardBasedVideo();
    }

    //Rewarding Player Diamonds based on AdMob Rewarded Video
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        Debug.Log(
            "HandleRewardBasedVideoRewarded event received for "
                        + amount + " " + type);

        FirebaseAnalytics.LogEvent("WatchAdsDiamondsReward");
        
        // The reward is always 10 diamonds, whatever args.Amount reports, and the new total is
        // saved immediately.
        GameManager.Instance.Diamonds += 10;
        DataStorage.StoreDiamonds(GameManager.Instance.Diamonds);
        Camera.main.SendMessage("ActivateDiamodsRewardDialog", true, SendMessageOptions.DontRequireReceiver);
    }

}
