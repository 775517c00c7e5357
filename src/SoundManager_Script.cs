using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Music, button and result sounds, and the saved volumes. One instance lives across scenes: the
/// menu scene holds it and is loaded again on return, so a later copy destroys itself.
/// </summary>
public class SoundManager_Script : MonoBehaviour
{
    public static SoundManager_Script _instance;

    public AudioSource musicSource, clickSource, resultSource;
    public AudioClip menuMusic, gameplayMusic, buttonClick, levelFail, levelComplete;
    public Slider volumeSilder, musicSilder;

    private void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void playMusic(AudioClip clip)
    {
        musicSource.clip = clip;
        musicSource.Play();
    }

    public void playMusic_MM()
    {
        playMusic(menuMusic);
    }

    public void playMusic_GP()
    {
        playMusic(gameplayMusic);
    }

    public void buttonClickSound()
    {
        clickSource.clip = buttonClick;
        clickSource.Play();
    }

    public void gp_Sound_Stop()
    {
        musicSource.Stop();
    }

    public void gp_Sound_Resume()
    {
        musicSource.Play();
    }

    public void levelFail_Or_CompleteSound(AudioClip clip)
    {
        resultSource.clip = clip;
        resultSource.Play();
    }

    public void Stop_levelFail_Or_CompleteSound()
    {
        resultSource.Stop();
    }

    /// <summary>
    /// Slider callbacks; the menu reads "savedVolume" and "savedMusicVolume" back at start.
    /// </summary>
    public void set_AudioListinerVolume(float volume)
    {
        AudioListener.volume = volume;
        volumeSilder.value = volume;
        PlayerPrefs.SetFloat("savedVolume", volume);
    }

    public void set_AudioListinerMusic(float volume)
    {
        musicSource.volume = volume;
        musicSilder.value = volume;
        PlayerPrefs.SetFloat("savedMusicVolume", volume);
    }
}
