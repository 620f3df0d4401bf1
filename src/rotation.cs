using UnityEngine;

public class rotation : MonoBehaviour
{
    private float time;

    private float time_beat = 0.1f;     // 0.1s
    private float rotation_step = 1f;   // 1 deg

    // Use this for initialization
    void Start()
    {
        time = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // Turns 1 degree clockwise every 0.1 s, about 10 degrees per second independent of frame
        // rate.
        if (Time.time - time > time_beat)
        {
            time = Time.time;
            gameObject.transform.Rotate(new Vector3(0f, 0f, -rotation_step));
        }
    }
}
