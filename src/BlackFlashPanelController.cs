/*
 * Plays the flash each time the panel is enabled; the animation's end event deactivates the panel
 * again.
 */
using UnityEngine;

public class BlackFlashPanelController : MonoBehaviour
{
    private void OnEnable()
    {
        GetComponent<Animation>().Play("FlashPanelAnim");
    }

    public void OnFadeOutAnimationComplete()
    {
        gameObject.SetActive(false);
    }
}
