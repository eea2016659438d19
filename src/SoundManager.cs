/*
 * Plays music and one-shot sounds, and keeps the music and sound on/off settings in PlayerPrefs.
 * Music changes go through ChangeMusicIEnumerator, which fades the main source out over 0.55 s,
 * swaps the clip and fades back in to 0.6. Sound effects play on whichever AudioSource the caller
 * passes, at a volume chosen from SoundVolume. Toggling either setting writes PlayerPrefs,
 * reapplies volumes and updates the options and pause buttons; resuming the app reapplies both
 * settings.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : GameMaster
{

    public AudioClip menuMusic;

    public AudioClip zone1NormalMusic;
    public AudioClip zone1IntroMusic;

    public AudioClip zone2NormalMusic;

    public AudioClip zone1BossMusic;

    public AudioClip zone2BossMusic;

    public AudioClip mainCutsceneMusic;

    /// <summary>
    /// Source used for music; fetched in Awake so it exists before Start begins the menu music.
    /// </summary>
    AudioSource mainAudioSource;

    public AudioClip buttonSound;

    void Awake()
    {
        mainAudioSource = GetComponent<AudioSource>();
    }

    void Start()
    {

        // Starts menu music with a fade-in but no fade-out.
        StartCoroutine(ChangeMusicIEnumerator(menuMusic, false));
    }

    /// <summary>
    /// Zone 1 level 1 gets the intro track, level 10 in either zone gets that zone's boss track,
    /// and any other zone starts no new music.
    /// </summary>
    public void PlayLevelMusic(int zone, int level)
    {
        if (zone == 1)
        {
            if (level == 1)
            {
                PlayZone1IntroMusic();
            }
            else if (level == 10)
            {
                PlayZone1BossMusic();
            }
            else
            {
                PlayZone1NormalMusic();
            }
        }
        else if (zone == 2)
        {
            if (level == 10)
            {
                PlayZone2BossMusic();
            }
            else
            {
                PlayZone2NormalMusic();
            }
        }
    }

    public void PlayButtonSound()
    {
        PlaySoundSpecific(GetGameManager().GetComponent<AudioSource>(), buttonSound, SoundVolume.Loud);
    }

    public void PlayMenuMusic()
    {
        ChangeMusic(menuMusic);
    }

    public void PlayZone1IntroMusic()
    {
        ChangeMusic(zone1IntroMusic);
    }

    public void PlayZone1NormalMusic()
    {
        ChangeMusic(zone1NormalMusic);
    }

    public void PlayZone2NormalMusic()
    {
        ChangeMusic(zone2NormalMusic);
    }

    public void PlayZone1BossMusic()
    {
        ChangeMusic(zone1BossMusic);
    }

    public void PlayZone2BossMusic()
    {
        ChangeMusic(zone2BossMusic);
    }

    public void PlayMainCutsceneMusic()
    {
        ChangeMusic(mainCutsceneMusic);
    }

    public void PlayMenuMusicNoFadeout()
    {
        // Drops volume to 0 at once, then fades in without the fade-out wait.
        if (menuMusic != mainAudioSource.clip)
        {
            mainAudioSource.volume = 0.0f;

            StartCoroutine(ChangeMusicIEnumerator(menuMusic, false));
        }
    }

    /// <summary>
    /// Asking for the clip already assigned does nothing, so repeated calls don't restart the
    /// track.
    /// </summary>
    public void ChangeMusic(AudioClip newMusic)
    {
        if (newMusic != mainAudioSource.clip)
        {
            StartCoroutine(ChangeMusicIEnumerator(newMusic, true));
        }
    }

    /// <summary>
    /// Does nothing for a null clip, a missing or disabled source, or while AudioListener is
    /// paused. The source's volume is set after the clip starts: Low 0.3, Med 0.6, Loud 1.0, or 0
    /// when sound is off.
    /// </summary>
    public void PlaySoundSpecific(AudioSource newAudioSource, AudioClip clip, SoundVolume newVolume)
    {
        if (clip == null)
        {
            return;
        }

        if (newAudioSource != null)
        {
            if (newAudioSource.enabled == true)
            {
                if (AudioListener.pause == false)
                {
                    newAudioSource.PlayOneShot(clip);

                    if (IsSoundOn() == true)
                    {
                        if (newVolume == SoundVolume.Low)
                        {
                            newAudioSource.volume = 0.3f;
                        }
                        else if (newVolume == SoundVolume.Med)
                        {
                            newAudioSource.volume = 0.6f;
                        }
                        else if (newVolume == SoundVolume.Loud)
                        {
                            newAudioSource.volume = 1.0f;
                        }
                    }
                    else
                    {
                        newAudioSource.volume = 0.0f;
                    }
                }
            }
        }
    }

    public void PlaySound(AudioSource newAudioSource, AudioClip[] clips, SoundVolume newVolume)
    {
        if (clips == null)
        {
            return;
        }

        if (clips.Length <= 0)
        {
            return;
        }

        // Picks one clip at random; integer Random.Range excludes its upper bound, so the index
        // stays within the array.
        PlaySoundSpecific(newAudioSource, clips[Random.Range(0, clips.Length)], newVolume);
    }

    /// <summary>
    /// The 0.55 s wait matches the fade-out's 11 steps of 0.05 s. The clip is compared again
    /// because another change may have set it during the wait.
    /// </summary>
    IEnumerator ChangeMusicIEnumerator(AudioClip newMusic, bool fadeOut)
    {
        if (fadeOut == true)
        {
            FadeOut();

            yield return new WaitForSeconds(0.55f);
        }

        if (newMusic != mainAudioSource.clip)
        {
            mainAudioSource.clip = newMusic;

            mainAudioSource.Play();
        }

        FadeIn();
    }

    void FadeIn()
    {
        StartCoroutine(FadeInIEnumerator());
    }

    /// <summary>
    /// Raises volume from 0 to 0.55 in 0.05 steps over 0.6 s, then settles at 0.6. With music off,
    /// volume is left as it is.
    /// </summary>
    IEnumerator FadeInIEnumerator()
    {
        if (IsMusicOn() == true)
        {
            for (int i = 0; i <= 11; i++)
            {
                yield return new WaitForSeconds(0.05f);

                // Turning music off stops the ramp.
                if (IsMusicOn() == false)
                {
                    yield break;
                }

                mainAudioSource.volume = i * 0.05f;
            }

            mainAudioSource.volume = 0.6f;
        }


    }

    void FadeOut()
    {
        StartCoroutine(FadeOutIEnumerator());
    }

    /// <summary>
    /// Lowers volume from 0.55 to 0.05 over 0.55 s, then sets it to 0. With music off, nothing
    /// changes.
    /// </summary>
    IEnumerator FadeOutIEnumerator()
    {
        if (IsMusicOn() == true)
        {
            for (int i = 11; i > 0; i--)
            {
                yield return new WaitForSeconds(0.05f);

                mainAudioSource.volume = i * 0.05f;

            }

            mainAudioSource.volume = 0.0f;
        }
    }

    /// <summary>
    /// On resume, reapplies both settings, which also refreshes their buttons.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == false)
        {
            RefreshSound();
            RefreshMusic();
        }
    }


    public void ToggleMusic()
    {
        if (IsMusicOn() == true)
        {
            TurnMusicOff();
        }
        else
        {
            TurnMusicOn();
        }
    }

    public bool IsMusicOn()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, which is Music.Off, so music counts as
        // off until it is set.
        if (PlayerPrefs.GetInt("music") == (int)Music.On)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void TurnMusicOn()
    {
        PlayerPrefs.SetInt("music", (int)Music.On);

        RefreshMusic();
    }

    public void TurnMusicOff()
    {
        PlayerPrefs.SetInt("music", (int)Music.Off);

        RefreshMusic();
    }

    /// <summary>
    /// Sets volume at once with no fade; 0.6 matches the level the fade-in ends at.
    /// </summary>
    public void RefreshMusic()
    {
        if (IsMusicOn() == true)
        {
            mainAudioSource.volume = 0.6f;
        }
        else
        {
            mainAudioSource.volume = 0.0f;
        }

        GetUIManager().optionsUI.UpdateMusicButton();

        GetUIManager().pauseUI.UpdateMusicButton();
    }


    public void ToggleSound()
    {
        if (IsSoundOn() == true)
        {
            TurnSoundOff();
        }
        else
        {
            TurnSoundOn();
        }
    }

    public bool IsSoundOn()
    {
        // The sound setting also uses the Music enum, and a missing key likewise reads as off.
        if (PlayerPrefs.GetInt("sound") == (int)Music.On)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void TurnSoundOn()
    {
        PlayerPrefs.SetInt("sound", (int)Music.On);

        RefreshSound();
    }

    public void TurnSoundOff()
    {
        PlayerPrefs.SetInt("sound", (int)Music.Off);

        RefreshSound();
    }

    /// <summary>
    /// The mage's shield sound has its own volume, 0.7 or 0, set only when an active player exists.
    /// </summary>
    public void RefreshSound()
    {
        GetUIManager().optionsUI.UpdateSoundButton();

        GetUIManager().pauseUI.UpdateSoundButton();

        if (GetActivePlayer() != null)
        {
            AudioSource mageShieldSound = GetActivePlayer().GetSpecificCharacter(CharacterClass.Mage).GetComponent<Mage>().shieldSound;

            if (IsSoundOn() == true)
            {
                mageShieldSound.volume = 0.7f;
            }
            else
            {
                mageShieldSound.volume = 0.0f;
            }
        }

        
    }
}

/// <summary>
/// Values stored in PlayerPrefs under both the "music" and "sound" keys.
/// </summary>
public enum Music
{
    Off = 0,
    On = 1,
}
