/*
 * Records where and when each drag on this object starts and ends, sorts it on release into short
 * or normal and left-to-right or right-to-left, and logs that to analytics. On Start it shifts the
 * LevelRoot child horizontally by an amount computed from a saved index, with a fixed 600-unit
 * spacing between items, and plays a swipe sound. The saved index lives in PlayerPrefs, so it
 * survives between sessions. The drag handlers only log: they do not move items or change the
 * saved index.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class map_selector : MonoBehaviour, IEndDragHandler, IBeginDragHandler
{
    const float PERCENT_SHOW_ITEM = 0.8f;
    /// <summary>
    /// Fraction of Screen.width: a drag must cover less horizontal distance than this to count as
    /// short.
    /// </summary>
    const float PERCENT_SHORT_DRAG = 0.1f;
    /// <summary>
    /// Seconds: a short drag must also take less time than this.
    /// </summary>
    const float TIME_SHORT_DRAG = 0.25f;
    #region Monobehaviour

    private float begin_drag_x;
    private float end_drag_x;
    private float begin_drag_time;
    private float end_drag_time;

    void Start()
    {
        show_item_work(last_show_index);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnBeginDrag(PointerEventData data)
    {
        begin_drag_x = data.position.x;
        begin_drag_time = Time.time;
    }

    public void OnEndDrag(PointerEventData data)
    {
        end_drag_x = data.position.x;
        end_drag_time = Time.time;

        if (is_short_drag)
        {
            analytics_v3.log("map", "short_drag", is_drag_left_to_right ? "L_R" : "R_L");
        }
        else
        {
            analytics_v3.log("map", "drag", is_drag_left_to_right ? "L_R" : "R_L");
        }
    }

    #endregion

    #region body

    private bool is_drag_left_to_right
    {
        get
        {
            // Equal start and end positions count as right-to-left.
            return begin_drag_x < end_drag_x;
        }
    }

    private float time_drag
    {
        get
        {
            return end_drag_time - begin_drag_time;
        }
    }

    private bool is_short_drag
    {
        get
        {
            // Both limits must hold. On a 1000-pixel-wide screen, a 0.2 s drag of 80 px is short
            // (0.08 < 0.1), but a 0.2 s drag of 120 px is not.
            return time_drag < TIME_SHORT_DRAG && (Mathf.Abs(end_drag_x - begin_drag_x) / Screen.width) < PERCENT_SHORT_DRAG;
        }
    }

    public static int last_show_index
    {
        get
        {
            // Reads 0 when the key has never been set.
            return PlayerPrefs.GetInt("last_show_index_map", 0);
        }
        set
        {
            PlayerPrefs.SetInt("last_show_index_map", value);
        }
    }

    private void show_item_work(int index)
    {
        // init item
        GameObject root = helper.get_child(gameObject, "LevelRoot");

        // With 5 children, last_index is 4 and first_item_pos_x is 1200. Index 0 gives new_x =
        // 1200 - 0 - 300 = 900, index 1 gives 300, and each later index moves the root 600 units
        // further left.
        float last_index = root.transform.childCount - 1;
        float first_item_pos_x = (last_index * 600) / 2;
        float new_x = (first_item_pos_x - index * 600) - 300;
        root.transform.localPosition = helper.set_vector3_x(root.transform.localPosition, new_x);

        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.swipe_sound();
        }
    }
    #endregion
}
