/*
 * Rotates the needle child about z from 0 to -180 degrees as the value goes from 0 to 1; 0.5 gives
 * -90.
 */
using UnityEngine;

public class gauge : MonoBehaviour {
    GameObject needle;
    void Start () {
        needle = helper.get_child(gameObject, "needle");
    }
    
    void Update () {
        
    }

    public void set_needle(float percent_0_1) {
        float angle = percent_0_1 * -180f;
        needle.transform.localEulerAngles = new Vector3(0, 0, angle);
    }
}
