/*
 * On contact with a Player-tagged collider, plays the collect sound, updates the HUD diamonds and
 * starts the collect animation; the animation's end event then destroys the diamond.
 */
using UnityEngine;

public class Diamond : MonoBehaviour
{
    bool isCollected;

    Animator myAnimator;
    public GameObject diamondCollectObj;

    void Awake()
    {
        myAnimator = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            // The flag stops repeat triggers during the animation, so the HUD is updated only once
            // per diamond.
            if (isCollected)
            {
                return;
            }
            else
            {
                diamondCollectObj.SetActive(true);
                SoundManager.Instance.PlayDiamondCollectSound();
                GameHUDController.Instance.UpdateDiamonds();
                myAnimator.Play("DiamondCollectAnim");
                isCollected = true;
            }
        }
    }

    public void OnDiamondCollectAnimationComplete()
    {
        Destroy(gameObject);
    }
}
