/*
 * Shows a loading popup with an optional close button. With no message, empty_txt is shown;
 * otherwise long_txt shows the message. load clones the prefab under the share_GUI root and shows
 * it, and each clone becomes Instance on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class loading_GUI_v1 : popup_core
{
    public Text empty_txt;
    public Text long_txt;
    public GameObject close_btn;

    public static loading_GUI_v1 Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
    }

    void Update()
    {

    }

    public void show_full(string message = "", bool is_close_btn = false)
    {
        // Null and "" both count as empty.
        bool empty = string.IsNullOrEmpty(message);
        empty_txt.gameObject.SetActive(empty);
        long_txt.gameObject.SetActive(!empty);
        long_txt.text = message;
        close_btn.SetActive(is_close_btn);
        show();
    }

    public static void load(string message = "", bool is_close_btn = false)
    {
        // share_GUI.Instance must already exist, since the clone is parented under its transform.
        GameObject loading_GUI_prefab = resources_controller_v1.load_prefab_CLONE("popup/loading_GUI", share_GUI.Instance.transform);
        loading_GUI_v1 loading_GUI_script = loading_GUI_prefab.GetComponent<loading_GUI_v1>();
        loading_GUI_script.show_full(message, is_close_btn);
    }


}
