/*
 * Static scene changes for replaying the current scene or going home. Each one shows a loading
 * screen, stops effect audio, sets Time.timeScale back to 1 so a paused game does not stay frozen,
 * loads the scene and logs the event.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class racing_controller : MonoBehaviour
{
    public static void Replay()
    {
        loading_GUI_v1.load(string.Empty, false);
        SoundManager.Instance.stop_effect_music();
        SoundManager.Instance.car_start();
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);

        game_controller.Instance.hide_ads_banner();

        analytics_v3.log("replay", string.Empty, string.Empty);
    }

    public static void Home()
    {
        loading_GUI_v1.load(string.Empty, false);
        SoundManager.Instance.stop_effect_music();
        Time.timeScale = 1f;
        SceneManager.LoadScene("Home");

        analytics_v3.log("home", string.Empty, string.Empty);
    }
}
