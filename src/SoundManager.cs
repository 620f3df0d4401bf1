using UnityEngine;

/// <summary>
/// Persistent music and sound player on the shared GUI root. Home music plays on mainMusic,
/// race music on levelMusic, effects on effectSound. Music follows the "MusicVolume" setting,
/// effects follow "EngineVolume" (settings_GUI keeps both, 1 = on, 0 = off).
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioSource mainMusic;
    public AudioSource levelMusic;
    public AudioSource effectSound;

    public AudioClip home_music, level_music, crash_music;
    public AudioClip click, swipe, start_engine, upgrade, beep;
    public AudioClip great, awasome, amazing, woohoo, wow;

    public static SoundManager Instance { get; private set; }

    private void Awake()
    {
        if (Instance == null) Instance = this;
        else Destroy(gameObject);
    }

    private static float music_volume()
    {
        return PlayerPrefs.GetFloat("MusicVolume", 1);
    }

    private static float engine_volume()
    {
        return PlayerPrefs.GetFloat("EngineVolume", 1);
    }

    /// <summary>
    /// Starts the home music (if not playing) muted or not per the music setting.
    /// </summary>
    public void LoadMusicAndSound()
    {
        mainMusic.mute = music_volume() < 1;
        if (home_music != null)
        {
            mainMusic.clip = home_music;
        }
        mainMusic.loop = true;
        if (!mainMusic.isPlaying)
        {
            mainMusic.Play();
        }
    }

    public void play_level_music()
    {
        levelMusic.clip = level_music;
        levelMusic.loop = true;
        levelMusic.mute = music_volume() < 1;
        levelMusic.Play();
    }

    public void stop_level_music()
    {
        levelMusic.Stop();
    }

    public void play_crash_music()
    {
        levelMusic.Stop();
        effectSound.Stop();
        effectSound.clip = crash_music;
        effectSound.volume = engine_volume();
        effectSound.Play();
    }

    public void stop_effect_music()
    {
        effectSound.Stop();
    }

    public void swipe_sound()
    {
        play_scale(swipe);
    }

    public void click_sound()
    {
        play_scale(click);
    }

    public void car_start()
    {
        play_scale(start_engine);
    }

    /// <summary>
    /// Plays a clip once at scale times the effects volume (nothing when sound is off).
    /// </summary>
    public void play_scale(AudioClip clip, float scale = 1)
    {
        float volume = engine_volume() * scale;
        if (clip == null || volume <= 0)
        {
            return;
        }
        effectSound.PlayOneShot(clip, volume);
    }
}
