/*
 * Shows the continue offer: when the panel is enabled it scales in and a countdown fills an image
 * over about three seconds. When the countdown ends, the game-over panels replace it and the
 * player object is destroyed. Pressing continue pauses the countdown and shows a rewarded video
 * through AdMobAdsController. A reward resets the player and swaps panels through messages sent to
 * the main camera. Closing the video resumes the paused countdown if the panel is still active.
 * The ad handlers are added in OnEnable and removed in OnDisable, so they run only while the panel
 * is shown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using GoogleMobileAds.Api;
using Firebase.Analytics;


public class ContinueGamePanelController : MonoBehaviour
{
    IEnumerator videoFillCoroutine;
    [SerializeField]
    private RectTransform container;
    [SerializeField]
    private Image continueFillImage;

    private void OnEnable()
    {
        Init();
    }

    void Init()
    {
        container.DOScale(1f, 0.8f).SetEase(Ease.OutBack);
        // A new coroutine object is created on each enable, so the countdown restarts from 0; the
        // field keeps it so that this same run can be stopped and later resumed from where it
        // stopped.
        videoFillCoroutine = ContinueFillingImage();
        StartCoroutine(videoFillCoroutine);
        RewardBasedVideoAd.Instance.OnAdRewarded += HandleRewardBasedVideoRewarded;
        RewardBasedVideoAd.Instance.OnAdClosed += HandleRewardBasedVideoClosed;
    }

    IEnumerator ContinueFillingImage()
    {
        continueFillImage.fillAmount = 0f;
        while (continueFillImage.fillAmount < 1f)
        {
            yield return new WaitForEndOfFrame();
            // At 0.33 per second the fill goes from 0 to 1 in about 1 / 0.33 ≈ 3.03 seconds, paced
            // by frame time.
            continueFillImage.fillAmount += Time.deltaTime * 0.33f;
        }
        DoGameOverThings();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print("HandleRewardBasedVideoRewarded event received for " + amount.ToString() + " " + type);

        PlayerController.Instance.ResetPlayerProperties();
        Camera.main.SendMessage("FocusOnPlayer", null, SendMessageOptions.DontRequireReceiver);
        Camera.main.SendMessage("ActivateBlackFlashPanel", true, SendMessageOptions.DontRequireReceiver);
        Camera.main.SendMessage("ActivateContinueGamePanel", false, SendMessageOptions.DontRequireReceiver);
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoClosed event received");
        if (isActiveAndEnabled)
        {
            StartCoroutine(videoFillCoroutine);
        }
    }

    #region Public Methods
    public void OnContinueGameButtonClick()
    {
        SoundManager.Instance.PlayButtonClickSound();
        // The countdown holds while the video plays; a video closed without a reward resumes it.
        StopCoroutine(videoFillCoroutine);
        AdMobAdsController.Instance.ShowAdmobRewardBasedVideo();
        FirebaseAnalytics.LogEvent("ContinueGame-RewadedVideo");
        GameManager.Instance.IsGameContinued = true;
    }

    public void OnNoThanksButtonClick()
    {
        SoundManager.Instance.PlayButtonClickSound();
        DoGameOverThings();
    }

    void DoGameOverThings()
    {
        Camera.main.SendMessage("ActivateContinueGamePanel", false, SendMessageOptions.DontRequireReceiver);
        Camera.main.SendMessage("ActivateGameHUDPanel", false, SendMessageOptions.DontRequireReceiver);
        Camera.main.SendMessage("ActivateGameOverPanel", true, SendMessageOptions.DontRequireReceiver);
        Destroy(PlayerController.Instance.gameObject);
    }
    #endregion

    void OnDisable()
    {
        // Shrinks the container back to 0.1 so the next scale-in on enable starts small.
        container.localScale = Vector3.one * 0.1f;
        RewardBasedVideoAd.Instance.OnAdRewarded -= HandleRewardBasedVideoRewarded;
        RewardBasedVideoAd.Instance.OnAdClosed -= HandleRewardBasedVideoClosed;
    }
}
