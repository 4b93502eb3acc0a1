using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Activates Google Play Games at start, posts the stored best score and opens the leaderboard UI.
/// </summary>
public class GPGController : MonoBehaviour
{
    private static GPGController instance;
    public static GPGController Instance { get { return instance; } }

    private const string BestScoreLeaderboardId = "YOUR_LEADERBOARD_ID";

    #region Leaderboard variables
    private static UnityEngine.SocialPlatforms.ILeaderboard m_Leaderboard;

    private string leaderboardID = "bestscore";

    #endregion

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;

        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();

        // Sign in; ProcessAuthentication posts the stored best score once signed in
        Social.localUser.Authenticate(ProcessAuthentication);
    }

    /// <summary>
    /// On a successful sign-in, posts the stored best score.
    /// </summary>
    void ProcessAuthentication(bool success)
    {
        if (success)
        {
            Debug.Log("Authenticated, checking achievements");

            // Post best score on the leaderboard
            PostBestScoreOnLeaderBoard();
        }
        else
        {
            Debug.Log("Failed to authenticate with Game Center.");
        }
    }


    #region Leaderboard
    /// <summary>
    ///  Initiliazes the Leaderboard variable
    /// </summary>
    void DoLeaderboard()
    {
        // Create instance of our leaderboard variable (m_Leaderboard), and populate it with our
        // default leaderboard's ID.
        m_Leaderboard = Social.CreateLeaderboard();
        // Scores load asynchronously. The callback only logs how many arrived.
        m_Leaderboard.id = leaderboardID;

        // Load the scores/info of the player
        m_Leaderboard.LoadScores(result => DidLoadLeaderboard(result));
    }

    void DidLoadLeaderboard(bool result)
    {
        Debug.Log("Received " + m_Leaderboard.scores.Length + " scores");
    }

    /// <summary>
    /// Returns silently when no user is signed in. The value sent is the stored best score, not the
    /// current run's score.
    /// </summary>
    public void PostBestScoreOnLeaderBoard()
    {
        if (!Social.localUser.authenticated)
            return;

        // Only success is logged; a failed report is dropped.
        Social.ReportScore(DataStorage.RetrieveBestScore(), BestScoreLeaderboardId, success =>
        {
            if (success)
            {
                Debug.Log("High Socore Posted");
            }
        });
    }
    #endregion

    #region Achievements
    public void UnlockAchievements()
    {
    }

    //Show list of games Achievements
    public void ShowGameAchievements()
    {
        Social.ShowAchievementsUI();
    }
    #endregion

    #region  Leaderboards
    public void ShowLeaderboard()
    {
        // Signs in on demand. After a successful sign-in, the best score is posted before the
        // leaderboard UI opens. A failed sign-in only logs, and no UI is shown.
        if (Social.localUser.authenticated)
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI(BestScoreLeaderboardId);
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Debug.Log("Login Success....");
                    //Updating Best Score
                    PostBestScoreOnLeaderBoard();

                    //Show Leader Board
                    PlayGamesPlatform.Instance.ShowLeaderboardUI(BestScoreLeaderboardId);
                }
                else
                {
                    Debug.Log("Login Failed....");
                }
            });
        }
    }
    #endregion
}
