/*
 * Plays the menu's sounds through two AudioSources wired in the scene. Music swaps the clip on the
 * music source and starts it. Effects go through PlayOneShot on the effects source, so they can
 * overlap each other and the music. Other code reaches the first instance through the static
 * Instance.
 */
using UnityEngine;

/// <summary>
/// The menu's sounds: music on one AudioSource, effects played once on another
/// </summary>
public class SCMenuAudio : MonoBehaviour
{
    /// <summary>
    /// Only the first instance to wake claims this field, and later ones leave it as it is. Once
    /// that instance is destroyed, Unity's == null reports true, so the next one to wake takes
    /// over.
    /// </summary>
    public static SCMenuAudio Instance;

    public AudioSource music;
    public AudioSource effects;

    [Header("Music")]
    public AudioClip musicIntro;
    public AudioClip musicMatch;

    [Header("Buttons")]
    public AudioClip btnGood;
    public AudioClip btnBad;
    public AudioClip gainCurrency;

    [Header("Bags")]
    public AudioClip bagsOpenDetails;
    public AudioClip bagsCloseDetails;
    public AudioClip bagsStartUnlock;

    [Header("Packs")]
    public AudioClip packScreenIntro;
    public AudioClip packUnlockBegin;
    public AudioClip packUnlockShowoff;
    public AudioClip packUnlockCelebrateFinale;
    public AudioClip packUnlockNewCard;
    public AudioClip packUnlockOldCard;

    [Header("Series")]
    public AudioClip seriesOpenASeries;
    public AudioClip seriesCloseASeries;
    public AudioClip seriesSelectMatch;
    public AudioClip seriesUnlock;

    [Header("Teams")]
    public AudioClip teamSelectCard;
    public AudioClip teamsOpenDetails;
    public AudioClip teamsPressUpgrade;
    public AudioClip teamsUpgradeSuccessful;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Both the clip and the effects source must be set; if either is missing, the call does
    /// nothing instead of throwing.
    /// </summary>
    public void Play(AudioClip clip)
    {
        if (clip != null && effects != null)
        {
            effects.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// Play on an AudioSource restarts it, so asking for the clip that is already playing starts it
    /// again from the beginning.
    /// </summary>
    void PlayMusic(AudioClip clip)
    {
        if (music != null)
        {
            music.clip = clip;
            music.Play();
        }
    }

    public void Intro()
    {
        PlayMusic(musicIntro);
    }

    public void StartMatch()
    {
        PlayMusic(musicMatch);
    }

    public void GainCurrency()
    {
        Play(gainCurrency);
    }

    public void StartUnlockSeries()
    {
        Play(seriesUnlock);
    }

    public void UnlockNewCard()
    {
        Play(packUnlockNewCard);
    }

    public void UnlockOldCard()
    {
        Play(packUnlockOldCard);
    }
}
