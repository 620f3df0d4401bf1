/*
 * Keeps one shared GUI root as a static instance, which other popups use as the parent for their
 * cloned prefabs. It also shows and hides a blocking object named anti_click that logs each click
 * on it to analytics. Hiding goes through a coroutine with an optional delay, and a later show
 * cancels a hide that is still pending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class share_GUI : MonoBehaviour
{
    public GameObject anti_click;
    private Coroutine hide_anti_click_pending;

    public static share_GUI Instance { get; private set; }

    private void Awake()
    {
        // A second copy destroys its whole GameObject, so the first instance stays the shared
        // parent.
        if (Instance == null) Instance = this;
        else if (Instance != null) Destroy(gameObject);
    }

    private void Start()
    {

    }

    void Update()
    {

    }

    public void show_anti_click(bool is_border = true, string analytics_refer = "")
    {
        // Without this, a delayed hide started earlier could switch the blocker off right after it
        // is shown again.
        if (hide_anti_click_pending != null) StopCoroutine(hide_anti_click_pending);
        anti_click.SetActive(true);
        Button b = anti_click.GetComponent<Button>();
        b.onClick.RemoveAllListeners();
        b.onClick.AddListener(() =>
        {
            analytics_v3.log("anti_click", analytics_refer, string.Empty);
        });
        // The last sibling index draws above every other child of the same parent.
        anti_click.transform.SetSiblingIndex(anti_click.transform.parent.childCount - 1);
        for (int i = 0; i < anti_click.transform.childCount; i++)
        {
            // is_border switches all child objects together.
            anti_click.transform.GetChild(i).gameObject.SetActive(is_border);
        }
    }

    public void hide_anti_click(float time_delay = 0)
    {
        hide_anti_click_pending = StartCoroutine(hide_anti_click_work(time_delay));
    }

    IEnumerator hide_anti_click_work(float time_delay)
    {
        yield return new WaitForSeconds(time_delay);
        anti_click.SetActive(false);
    }
}
