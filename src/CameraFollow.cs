/*
 * Keeps the camera at the player's position plus offSet but only lets it move downward, because
 * LateUpdate follows only when that target point is below the camera. ResetCamera returns the
 * camera to the position recorded in Awake.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    Vector3 newPos;
    Vector3 initialPosition;

    public Transform player;
    public Vector3 offSet;

    void Awake()
    {
        initialPosition = transform.position;
    }

    void LateUpdate()
    {
        if (!player)
        {
            return;
        }
        newPos = player.position + offSet;

        // For example, with the camera at y 0, a target at y -2 moves the camera, while a target
        // at y 1 leaves it in place.
        if (newPos.y < transform.position.y)
        {
            transform.position = Vector3.SmoothDamp(transform.position, newPos, ref velocityVec, 0f);
        }
    }

    /// <summary>
    /// Follows the player.
    /// </summary>
    /// <param name="target">Target.</param>
    public void FollowPlayer(Transform target)
    {
        player = target;
        ResetCamera();
    }

    float ReMap(float value, float from1 = -4f, float to1 = 4f, float from2 = -2f, float to2 = 2f)
    {
        return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
    }

    Vector3 velocityVec = Vector3.zero;
    #region Public Methods
    ///Reset the camera position.
    public void ResetCamera()
    {
        transform.position = initialPosition;
    }
    ///Focus on player when watch an AD (continue game) for zoom purpose. 
    public void FocusOnPlayer()
    {
        // Jumps straight to the target point, upward as well, which LateUpdate alone never does;
        // player must already be assigned.
        transform.position = player.position + offSet;
    }

    #endregion
}
