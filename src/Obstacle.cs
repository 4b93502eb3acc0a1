/*
 * Sets up one obstacle prefab. In Awake, each diamond is hidden by an independent coin flip. In
 * Start, each renderer gets its sprite from the array that matches the selected theme (0, 1 or 2),
 * and any other theme value leaves the prefab's own sprites. Each theme array needs at least as
 * many sprites as there are renderers.
 */
using UnityEngine;

public class Obstacle : MonoBehaviour
{
    [SerializeField]
    private GameObject[] diamondObjs;

    [SerializeField]
    private SpriteRenderer[] obstaclesRenderers;
    [SerializeField]
    private Sprite[] theme1ObstaclesSprites;
    [SerializeField]
    private Sprite[] theme2ObstaclesSprites;
    [SerializeField]
    private Sprite[] theme3ObstaclesSprites;


    #region Unity Functions
    private void Awake()
    {
        // This runs in Awake, so hidden diamonds are already off before the first frame renders.
        EnableDiamonds();
    }

    // Start is called before the first frame update
    void Start()
    {
        // This runs in Start, after GameController.Init has already applied the theme.
        ApplySelectedTheme();
    }
    #endregion

    //Apply selected theme on the obstacles
    private void ApplySelectedTheme()
    {
        // Any value outside 0 to 2, such as the -1 set by the main menu, matches no case.
        switch (ThemeManager.Instance.selectedTheme)
        {
            //Theme 1
            case 0:
                for (int i = 0; i < obstaclesRenderers.Length; i++)
                {
                    obstaclesRenderers[i].sprite = theme1ObstaclesSprites[i];
                }
                break;

            //Theme 2
            case 1:
                for (int i = 0; i < obstaclesRenderers.Length; i++)
                {
                    obstaclesRenderers[i].sprite = theme2ObstaclesSprites[i];
                }
                break;

            //Theme 3
            case 2:
                for (int i = 0; i < obstaclesRenderers.Length; i++)
                {
                    obstaclesRenderers[i].sprite = theme3ObstaclesSprites[i];
                }
                break;

        }
    }

    //Enables Random diamonds for each obstacles
    void EnableDiamonds()
    {
        foreach(var d in diamondObjs)
        {
            // Random.Range(0, 2) returns 0 or 1, so each diamond is hidden with a one-in-two
            // chance.
            if(Random.Range(0, 2) == 0)
                d.SetActive(false);
        }
    }
}
