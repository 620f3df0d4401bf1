/*
 * Shows the current flight distance as a metre label with one decimal (12.34 shows as "12.3m").
 * The label and its first child are visible only while ground_trigger_v1 reports flight and the
 * distance is over 8.
 */
using UnityEngine.UI;
using UnityEngine;

public class fly_txt : MonoBehaviour {
    void Start () {
        active(false);
    }
    
    void Update () {
        bool is_active = ground_trigger_v1.is_fly && CarController.fly_distance > 8;
        active (is_active);
        gameObject.GetComponent<Text>().text = CarController.fly_distance.ToString("F1") + "m";
    }

    void active(bool status) {
        gameObject.GetComponent<Text>().enabled = status;
        gameObject.transform.GetChild(0).gameObject.SetActive(status);
    }
}
