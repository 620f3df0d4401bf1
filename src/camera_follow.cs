using UnityEngine;

/// <summary>
/// Keeps the race camera on the car, ahead of it, until GameManager recentres it for the ending.
/// </summary>
public class camera_follow : MonoBehaviour
{
    public Transform target;
    public Vector3 offset = new Vector3(6, 2, -10);

    void Update()
    {
        if (target != null && !GameManager.IsMoveCarCenter)
        {
            transform.position = target.position + offset;
        }
    }
}
