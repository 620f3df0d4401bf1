using UnityEngine;
using UnityEngine.UI;

public class settings_GUI : popup_core
{
    public Image soundImage;
    public Image musicImage;

    public Sprite soundOn, soundOff, musicOn, musicOff;
    public btn_switch sound_switch;
    public btn_switch music_switch;

    public GameObject restore_purchase_btn;
    public static social_mark_v2 rate_sm = new social_mark_v2("rate", "rate & reviews", 0);

    public static settings_GUI Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {

    }

    private void init()
    {
        panel.AddComponent<effect_popup_show>();
        LoadMusicAndSound();
        restore_purchase_btn.SetActive(helper.is_ios);
    }

    public void show_full()
    {
        init();
        show();
    }

    void Update()
    {

    }

    public static void load()
    {
        GameObject groupPopUp = resources_controller_v1.load_prefab_CLONE("popup/settings_GUI", share_GUI.Instance.transform);
        settings_GUI settings = groupPopUp.GetComponent<settings_GUI>();
        settings.show_full();
    }

    public void ToggleMusic()
    {
        if (PlayerPrefs.HasKey("MusicVolume"))
        {
            if (PlayerPrefs.GetFloat("MusicVolume") >= 1)
            {
                PlayerPrefs.SetFloat("MusicVolume", 0);
                musicImage.sprite = musicOff;
                music_switch.off();
                SoundManager.Instance.mainMusic.mute = true;
            }
            else
            {
                PlayerPrefs.SetFloat("MusicVolume", 1);
                musicImage.sprite = musicOn;
                music_switch.on();
                SoundManager.Instance.mainMusic.mute = false;
            }
        }
        else
        {
            PlayerPrefs.SetFloat("MusicVolume", 1);
            musicImage.sprite = musicOn;
            music_switch.on();
            SoundManager.Instance.mainMusic.mute = false;
        }

        analytics_v3.log("music", PlayerPrefs.GetFloat("MusicVolume").Equals(1).ToString(), string.Empty);
    }

    public void ToggleSound()
    {
        if (PlayerPrefs.HasKey("EngineVolume"))
        {
            if (PlayerPrefs.GetFloat("EngineVolume") >= 1)
            {
                PlayerPrefs.SetFloat("EngineVolume", 0);
                soundImage.sprite = soundOff;
                sound_switch.off();
            }
            else
            {
                PlayerPrefs.SetFloat("EngineVolume", 1);
                soundImage.sprite = soundOn;
                sound_switch.on();
            }
        }
        else
        {
            PlayerPrefs.SetFloat("EngineVolume", 1);
            soundImage.sprite = soundOn;
            sound_switch.on();
        }

        analytics_v3.log("sound", PlayerPrefs.GetFloat("EngineVolume").Equals(1).ToString(), string.Empty);
    }

    public void LoadMusicAndSound()
    {
        if (PlayerPrefs.HasKey("MusicVolume"))
        {
            if (PlayerPrefs.GetFloat("MusicVolume") >= 1)
            {
                musicImage.sprite = musicOn;
                music_switch.on();
                SoundManager.Instance.mainMusic.mute = false;
            }
            else
            {
                musicImage.sprite = musicOff;
                music_switch.off();
                SoundManager.Instance.mainMusic.mute = true;
            }
        }
        else
        {
            PlayerPrefs.SetFloat("MusicVolume", 1);
            SoundManager.Instance.mainMusic.mute = false;
            musicImage.sprite = musicOn;
            music_switch.on();
        }

        if (PlayerPrefs.HasKey("EngineVolume"))
        {
            if (PlayerPrefs.GetFloat("EngineVolume") >= 1)
            {
                soundImage.sprite = soundOn;
                sound_switch.on();
            }
            else
            {
                soundImage.sprite = soundOff;
                sound_switch.off();
            }
        }
        else
        {
            PlayerPrefs.SetFloat("EngineVolume", 1);
            soundImage.sprite = soundOn;
            sound_switch.on();
        }
    }

