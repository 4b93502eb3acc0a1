/*
 * Drives the main menu. On Awake it marks the first player as purchased and records the footer's
 * resting position. On Start it begins endless title and ring tweens, shows the best score, clears
 * the selected theme, and applies the stored sound setting. Each enable slides the footer in and
 * loads the selected player index into GameManager, which the game-over panel reads later. Buttons
 * switch panels by sending messages to Camera.main.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GoogleMobileAds.Api;

public class MainMenuPanelController : MonoBehaviour
{
    private Vector2 initialFooterContainerPos;

    [SerializeField]
    private RectTransform ringTransform;
    [SerializeField]
    private RectTransform titleTransform;
    [SerializeField]
    private RectTransform footerContainerTransform;

    [SerializeField]
    private Text bestScoreText;

    [SerializeField]
    private Image playerLeftImage;
    [SerializeField]
    private Image playerRightImage;
    [SerializeField]
    private Sprite[] playerSprites;

    [SerializeField]
    private Toggle soundToggle;


    #region Unity Functions
    private void Awake()
    {
        //Make player 1 purchased by default
        DataStorage.StorePlayerPurchasedSymbol(0, 1);
        // The purchase flag for index 0 is written on every Awake, so the first player is always
        // owned. The footer position is captured before any tween moves it.
        initialFooterContainerPos = footerContainerTransform.anchoredPosition;
    }

    // Use this for initialization
    void Start()
    {
        // Both tweens loop without end (-1), so they are started once here rather than on each
        // enable.
        ringTransform.DORotate(Vector3.forward * 360, 4, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Incremental).SetEase(Ease.Linear);
        titleTransform.DOScale(1.05f, 1f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);

        bestScoreText.text = "Best Score: " + DataStorage.RetrieveBestScore();

        // A value of -1 matches none of the cases in Obstacle.ApplySelectedTheme.
        // GameController.Init calls ChangeGameTheme when a run starts.
        ThemeManager.Instance.selectedTheme = -1;

        //Enable Background Sound
        SoundManager.Instance.EnableSound = DataStorage.RetrieveSoundStatus() == 1;
        // Sound is on only when the stored status is 1; any other stored value turns it off. The
        // toggle and the music both follow that value.
        soundToggle.isOn = SoundManager.Instance.EnableSound;
        SoundManager.Instance.EnableGameMusic(SoundManager.Instance.EnableSound);
    }

    void OnEnable()
    {
        Init();
    }

    void OnDisable()
    {
        footerContainerTransform.anchoredPosition = initialFooterContainerPos;
    }
    #endregion


    void Init()
    {
        //Animate Footer Buttons
        footerContainerTransform.DOAnchorPosY(-650, 0.6f).SetDelay(0.3f).SetEase(Ease.OutBack);

        // The index is stored in GameManager so the game-over panel shows the same player. It must
        // be within playerSprites, or the next line throws.
        GameManager.Instance.SelectedPlayerIndex  = DataStorage.RetrieveSelectedPlayerIndex();
        playerLeftImage.sprite = playerSprites[GameManager.Instance.SelectedPlayerIndex];
        playerLeftImage.SetNativeSize();
        playerRightImage.sprite = playerSprites[GameManager.Instance.SelectedPlayerIndex];
        playerRightImage.SetNativeSize();
    }

    /* Button OnClick Callbacks */
    public void OnPlayButtonClick()
    {
        SoundManager.Instance.PlayButtonClickSound();
        // The menu is hidden before the HUD and gameplay are switched on.
        Camera.main.SendMessage("ActivateMainMenuPanel", false, SendMessageOptions.DontRequireReceiver);
        Camera.main.SendMessage("ActivateGameHUDPanel", true, SendMessageOptions.DontRequireReceiver);
        Camera.main.SendMessage("ActivateGamePlay", true, SendMessageOptions.DontRequireReceiver);
    }

    public void OnRateGameButtonClick()
    {
        SoundManager.Instance.PlayButtonClickSound();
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

        // Marks that the shop was opened from the main menu rather than the game-over panel.
        GameManager.Instance.FromMainMenu = true;
        Camera.main.SendMessage("ActivateMainMenuPanel", false, SendMessageOptions.DontRequireReceiver);
        Camera.main.SendMessage("ActivateShopPanel", true, SendMessageOptions.DontRequireReceiver);
    }

    public void OnSoundToggleClick()
    {
        // This matches the game-over panel's handler: 1 is stored for on and 0 for off.
        if(soundToggle.isOn)
        {
            SoundManager.Instance.EnableSound = true;
            SoundManager.Instance.EnableGameMusic(true);
            DataStorage.StoreSoundStatus(1);
        }
        else
        {
            SoundManager.Instance.EnableSound = false;
            SoundManager.Instance.EnableGameMusic(false);
            DataStorage.StoreSoundStatus(0);
        }
    }
}
