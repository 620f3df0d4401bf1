/*
 * Builds the race: four level scenes of growing length, plus the car, ground, pick-ups, play
 * screen, goal effects and popups the race loads. register_race registers each level with a length
 * scale and passes each resource path with its builder to home_prefab. A level holds a resources
 * controller, three stepped ground boxes, a GameManager given the three flag objects, the car from
 * build_car and a camera following it. The objects and their names are laid out for the race
 * scripts, which look them up or have them bound as fields.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The race: scenes "Level0".."Level3" (one per map item) and the prefabs the race loads, with just
/// the objects and fields the scripts look up or bind (no art).
/// </summary>
public static partial class scenes
{
    /// <summary>
    /// As many levels as the map has; each is longer than the one before.
    /// </summary>
    const int LEVEL_COUNT = 4;
    /// <summary>
    /// Objects on this layer ("Ignore Raycast") are not hit by rays: the car and the pick-ups.
    /// </summary>
    const int IGNORE_RAYCAST = 2;

    static void register_race()
    {
        for (int i = 0; i < LEVEL_COUNT; i++)
        {
            // A for loop shares one variable across iterations, so without this copy every lambda
            // would see i after the loop ends (4) and build the same level.
            int level = i;
            // Scale is 1 + 0.5 × level, so Level0..Level3 get 1, 1.5, 2 and 2.5. For example,
            // Level2 puts its flags at 900, 1800 and 2800 m.
            EngineHost.RegisterScene("Level" + level, () => build_race_level(1 + 0.5f * level));
        }
        home_prefab("racing/play_GUI", build_play_GUI);
        home_prefab("racing/StartPoint", () => build.go("StartPoint"));
        home_prefab("racing/spawn/coin", () => build_pickup<coin_item>("coin"));
        home_prefab("racing/spawn/fuel", () => build_pickup<fuel_item>("fuel"));
        home_prefab("effect/goals_effect", build_goals);
        home_prefab("effect/goals_remaining_effect", build_goals_remaining);
        home_prefab("effect/fuel/fuel_effect", () => build_earning("fuel_effect", effect_earning.TYPE.FUEL));
        home_prefab("popup/pause_GUI", build_pause);
        home_prefab("popup/game_over_GUI", build_game_over);
        home_prefab("popup/dev_screen_log", build_dev_log);
    }

    // ====================================================================== scene

    /// <summary>
    /// Flags at 450, 900 and 1400 m times scale (fuel cans come every 400 m). The ground is flat
    /// boxes stepping down, each lower one running back under the ones above, so a car of any speed,
    /// or one reversing past a ledge, lands: 60 m after the first flag a ledge 6 m high (a jump of
    /// about a second), 50 m after the second flag a ledge 30 m high (over two seconds in the air).
    /// </summary>
    static void build_race_level(float scale)
    {
        build.add<resources_controller_v1>(build.go("resources_controller"));

        float f1 = 450 * scale, f2 = 900 * scale, f3 = 1400 * scale;
        GameObject ground = build.go("ground");
        // All three boxes start at x = -500, so each lower box runs back under the ones above. At
        // scale 1, ground_1 ends at 510 with its top at 0, and ground_2 ends at 950 with its top
        // at -6. ground_3 reaches 1700 with its top at -36, so there is a 6 m drop and then a 30 m
        // drop.
        ground_box(ground.transform, "ground_1", -500, f1 + 60, 0);
        ground_box(ground.transform, "ground_2", -500, f2 + 50, -6);
        ground_box(ground.transform, "ground_3", -500, f3 + 300, -36);

        GameManager gm = build.add<GameManager>(build.go("GameManager"));
        gm.finish_point_1_star = build.go("flag_1_star");
        // Each flag sits at the top height of the ground it stands on: 0, -6 and -36.
        gm.finish_point_1_star.transform.position = new Vector3(f1, 0, 0);
        gm.finish_point_2_star = build.go("flag_2_star");
        gm.finish_point_2_star.transform.position = new Vector3(f2, -6, 0);
        gm.finish_point_3_star = build.go("flag_3_star");
        gm.finish_point_3_star.transform.position = new Vector3(f3, -36, 0);

        GameObject car = build_car();
        GameObject cam = build.go("Main Camera");
        cam.tag = "MainCamera";
        build.add<Camera>(cam).orthographicSize = 8;
        build.add<camera_follow>(cam).target = car.transform;
    }

    static void ground_box(Transform parent, string name, float from_x, float to_x, float top)
    {
        GameObject g = build.go(name, parent);
        g.tag = "Ground";
        // The box is 4 high and centred at top - 2, so its upper face is at top. For example,
        // ground_1 at scale 1 is centred at (5, -2) and is 1010 wide.
        g.transform.position = new Vector3((from_x + to_x) / 2, top - 2, 0);
        build.add<BoxCollider2D>(g).size = new Vector2(to_x - from_x, 4);
    }

    /// <summary>
    /// Returns the "car" under the root "player_car": it (CarController, tag "Car") holds "Body"
    /// (with the driver's "Head") and "Wheels" (two wheels, each with wheel_under_ground_detect, and the
    /// ground_trigger_v1 fitted around them). Wheels rest on the ground at the start.
    /// </summary>
    static GameObject build_car()
    {
        GameObject root = build.go("player_car");
        GameObject car = build.go("car", root.transform);
        car.tag = "Car";
        // The wheels sit 0.6 below the car's centre and have radius 0.45, so their bottoms are at
        // 1.03 - 0.6 - 0.45 = -0.02. That is SINK below the first ground's top, so the car starts
        // resting on it.
        car.transform.localPosition = new Vector3(0, 1.03f, 0);
        Rigidbody2D rb = build.add<Rigidbody2D>(car);
        rb.mass = 100;
        // CarController places the car on the ground itself and turns gravity on only while
        // flying.
        rb.gravityScale = 0;
        build.add<AudioSource>(car).loop = true;
        CarController cc = build.add<CarController>(car);

        GameObject body = build.go("Body", car.transform);
        build.add<BoxCollider2D>(body).size = new Vector2(2.8f, 0.9f);
        GameObject head = build.go("Head", body.transform);
        head.transform.localPosition = new Vector3(-0.1f, 0.9f, 0);
        // The collider takes the same radius CarController uses for the head's depth check, so
        // both agree on when the head touches the ground.
        build.add<CircleCollider2D>(head).radius = cc.head_radius;
        cc.head = head.transform;

        GameObject wheels = build.go("Wheels", car.transform);
        cc.wheel_back = build_wheel(wheels.transform, "wheel_back", -1.1f, cc.wheel_radius);
        cc.wheel_front = build_wheel(wheels.transform, "wheel_front", 1.1f, cc.wheel_radius);
        GameObject trigger = build.go("ground_trigger", wheels.transform);
        // The trigger's own body also has gravity off, as the car's has.
        build.add<Rigidbody2D>(trigger).gravityScale = 0;
        build.add<ground_trigger_v1>(trigger);

        // Passing true includes inactive children. Putting every part on IGNORE_RAYCAST keeps the
        // car's own colliders out of the downward RaycastAll in CarController.ground_under, whose
        // default mask skips that layer.
        foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
        {
            t.gameObject.layer = IGNORE_RAYCAST;
        }
        return car;
    }

    static Transform build_wheel(Transform parent, string name, float x, float radius)
    {
        GameObject wheel = build.go(name, parent);
        wheel.transform.localPosition = new Vector3(x, -0.6f, 0);
        build.add<CircleCollider2D>(wheel).radius = radius;
        // Each wheel gets a small trigger circle of radius 0.1 at its centre, carrying
        // wheel_under_ground_detect.
        GameObject detect = build.go("under_ground_detect", wheel.transform);
        CircleCollider2D c = build.add<CircleCollider2D>(detect);
        c.isTrigger = true;
        c.radius = 0.1f;
        build.add<wheel_under_ground_detect>(detect);
        return wheel.transform;
    }

    /// <summary>
    /// A coin or fuel can: a trigger the car drives through, off the rays' layer.
    /// </summary>
    static GameObject build_pickup<T>(string name) where T : MonoBehaviour
    {
        GameObject go = build.go(name);
        // The pick-up is off the rays' layer like the car, so ground rays pass through it. The car
        // still drives through its trigger.
        go.layer = IGNORE_RAYCAST;
        CircleCollider2D c = build.add<CircleCollider2D>(go);
        c.isTrigger = true;
        c.radius = 0.4f;
        build.add<SpriteRenderer>(go);
        build.add<T>(go);
        // Only coins spin; fuel cans get just their item script.
        if (typeof(T) == typeof(coin_item)) build.add<coin_rotator>(go);
        return go;
    }

    // ====================================================================== play screen

    static GameObject build_play_GUI()
    {
        GameObject go = ui_root("play_GUI");
        play_GUI p = build.add<play_GUI>(go);
        Transform t = go.transform;

        p.distance_txt = at(build.text("distance_txt", t, "0m"), 0, 310, 300, 60);
        p.icon_coin = at(build.image("icon_coin", t), -580, 310, 60, 60).gameObject;
        p.coin_txt = at(build.text("coin_txt", t, "0"), -480, 310, 140, 60);
        p.icon_exp = at(build.image("icon_exp", t), -580, 240, 60, 60).gameObject;
        p.exp_txt = at(build.text("exp_txt", t, "0"), -480, 240, 140, 60);
        // This image is built and then deactivated at once.
        build.image("vip_img", t).gameObject.SetActive(false);

        p.gauge_speed = make_gauge("gauge_speed", t, -130);
        p.gauge_fuel = make_gauge("gauge_fuel", t, 130);
        p.fuel_icon = at(build.image("fuel_icon", t), 130, -190, 60, 60).gameObject;
        // The unlimited-fuel image is a child of the fuel icon, so hiding the icon hides it too.
        p.unlimited_fuel_img = build.image("unlimited_fuel_img", p.fuel_icon.transform).gameObject;

        p.NO2_btn = at(build.button("NO2_btn", t), 380, -280, 120, 120);
        p.NO2_amount_txt = build.text("NO2_amount_txt", p.NO2_btn.transform, "x0");
        p.free_NO2_Img = build.image("free_NO2_img", p.NO2_btn.transform).gameObject;
        // Both pedals release through the same ReleaseGasBrake, so letting go of either one clears
        // gas and brake.
        pedal("gas", t, 560, p.Gas, p.ReleaseGasBrake);
        pedal("brake", t, -560, p.Brake, p.ReleaseGasBrake);
        at(build.button("pause_btn", t, p.pause), 590, 310, 80, 80);

        p.wing_container = at(build.go("wing_container", t), 0, 150, 400, 120);
        p.wing_level_1 = build.image("wing_level_1", p.wing_container.transform).gameObject;
        p.wing_level_2 = build.image("wing_level_2", p.wing_container.transform).gameObject;
        // cheer_txt is placed under wing_level_2, so it shows only while that wing level is
        // active.
        p.cheer_txt = build.text("cheer_txt", p.wing_level_2.transform);
        p.earning_effect_port = build.go("earning_effect_port", t);

        p.fuel_container = at(build.go("fuel_container", t), 0, 60, 300, 100);
        p.low_txt = build.text("low_txt", p.fuel_container.transform, "LOW FUEL").gameObject;
        p.full_txt = build.text("full_txt", p.fuel_container.transform, "FULL").gameObject;
        p.ray_img = build.image("ray_img", p.fuel_container.transform).gameObject;
        p.fuel_img = build.image("fuel_img", p.fuel_container.transform).gameObject;

        // The fly text carries fly_txt and has an icon as its child.
        Text fly = at(build.text("fly_txt", t), 0, 100, 200, 60);
        build.image("fly_icon", fly.transform);
        build.add<fly_txt>(fly.gameObject);
        return go;
    }

    static gauge make_gauge(string name, Transform parent, float x)
    {
        // The two gauges sit side by side at x = -130 (speed) and x = 130 (fuel), each with a
        // "needle" child image.
        GameObject g = at(build.image(name, parent), x, -280, 160, 160).gameObject;
        build.image("needle", g.transform);
        return build.add<gauge>(g);
    }

    /// <summary>
    /// A pedal held down: pointer down presses, pointer up releases (EventTrigger entries as the
    /// editor stores them).
    /// </summary>
    static void pedal(string name, Transform parent, float x, UnityEngine.Events.UnityAction down, UnityEngine.Events.UnityAction up)
    {
        GameObject g = at(build.image(name, parent), x, -260, 200, 200).gameObject;
        EventTrigger et = build.add<EventTrigger>(g);
        // Two entries are made, PointerDown with down and PointerUp with up. That is what
        // player_host's "hold" needs, and look lists the pedal as [hold].
        foreach (var (id, call) in new[] { (EventTriggerType.PointerDown, down), (EventTriggerType.PointerUp, up) })
        {
            EventTrigger.Entry e = new EventTrigger.Entry { eventID = id };
            // A persistent listener is stored like an editor binding, so call must be a method of
            // a component such as play_GUI.
            e.callback.AddPersistentListener(call);
            et.triggers.Add(e);
        }
    }

    static GameObject build_goals()
    {
        // The Text sits on the effect's root itself, with the stars container as its child.
        GameObject go = at(build.add<Text>(ui_root("goals_effect")), 0, 200, 300, 80).gameObject;
        go.GetComponent<Text>().text = "GOAL";
        goals_obj g = build.add<goals_obj>(go);
        g.stars_container = build.go("stars_container", go.transform);
        // This makes star_1, star_2 and star_3 in child order.
        for (int i = 0; i < 3; i++) build.image("star_" + (i + 1), g.stars_container.transform);
        return go;
    }

    static GameObject build_goals_remaining()
    {
        // Unlike the goals effect, this root carries no Text of its own; its two texts are
        // children.
        GameObject go = at(ui_root("goals_remaining_effect"), 0, 250, 300, 60);
        goal_remaining_obj g = build.add<goal_remaining_obj>(go);
        g.distance_txt = build.text("remaining_txt", go.transform);
        g.stars_count_txt = build.text("stars_count_txt", go.transform);
        return go;
    }

    // ====================================================================== popups

    static GameObject build_pause()
    {
        // popup returns the added component and hands back the root object through go. The panel
        // and buttons are then built under that root.
        pause_GUI p = popup<pause_GUI>("pause_GUI", out GameObject go);
        p.panel = build.go("panel", go.transform);
        Transform t = p.panel.transform;
        build.text("title", t, "PAUSED");
        // Each button's click is a persistent listener on pause_GUI, so it survives as an
        // editor-made binding would.
        build.button("resume_btn", t, p.resume);
        build.button("pause_replay_btn", t, p.replay);
        build.button("pause_home_btn", t, p.home);
        return go;
    }

    static GameObject build_game_over()
    {
        game_over_GUI p = popup<game_over_GUI>("game_over_GUI", out GameObject go);
        p.panel = build.go("panel", go.transform);
        Transform t = p.panel.transform;
        p.reason_txt = build.text("reason_txt", t);
        p.distance_txt = build.text("distance_txt", t);
        p.bonus_txt = build.text("bonus_txt", t);
        // The star display comes from stars_view and is built under the panel with the other
        // result texts.
        p.stars = stars_view(t);
        build.button("replay_btn", t, p.replay);
        build.button("home_btn", t, p.home);
        return go;
    }

    static GameObject build_dev_log()
    {
        GameObject go = ui_root("dev_screen_log");
        // The single log text is both built and bound to dev_screen_log in one statement.
        build.add<dev_screen_log>(go).log_txt = at(build.text("log_txt", go.transform), -500, 180, 200, 40);
        return go;
    }
}