    #region more game
    public void more_game()
    {
        social_mark_v2 sm = new social_mark_v2("more game", "explore more game", 0.02f);
        string reward_str = "+" + helper.format_short_money(sm.bonus_SOFT, 1) + " reward";
        show_ask_popup(sm, "More game from Lanvodex Game", "More to explore!", reward_str, () =>
        {
#if UNITY_ANDROID || UNITY_IOS || UNITY_WP8
            game_controller.Instance.more_game();
#endif
            if (!sm.is_reward)
            {
                sm.is_reward = true;
                money_controller.balance_SOFT += sm.bonus_SOFT;
                receive_GUI_popup.load(sm.name.ToUpper(), 0, -1, sm.bonus_SOFT, 0, sm.bonus_usd * money_controller.RATE_USD_EXPERIENCE, sm.bonus_usd, null, true);
                money_controller.save_exp(sm.bonus_usd);
            }
            analytics_v3.log("more_game", "end", string.Empty);
        });
        analytics_v3.log("more_game", "begin", string.Empty);
    }
    #endregion

    #region rate
    public void rate()
    {
        string reward_str = "+ " + helper.format_short_money(rate_sm.bonus_SOFT, 1) + " reward";
        show_ask_popup(rate_sm, "Rate " + Application.productName, "Would you like to rate " + Application.productName + "?", reward_str, () =>
        {
#if UNITY_ANDROID || UNITY_IOS || UNITY_WP8
            game_controller.Instance.rate();
#endif
            if (!rate_sm.is_reward)
            {
                rate_sm.is_reward = true;
                badge_sign_manager.refresh_sign(badge_sign.TYPE.ALL);
            }
            analytics_v3.log("rate", "end", string.Empty);
        });
        analytics_v3.log("rate", "begin", string.Empty);
    }
    #endregion

    #region fb
    public void fb()
    {
        social_mark_v2 sm = new social_mark_v2("like", "like facebook page", 0.03f);
        string reward_str = "+" + helper.format_short_money(sm.bonus_SOFT, 1) + " reward";
        show_ask_popup(sm, "Like Lanvodex Game facebook page ", "Would you like to LIKE Lanvodex Game facebook page?", reward_str, () =>
        {
#if UNITY_ANDROID || UNITY_IOS || UNITY_WP8
            game_controller.Instance.like();
#endif
            if (!sm.is_reward)
            {
                sm.is_reward = true;
                money_controller.balance_SOFT += sm.bonus_SOFT;
                receive_GUI_popup.load(sm.name.ToUpper(), 0, -1, sm.bonus_SOFT, 0, sm.bonus_usd * money_controller.RATE_USD_EXPERIENCE, sm.bonus_usd, null, true);
                money_controller.save_exp(sm.bonus_usd);
            }
            analytics_v3.log("fb", "end", string.Empty);
        });
        analytics_v3.log("fb", "begin", string.Empty);
    }
    #endregion

    #region youtube
    public void youtube()
    {
        social_mark_v2 sm = new social_mark_v2("Subscribe", "Subscribe youtube channel", 0.03f);
        string reward_str = "+" + helper.format_short_money(sm.bonus_SOFT, 1) + " reward";
        show_ask_popup(sm, "Subscribe Lanvodex Game Youtube channel", "Would you like watch racing video?", reward_str, () =>
        {
#if UNITY_ANDROID || UNITY_IOS || UNITY_WP8
            game_controller.Instance.youtube();
#endif
            if (!sm.is_reward)
            {
                sm.is_reward = true;
                money_controller.balance_SOFT += sm.bonus_SOFT;
                receive_GUI_popup.load(sm.name.ToUpper(), 0, -1, sm.bonus_SOFT, 0, sm.bonus_usd * money_controller.RATE_USD_EXPERIENCE, sm.bonus_usd, null, true);
                money_controller.save_exp(sm.bonus_usd);
            }
            analytics_v3.log("youtube", "end", string.Empty);
        });
        analytics_v3.log("youtube", "begin", string.Empty);
    }
    #endregion

    private void show_ask_popup(social_mark_v2 sm, string title_str, string question_str, string reward_str, cong_event accept_work_event)
    {
        GameObject popup = resources_controller_v1.load_prefab_CLONE("popup/social_ask_popup", helper.GUI.transform);
        ask_popup_v0_1 ask_popup = popup.GetComponent<ask_popup_v0_1>();
        ask_popup.show_social_ask(sm, title_str, question_str, reward_str, accept_work_event);
    }

    public void help()
    {
        help_GUI.load();
    }

    public void restore_purchase()
    {
        IAP_v1.Instance.RestorePurchases();
        close();
    }

}
