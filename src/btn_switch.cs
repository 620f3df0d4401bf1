using UnityEngine;

/// <summary>
/// An on/off switch view: shows its "on" object or its "off" object.
/// </summary>
public class btn_switch : MonoBehaviour
{
    public GameObject on_obj;
    public GameObject off_obj;

    public void on()
    {
        on_obj.SetActive(true);
        off_obj.SetActive(false);
    }

    public void off()
    {
        on_obj.SetActive(false);
        off_obj.SetActive(true);
    }
}
