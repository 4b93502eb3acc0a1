/*
 * Holds per-session values that the panels share: current score, diamond count, selected player
 * index, and two flags. The properties are plain pass-throughs with no checks and no persistence;
 * saving to disk goes through DataStorage in the callers. The static instance is whichever
 * GameManager ran Awake last.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private static GameManager instance;
    public static GameManager Instance { get { return instance; } }

    private int currentScore;
    private int diamonds;
    /// <summary>
    /// The main menu sets this to true and the game-over panel sets it to false before either opens
    /// the shop.
    /// </summary>
    private bool fromMainMenu;
    /// <summary>
    /// GameOverPanelController resets this to false each time it is enabled.
    /// </summary>
    private bool isGameContinued;

    /// <summary>
    /// Indexes the playerSprites arrays of both menu panels, so it must stay below their length.
    /// </summary>
    private int selectedPlayerIndex;

    private void Awake()
    {
        instance = this;
    }

    public int CurrentScore
    {
        get
        {
            return currentScore;
        }

        set
        {
            currentScore = value;
        }
    }

    public int Diamonds
    {
        get
        {
            return diamonds;
        }

        set
        {
            diamonds = value;
        }
    }

    public int SelectedPlayerIndex
    {
        get
        {
            return selectedPlayerIndex;
        }

        set
        {
            selectedPlayerIndex = value;
        }
    }

    public bool FromMainMenu
    {
        get
        {
            return fromMainMenu;
        }

        set
        {
            fromMainMenu = value;
        }
    }

    public bool IsGameContinued
    {
        get
        {
            return isGameContinued;
        }

        set
        {
            isGameContinued = value;
        }
    }
}
