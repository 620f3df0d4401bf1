using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Yes/no popup. "popup/social_ask_popup" asks for a social action with its reward;
/// "popup/ask_popup" asks to pay gold. Accept closes the popup and runs the given work.
/// </summary>
public class ask_popup_v0_1 : popup_core
{
    public Text title_txt;
    public Text question_txt;
    public Text reward_txt;
    public Text price_txt;
    public Image icon_img;

    private cong_event accept_event;

    /// <summary>
    /// The reward line shows only while the reward is still to be paid.
    /// </summary>
    public void show_social_ask(social_mark_v2 sm, string title, string question, string reward, cong_event accept)
    {
        title_txt.text = title;
        question_txt.text = question;
        reward_txt.text = reward;
        reward_txt.gameObject.SetActive(!sm.is_reward && sm.bonus_SOFT > 0);
        accept_event = accept;
        show();
    }

    public void show_ask(string title, int price_hard, Sprite sprite, cong_event accept)
    {
        title_txt.text = title;
        price_txt.text = price_hard.ToString();
        icon_img.sprite = sprite;
        accept_event = accept;
        show();
    }

    public void accept()
    {
        cong_event work = accept_event;
        accept_event = null;
        close();
        if (work != null) work();
    }
}
