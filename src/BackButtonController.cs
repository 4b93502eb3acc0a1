using UnityEngine;

public class BackButtonController : MonoBehaviour
{
    void Start()
    {
        // Keeps the screen awake during play, since the game gets no touch input for long
        // stretches.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Update()
    {
        // Check if Android back button is pressed.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
