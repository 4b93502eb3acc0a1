/*
 * Destroys any object whose 2D collider stays inside this object's trigger.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour
{
    void OnTriggerStay2D(Collider2D other)
    {
        Destroy(other.gameObject);
    }
}
