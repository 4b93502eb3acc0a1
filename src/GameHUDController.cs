/*
 * Keeps the in-game HUD labels in step with GameManager's score and diamond counters and with the
 * shield count held in DataStorage, and lets the player spend a shield. On each enable, the stored
 * diamond total is loaded into GameManager, so GameManager.Instance must already exist. The score
 * and diamond counters rise by one per call. The shield count is read from storage on every click,
 * lowered, and written back before the power-up starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameHUDController : MonoBehaviour
{
    private static GameHUDController instance;
    public static GameHUDController Instance { get { return instance; } }


    [SerializeField]
    private Text currentScoreText;
    [SerializeField]
    private Text diamondsText;
    [SerializeField]
    private Text shieldText;

    private void Awake()
    {
        instance = this;
    }

    //Loads Game Data
    void OnEnable()
    {
        LoadGameDiamonds();
    }

    //Load Game Diamonds
    void LoadGameDiamonds()
    {
        // The stored total replaces the in-memory count on every enable. GameOverPanelController
        // saves the count when a run ends, which is how diamonds carry over between runs.
        GameManager.Instance.Diamonds = DataStorage.RetrieveDiamonds();
        diamondsText.text = GameManager.Instance.Diamonds.ToString();
        shieldText.text = DataStorage.RetrieveShieldsPurchased().ToString();
    }

    //Update Current Scores
    public void UpdateCurrentScore()
    {
        GameManager.Instance.CurrentScore++;
        currentScoreText.text = GameManager.Instance.CurrentScore.ToString();
    }

    //Reset Scores
    public void ResetCurrentScore()
    {
        GameManager.Instance.CurrentScore = 0;
        currentScoreText.text = GameManager.Instance.CurrentScore.ToString();
    }

    //Updates collected Diamonds
    public void UpdateDiamonds()
    {
        GameManager.Instance.Diamonds++;
        diamondsText.text = GameManager.Instance.Diamonds.ToString();
    }

    //On Use Shield Button OnClick Event callback
    public void OnUseShieldButtonClick()
    {
        // Only one shield can be active at a time. The click still plays its sound, but no shield
        // is spent.
        if (PlayerController.Instance.ActiveShield)
        {
            SoundManager.Instance.PlayButtonClickSound();
            Debug.Log("Shield Power-Up Already Active!");
            return;
        }
        else
        {
            // The count is read fresh from storage, so shields bought in the shop are counted
            // without refreshing this HUD first.
            int shieldCount = DataStorage.RetrieveShieldsPurchased();
            // A count of zero or less stops the click here, so the stored value is never
            // decremented below zero.
            if (shieldCount <= 0)
            {
                SoundManager.Instance.PlayButtonClickSound();
                Debug.Log("No shield power-up purchased!");
                return;
            }

            //Decreasing Shield
            shieldCount--;
            // The reduced count is saved before the four-second power-up coroutine starts on this
            // component.
            DataStorage.StoreShieldsPurchased(shieldCount);

            //Updating Shield Text
            shieldText.text = shieldCount.ToString();

            //Activates Shield Power-Up
            StartCoroutine(PlayerController.Instance.ActivateShieldPowerUp(4f));
        }
    }
}
