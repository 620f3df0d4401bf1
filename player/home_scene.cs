/*
 * Builds the Home scene and the prefabs its screens load in code, creating each object and filling
 * the component fields that the scripts read. register_home registers the scene builder and one
 * builder per prefab path, as functions, so an object is only built when a builder is called.
 * build_home makes a shared canvas with sorting order 10, which carries the game-wide managers,
 * and a home canvas with order 0, which holds the map, the garage, the rank panel, the header with
 * the shop, and the tab bar. It passes its home_GUI and HomeManager into build_garage so that
 * builder can fill their fields too. The helpers at, canvas_root, ui_root and popup handle sizing,
 * placing and popup roots.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The "Home" scene and the prefabs the home screens load, with just the objects and fields the
/// scripts look up or bind (as the editor's scene and prefab files hold them; no art).
/// </summary>
public static partial class scenes
{
    static void register_home()
    {
        // The name must match the one player_host.start passes to LoadFirstScene.
        EngineHost.RegisterScene("Home", build_home);

        // home_prefab adds the "cong/prefab/" prefix, so this registers
        // "cong/prefab/racing/tutorial", and a script must load that full path.
        home_prefab("racing/tutorial", build_tutorial);
        home_prefab("popup/first_bonus_GUI", build_first_bonus);
        home_prefab("popup/loading_GUI", build_loading);
        home_prefab("popup/settings_GUI", build_settings);
        // Both ask prefabs share one builder. The bool decides the fields: the social one gets
        // question and reward texts, the other an icon and a price text.
        home_prefab("popup/social_ask_popup", () => build_ask("social_ask_popup", true));
        home_prefab("popup/ask_popup", () => build_ask("ask_popup", false));
        home_prefab("popup/receive_GUI", build_receive);
        home_prefab("popup/social_share_GUI", build_social_share);
        home_prefab("popup/level_GUI", build_level);
        home_prefab("popup/help_GUI", build_help);
        // The container is only a bare RectTransform root with no components.
        home_prefab("effect/effect_earning_container", () => ui_root("effect_earning_container"));
        // The three earning prefabs differ only in name and in the effect_earning type they set.
        home_prefab("effect/coins/coin_effect", () => build_earning("coin_effect", effect_earning.TYPE.COIN));
        home_prefab("effect/gold/gold_effect", () => build_earning("gold_effect", effect_earning.TYPE.GOLD));
        home_prefab("effect/exp/exp_effect", () => build_earning("exp_effect", effect_earning.TYPE.EXP));
        home_prefab("effect/coins/effect_coins_text", build_coins_text);
    }

    static void home_prefab(string path, System.Func<GameObject> builder)
    {
        // The lambda calls builder again on each request instead of holding one built object.
        EngineHost.RegisterResource("cong/prefab/" + path, () => builder());
    }

    /// <summary>
    /// Places a UI object: local position and size.
    /// </summary>
    static T at<T>(T c, float x, float y, float w = 100, float h = 100) where T : Component
    {
        // c must sit on an object created with a RectTransform, meaning a ui_root or a child of a
        // UI parent, or there is no RectTransform to size.
        RectTransform rt = c.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(w, h);
        // The position is local to the parent. For example, at(header, 0, 320, 1280, 80) puts a
        // 1280 by 80 strip 320 units above the canvas centre, so its top edge is at +360.
        rt.localPosition = new Vector3(x, y, 0);
        return c;
    }

    static GameObject at(GameObject go, float x, float y, float w = 100, float h = 100)
    {
        // Goes through the Transform, which on a UI object is its RectTransform.
        return at(go.transform, x, y, w, h).gameObject;
    }

    /// <summary>
    /// A screen canvas: its centre is the screen's centre, so children are placed from there.
    /// </summary>
    static GameObject canvas_root(string name, int sorting_order)
    {
        // The object has no parent, so build.go gives it a plain transform.
        GameObject go = build.go(name);
        // share_GUI uses order 10 and home uses 0, so popups and effects under share_GUI draw
        // above the home screen.
        build.add<Canvas>(go).sortingOrder = sorting_order;
        // (640, 360) is the middle of a 1280 by 720 layout, which fits the 1280-wide header and
        // tabs placed at y = ±320.
        go.transform.localPosition = new Vector3(640, 360, 0);
        return go;
    }

    /// <summary>
    /// A UI prefab root (RectTransform, so its children are UI too), centred in its parent.
    /// </summary>
    static GameObject ui_root(string name)
    {
        // It has no parent, but since it has a RectTransform, build.go gives every child a
        // RectTransform as well.
        return new GameObject(name, typeof(RectTransform));
    }

    /// <summary>
    /// A popup prefab root with its popup component.
    /// </summary>
    static T popup<T>(string name, out GameObject go) where T : popup_core
    {
        // Hands back both the root, through out, and the component, so the builder can fill fields
        // and then return the root.
        go = ui_root(name);
        return build.add<T>(go);
    }

    // ====================================================================== scene
    static void build_home()
    {
        // persistent shared GUI root: popups and effects hang under it
        GameObject share = canvas_root("share_GUI", 10);
        // share_GUI, game_controller, SoundManager and IAP_v1 all live on the one object that
        // dont_destroy is added to.
        share_GUI sg = build.add<share_GUI>(share);
        build.add<dont_destroy>(share);
        game_controller gc = build.add<game_controller>(share);
        // If the variable is unset, the field keeps the default that the component already holds.
        gc.time_server_url = System.Environment.GetEnvironmentVariable("TIME_SERVER_URL") ?? gc.time_server_url;
        SoundManager sm = build.add<SoundManager>(share);
        // Three separate AudioSources on the same object, one for each channel that SoundManager
        // holds.
        sm.mainMusic = build.add<AudioSource>(share);
        sm.levelMusic = build.add<AudioSource>(share);
        sm.effectSound = build.add<AudioSource>(share);
        build.add<IAP_v1>(share);
        sg.anti_click = build.button("anti_click", share.transform).gameObject;
        // It starts inactive, so player_host neither lists it nor lets it be tapped until
        // something activates it.
        sg.anti_click.SetActive(false);

        // The resources controller gets its own root, outside both canvases.
        build.add<resources_controller_v1>(build.go("resources_controller"));

        GameObject home = canvas_root("home", 0);
        home_GUI hg = build.add<home_GUI>(home);
        HomeManager hm = build.add<HomeManager>(home);
        ui_helper uh = build.add<ui_helper>(home);
        uh.background = build.image("background", home.transform);

        // The map is built active and the garage and rank panels inactive, so the map is what
        // shows first.
        hm.mapPanel = build_map(home.transform);
        hm.vehiclePanel = build_garage(home.transform, hg, hm);
        hm.rank_panel = build.go("rank", home.transform, false);
        build.text("title", hm.rank_panel.transform, "RANK");

        // header: money texts (shop_GUI), back, level, settings, gift / VIP / starter
        GameObject header = at(build.go("header", home.transform), 0, 320, 1280, 80);
        // build_shop puts shop_GUI on the header and returns the IAP panel, which is parented to
        // the home canvas and hidden here.
        hm.IAPPanel = build_shop(header.transform, home.transform);
        hm.IAPPanel.SetActive(false);
        hg.vip_btn_show = build.button("vip_show_btn", hm.IAPPanel.transform).gameObject;
        hg.vip_badge_on_shop = build.image("vip_badge", hm.IAPPanel.transform).gameObject;

        uh.back_btn = at(build.button("back_btn", header.transform).gameObject, -600, 0, 80, 80);
        hg.level_txt = build.text("level_txt", header.transform);
        // The settings button's persistent listener calls HomeManager.SettingPanel; build.button
        // needs such a component method.
        build.button("settings_btn", header.transform, hm.SettingPanel);
        hg.gift_btn = build.button("gift_btn", header.transform).gameObject;
        build.add<badge_sign>(hg.gift_btn).type = badge_sign.TYPE.GIFT;
        hg.vip_btn = build.button("vip_btn", header.transform).gameObject;
        build.add<badge_sign>(hg.vip_btn).type = badge_sign.TYPE.VIP;
        hg.starter_btn = build.button("starter_btn", header.transform).gameObject;

        // tabs
        GameObject tabs = at(build.go("tabs", home.transform), 0, -320, 1280, 80);
        tab_manager tm = build.add<tab_manager>(tabs);
        // Only the map and garage tabs get a badge_sign; the other three pass no badge.
        tm.item_map = tab(tabs.transform, "tab_map", "MAP", badge_sign.TYPE.MAP_ITEM);
        tm.item_garage = tab(tabs.transform, "tab_garage", "GARAGE", badge_sign.TYPE.GARAGE_UPGRADE);
        tm.item_level = tab(tabs.transform, "tab_level", "LEVEL");
        tm.item_rank = tab(tabs.transform, "tab_rank", "RANK");
        tm.item_shop = tab(tabs.transform, "tab_shop", "SHOP");
    }

    /// <summary>
    /// Each tab is a button holding "bg" and an inactive "bg_active". The badge is nullable, so
    /// null adds no badge_sign.
    /// </summary>
    static GameObject tab(Transform parent, string name, string label, badge_sign.TYPE? badge = null)
    {
        GameObject go = build.button(name, parent).gameObject;
        build.image("bg", go.transform);
        build.image("bg_active", go.transform).gameObject.SetActive(false);
        build.text("label", go.transform, label);
        if (badge != null) build.add<badge_sign>(go).type = badge.Value;
        return go;
    }

    /// <summary>
    /// The length of this array sets how many level items build_map makes and how they are spaced.
    /// </summary>
    static readonly string[] MAP_NAMES = { "Country", "Desert", "Snow", "Moon" };

    static GameObject build_map(Transform home)
    {
        GameObject map = build.go("map", home);
        map_data md = build.add<map_data>(map);
        build.add<map_selector>(map);
        md.list_data = new System.Collections.Generic.List<map_data_item>();
        GameObject root = build.go("LevelRoot", map.transform);
        for (int i = 0; i < MAP_NAMES.Length; i++)
        {
            // the runtime listener set by map_data_item.set_data is the button's only action
            GameObject item = at(build.button("level_" + i, root.transform).gameObject, (i - (MAP_NAMES.Length - 1) / 2f) * 600, 0, 500, 400);
            map_item_GUI v = build.add<map_item_GUI>(item);
            v.thumbnail_img = build.image("thumbnail", item.transform);
            v.dark_img = build.image("dark", item.transform).gameObject;
            v.lock_icon = build.image("lock", item.transform).gameObject;
            // the item is renamed "map_item: NAME" by map_data_item; its title keeps a tappable name
            v.title_txt = build.text("level_" + i, item.transform);
            v.cost_txt = build.text("cost_txt", item.transform);
            v.new_txt = build.text("new_txt", item.transform, "NEW");
            v.best_score_txt = build.text("best_txt", item.transform);
            v.stars = stars_view(item.transform);
            // Items are added in loop order, so list_data[i] pairs MAP_NAMES[i] with the view
            // built for level_i.
            md.list_data.Add(new map_data_item { name = MAP_NAMES[i], view = v });
        }
        return map;
    }

    /// <summary>
    /// "stars" with the three star images stars_3 turns on.
    /// </summary>
    static stars_3 stars_view(Transform parent)
    {
        GameObject go = build.go("stars", parent);
        stars_3 stars = build.add<stars_3>(go);
        // Exactly three slots; the objects are named star_1 to star_3 while the array index runs
        // from 0 to 2.
        stars.stars_on = new GameObject[3];
        for (int s = 0; s < 3; s++) stars.stars_on[s] = build.image("star_" + (s + 1), go.transform).gameObject;
        return stars;
    }

    /// <summary>
    /// One carousel item per price. Car 0 costs 0.
    /// </summary>
    static readonly double[] CAR_PRICES = { 0, 5000, 2000000, 300000000 };

    static GameObject build_garage(Transform home, home_GUI hg, HomeManager hm)
    {
        GameObject garage = build.go("vehicle", home, false);
        garage_selector_GUI gs = build.add<garage_selector_GUI>(garage);
        vehicle_selector vs = build.add<vehicle_selector>(garage);
        ScrollRect sr = build.add<ScrollRect>(garage);
        GameObject root = build.go("LevelRoot", garage.transform);
        sr.content = root.GetComponent<RectTransform>();

        // carousel: a padding item at each end, cars 800 apart, centred on the root
        int count = CAR_PRICES.Length + 2;
        // Sized by cars only, so the paddings have no entry here.
        gs._item = new garage_selector_GUI.Item[CAR_PRICES.Length];
        for (int i = 0; i < count; i++)
        {
            float x = i * 800 - count * 400 + 400;
            if (i == 0 || i == count - 1)
            {
                at(build.go(i == 0 ? "padding_start" : "padding_end", root.transform), x, 0, 800, 300);
                continue;
            }
            int car = i - 1;
            // show_item receives the carousel index i, not car, so car 0 passes 1 and car 3 passes
            // 4.
            GameObject item = at(build.button("car_" + car, root.transform, vs.show_item, i).gameObject, x, 0, 800, 300);
            // _item is indexed by car, one slot less than the carousel index.
            gs._item[car] = new garage_selector_GUI.Item
            {
                price_coin = CAR_PRICES[car],
                index_temp = car,
                tired = build.image("tired", item.transform),
                price_txt = build.text("price_txt", item.transform),
                lock_img = build.image("lock", item.transform).gameObject,
            };
        }

        vs.unlock_btn = build.button("unlock_btn", garage.transform).gameObject;
        build.text("label", vs.unlock_btn.transform, "BUY");
        // The BUY button starts hidden.
        vs.unlock_btn.SetActive(false);

        // upgrade panel: child 0 gets the show effect
        GameObject upgrade = build.go("upgrade", garage.transform, false);
        // The same panel object is given to both HomeManager and vehicle_selector.
        UpgradeCar uc = build.add<UpgradeCar>(upgrade);
        hm.upgradeCarPanel = upgrade;
        vs.upgrade_panel = upgrade;
        // "items" is created first under the upgrade panel, so it is the panel's child 0, the one
        // the show effect targets.
        GameObject items = build.go("items", upgrade.transform);
        string[] kinds = { "engine", "wheel", "suspension", "fuel" };
        uc._item = new UpgradeCar.UpgradeItem[4];
        uc.upgrade_btn = new System.Collections.Generic.List<GameObject>();
        Text[] prices = new Text[4];
        GameObject[] checks = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject it = build.go(kinds[i], items.transform);
            Image border = build.image("border", it.transform);
            build.add<rotation>(border.gameObject);
            uc._item[i] = new UpgradeCar.UpgradeItem
            {
                type_upgrade = (UpgradeCar.UpgradeItem.TYPE_UPGRADE)i,
                _content = kinds[i],
                _border = border,
                icon = build.image("icon", it.transform),
                levelInfo = build.text("level_txt", it.transform),
            };
            prices[i] = build.text("price_txt", it.transform);
            // Each upgrade button passes its slot index i to choose_and_upgrade.
            uc.upgrade_btn.Add(build.button(kinds[i] + "_btn", it.transform, uc.choose_and_upgrade, i).gameObject);
            checks[i] = build.image("check", it.transform).gameObject;
        }
        // UpgradeCar keeps the four price texts and check images in separate fields, so they are
        // collected in arrays during the loop and assigned here.
        uc.price_txt_1 = prices[0]; uc.price_txt_2 = prices[1]; uc.price_txt_3 = prices[2]; uc.price_txt_4 = prices[3];
        uc.check_img_1 = checks[0]; uc.check_img_2 = checks[1]; uc.check_img_3 = checks[2]; uc.check_img_4 = checks[3];
        vs.tired = build.image("tired", upgrade.transform);
        build.button("start_btn", upgrade.transform, uc.StartGame);

        // nitro box of the garage
        hg.NO2_container = build.go("NO2", garage.transform, false);
        hg.NO2_amount_txt = build.text("NO2_amount_txt", hg.NO2_container.transform);
        hg.NO2_price_txt = build.text("NO2_price_txt", hg.NO2_container.transform);
        hg.NO2_gold_icon = build.image("NO2_coin_icon", hg.NO2_container.transform).gameObject;
        // The buy button calls home_GUI.buy_NO2 and also carries the NO2 badge.
        GameObject buy = build.button("NO2_buy", hg.NO2_container.transform, hg.buy_NO2).gameObject;
        build.add<badge_sign>(buy).type = badge_sign.TYPE.NO2;
        return garage;
    }

    // ====================================================================== prefabs
    static GameObject build_tutorial()
    {
        tutorial_GUI t = popup<tutorial_GUI>("tutorial", out GameObject go);
        // Step 1 starts active and steps 2 and 3 start inactive; only step 1 has a "next" button,
        // wired to show_step_2.
        t.group_gas_brake = build.go("step_1", go.transform);
        build.text("text", t.group_gas_brake.transform, "GAS drives forward, BRAKE slows and reverses");
        build.button("next", t.group_gas_brake.transform, t.show_step_2);
        t.group_gas_air = build.go("step_2", go.transform, false);
        build.text("text", t.group_gas_air.transform, "In the air GAS tilts the car back - press BRAKE");
        t.car_for_gas_air = build.image("car", t.group_gas_air.transform).gameObject;
        t.group_brake_air = build.go("step_3", go.transform, false);
        build.text("text", t.group_brake_air.transform, "In the air BRAKE tilts the car forward - PLAY when ready");
        t.car_for_brake_air = build.image("car", t.group_brake_air.transform).gameObject;
        // gas, brake, refresh and play sit on the root, so they stay visible whichever step is
        // shown.
        build.button("gas", go.transform, t.gas);
        build.button("brake", go.transform, t.brake);
        build.button("refresh", go.transform, t.refresh);
        build.button("play", go.transform, t.close_and_start_game);
        t.close_btn = build.button("close", go.transform, t.close).gameObject;
        return go;
    }

    static GameObject build_first_bonus()
    {
        first_bonus_GUI p = popup<first_bonus_GUI>("first_bonus_GUI", out GameObject go);
        build.text("title", go.transform, "WELCOME GIFT");
        build.button("get_btn", go.transform, p.get_bonus);
        return go;
    }

    static GameObject build_loading()
    {
        loading_GUI_v1 p = popup<loading_GUI_v1>("loading_GUI", out GameObject go);
        p.empty_txt = build.text("empty_txt", go.transform, "LOADING...");
        p.long_txt = build.text("long_txt", go.transform);
        p.close_btn = build.button("close", go.transform, p.close).gameObject;
        return go;
    }

    static GameObject build_settings()
    {
        settings_GUI p = popup<settings_GUI>("settings_GUI", out GameObject go);
        p.panel = build.go("panel", go.transform);
        Transform t = p.panel.transform;
        // The button's own Image becomes musicImage, and the ON/OFF switch is built under it;
        // sound repeats the same pattern.
        p.musicImage = build.button("music", t, p.ToggleMusic).GetComponent<Image>();
        p.music_switch = switch_view(p.musicImage.transform);
        p.soundImage = build.button("sound", t, p.ToggleSound).GetComponent<Image>();
        p.sound_switch = switch_view(p.soundImage.transform);
        build.button("rate", t, p.rate);
        build.button("fb", t, p.fb);
        build.button("youtube", t, p.youtube);
        build.button("more_game", t, p.more_game);
        build.button("help", t, p.help);
        p.restore_purchase_btn = build.button("restore_purchase", t, p.restore_purchase).gameObject;
        build.button("close", t, p.close);
        return go;
    }

    static btn_switch switch_view(Transform parent)
    {
        // Both the ON and the OFF text are created active.
        btn_switch s = build.add<btn_switch>(build.go("switch", parent));
        s.on_obj = build.text("on", s.transform, "ON").gameObject;
        s.off_obj = build.text("off", s.transform, "OFF").gameObject;
        return s;
    }

    static GameObject build_ask(string name, bool is_social)
    {
        ask_popup_v0_1 p = popup<ask_popup_v0_1>(name, out GameObject go);
        p.title_txt = build.text("title_txt", go.transform);
        if (is_social)
        {
            p.question_txt = build.text("question_txt", go.transform);
            p.reward_txt = build.text("reward_txt", go.transform);
        }
        else
        {
            p.icon_img = build.image("icon", go.transform);
            p.price_txt = build.text("price_txt", go.transform);
        }
        build.button("ok_btn", go.transform, p.accept);
        build.button("close", go.transform, p.close);
        return go;
    }

    static GameObject build_receive()
    {
        receive_GUI_popup p = popup<receive_GUI_popup>("receive_GUI", out GameObject go);
        p.title_txt = build.text("title_txt", go.transform);
        // Three rows placed at x = -300, 0 and 300, each 200 by 200.
        p.gold_row = at(build.go("gold", go.transform), -300, 0, 200, 200);
        p.gold_txt = build.text("gold_txt", p.gold_row.transform);
        // Six gold icons against four coin icons; the exp row has a single icon.
        p.gold_icons = icons(p.gold_row.transform, "gold_icon_", 6);
        p.coin_row = at(build.go("coins", go.transform), 0, 0, 200, 200);
        p.coin_txt = build.text("coin_txt", p.coin_row.transform);
        p.coin_icons = icons(p.coin_row.transform, "coin_icon_", 4);
        p.exp_row = at(build.go("exp", go.transform), 300, 0, 200, 200);
        p.exp_txt = build.text("exp_txt", p.exp_row.transform);
        p.exp_icon = build.image("exp_icon", p.exp_row.transform).gameObject;
        // Collecting only calls close.
        build.button("collect_btn", go.transform, p.close);
        return go;
    }

    static GameObject[] icons(Transform parent, string prefix, int count)
    {
        GameObject[] list = new GameObject[count];
        // Names start at 0, so count 6 gives prefix0 to prefix5.
        for (int i = 0; i < count; i++) list[i] = build.image(prefix + i, parent).gameObject;
        return list;
    }

    static GameObject build_social_share()
    {
        social_share_GUI p = popup<social_share_GUI>("social_share_GUI", out GameObject go);
        p.title_txt = build.text("title_txt", go.transform);
        build.button("share_btn", go.transform, p.share);
        build.button("close", go.transform, p.close);
        return go;
    }

    static GameObject build_level()
    {
        // The claim button's object is stored in claim_btn as well as wired to claim.
        level_GUI p = popup<level_GUI>("level_GUI", out GameObject go);
        p.level_txt = build.text("level_txt", go.transform);
        p.progress_img = build.image("progress", go.transform);
        p.progress_txt = build.text("progress_txt", go.transform);
        p.remain_txt = build.text("remain_txt", go.transform);
        p.bonus_txt = build.text("bonus_txt", go.transform);
        p.claim_btn = build.button("claim_btn", go.transform, p.claim).gameObject;
        return go;
    }

    static GameObject build_help()
    {
        help_GUI p = popup<help_GUI>("help_GUI", out GameObject go);
        build.text("text", go.transform, "Pick a level on the map, a car in the garage, upgrade it with coins and drive. "
            + "Gas and brake also tilt the car in the air. Collect coins and fuel; reach the three flags for three stars.");
        build.button("close", go.transform, p.close);
        return go;
    }

    static GameObject build_earning(string name, effect_earning.TYPE type)
    {
        // The effect is a 40 by 40 Image at the centre of its own UI root.
        GameObject go = at(build.add<Image>(ui_root(name)), 0, 0, 40, 40).gameObject;
        build.add<effect_earning>(go).type = type;
        return go;
    }

    static GameObject build_coins_text()
    {
        GameObject go = ui_root("effect_coins_text");
        // Text is added first, so it is already on the object when effect_coins_text is added.
        build.add<Text>(go);
        build.add<effect_coins_text>(go);
        return go;
    }
}
