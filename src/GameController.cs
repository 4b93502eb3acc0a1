/*
 * Sets up a run when the scene starts: it clears the game-over flag, applies a theme, zeroes the
 * HUD score, and then stacks five randomly chosen obstacle prefabs downward under one parent. One
 * spawner object is placed alongside the fourth obstacle. Init relies on the ThemeManager and
 * GameHUDController singletons having been assigned in their own Awake calls.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    /*========================================================================================
     *  Singleton
     *========================================================================================*/
    private static GameController instance;
    public static GameController Instance { get { return instance; } }

    /// <summary>
    /// This is the position of the first obstacle. SpawnObstacles lowers it and never resets it, so
    /// a second call continues below the last obstacle placed.
    /// </summary>
    private Vector3 obstacleSpawnPosition = new Vector3(0, -5f, 0);

    public static bool isGameOver;
    public GameObject[] obstaclePrefs;
    public Transform obstacleParent;
    public GameObject spawnerObjectPref;


    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        Init();
        SpawnObstacles();
    }
    
    void Init()
    {
        //Reset isGameOver Flag
        isGameOver = false;
        //Load Game Themes
        ThemeManager.Instance.ChangeGameTheme();
        //Reset Current Scores
        GameHUDController.Instance.ResetCurrentScore();
    }
    
    //Method to spawn initial obstacles
    public void SpawnObstacles()
    {
        // With a start of -5 and steps of 13, the obstacles land at y = -5, -18, -31, -44 and -57.
        for (int i = 0; i < 5; i++)
        {
            // The integer Random.Range excludes its upper bound, so any index it returns is valid.
            // An empty array still makes the indexing throw.
            int index = Random.Range(0, obstaclePrefs.Length);
            GameObject obstacles = Instantiate(obstaclePrefs[index], obstacleSpawnPosition, Quaternion.identity);
            obstacles.transform.SetParent(obstacleParent);
            
            // When i is 3 the spawner is placed at y = -44, the same spot as the fourth obstacle,
            // because the position is lowered only after this block.
            if(i == 3)
            {
                GameObject spawnerObject = Instantiate(spawnerObjectPref, obstacleSpawnPosition, Quaternion.identity);
                spawnerObject.transform.SetParent(obstacleParent);
            }
            obstacleSpawnPosition.y -= 13f;
        }
    }
}
