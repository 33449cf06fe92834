/*
 * Plays music on one audio source and one-shot effects on another, following the saved on/off flag
 * in StaticVariables. Awake publishes Instance and keeps the object across scene loads, so music
 * continues between scenes. OnChangeBGSound restarts a track at zero volume and fades it up with
 * iTween, and OnPlayEffect maps an enum value to one clip.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundsHandler : MonoBehaviour {

    public static SoundsHandler Instance;

    [SerializeField]
    private AudioSource _BGSoundsource;

    [SerializeField]
    private AudioSource _EffectsSoundssource;
    public AudioClip[] _BGSounds;
    public AudioClip _ButtonSound;
    public AudioClip _LFSound;
    public AudioClip _LCSound;
    public AudioClip _Carchange;

    public AudioClip[] _CrashSounds;

    public AudioClip[] _Hit;
    
    float BGVolume = 1;
    /// <summary>
    /// Holds the last requested track so that a repeat request returns early instead of restarting
    /// the music.
    /// </summary>
    eBGSoundSource mState = eBGSoundSource.NOSound;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(this);
        SetSoundOnAwake();
    }
    
    /// <summary>
    /// Flips the flag between 0 and 1 and saves it. Music volume is set at once with no fade, and
    /// AudioListener.volume mutes or unmutes every source in the game.
    /// </summary>
    public void ChangeSoundState() {
        if (StaticVariables.iSoundStatus == 1)
        {
            StaticVariables.iSoundStatus = 0;
        }
        else {
            StaticVariables.iSoundStatus = 1;
        }
        updateVolumeItween(StaticVariables.iSoundStatus);
        AudioListener.volume = StaticVariables.iSoundStatus;
    }
    
    void SetSoundOnAwake()
    {
        _EffectsSoundssource.volume = StaticVariables.iSoundStatus;
        BGVolume = Mathf.Min( StaticVariables.iSoundStatus,1);
        updateVolumeItween(BGVolume);
    }
    
	public void OnChangeBGSound(eBGSoundSource mSource) {

        if (mState == mSource) {
            return;
        }
        mState = mSource;
        if (mSource == eBGSoundSource.NOSound) {
            _BGSoundsource.Stop();
            return;
        }
        // The enum's integer value indexes _BGSounds, so the array order must follow the
        // eBGSoundSource values.
        _BGSoundsource.clip = _BGSounds[(int)mSource];
        _BGSoundsource.Play();
        _BGSoundsource.volume = 0;

        BGVolume = Mathf.Min(StaticVariables.iSoundStatus, 1);

        // Gameplay music is capped lower. With sound on, BGVolume is 0.75 instead of 1, and with
        // sound off both give 0.
        if (mSource == eBGSoundSource.GamePlay) {
            BGVolume = Mathf.Min(StaticVariables.iSoundStatus, 0.75f);
        }

        FadeVolumeOfBG(false);
    }
    public void FadeVolumeOfBG(bool FadeOut)
    {
        float toVal = 0;

        if (FadeOut)
        {
            toVal = 0;
        }
        else
        {
            toVal = BGVolume;
        }


        // On every step iTween calls updateVolumeItween by name, so that method must keep its name
        // and its single float parameter. The fade starts from the current volume, so a fade-out
        // takes over from wherever the volume is.
        iTween.ValueTo(gameObject, iTween.Hash("from", _BGSoundsource.volume, "to", toVal, "time", 3f, "easetype", iTween.EaseType.linear, "onupdate", "updateVolumeItween", "onupdatetarget", gameObject));
    }

    public void updateVolumeItween(float vl)
    {
        _BGSoundsource.volume = vl;
    }

    public void OnPlayEffect(eEffectSoundSource mEffects) {
        switch (mEffects)
        {
            case eEffectSoundSource.Button:
                PlayButtonSound();
                break;
            case eEffectSoundSource.LevelFail:
                PlayLevelFail();
                break;
            case eEffectSoundSource.LevelComplete:
                PlayLevelComplete();
                break;
            case eEffectSoundSource.Carchange:
                PlayCarchange();
                break;
            case eEffectSoundSource.Crash:
                PlayCarCrash();
                break;
            case eEffectSoundSource.hit:
                PlayHit();
                break;
            default:
                break;
        }
    }
    void PlayButtonSound()
    {
        _EffectsSoundssource.PlayOneShot(_ButtonSound);
    }

    void PlayLevelComplete()
    {
        _EffectsSoundssource.PlayOneShot(_LCSound);
    }
    void PlayLevelFail()
    {
        _EffectsSoundssource.PlayOneShot(_LFSound);
    }
    void PlayCarchange()
    {
        _EffectsSoundssource.PlayOneShot(_Carchange);

    }
    void PlayCarCrash() {
        // Random.Range with ints excludes the upper bound, so any index from 0 to Length - 1 can
        // be picked. The array needs at least one clip.
        _EffectsSoundssource.PlayOneShot(_CrashSounds[Random.Range(0, _CrashSounds.Length)]);
    }
    void PlayHit() {
        _EffectsSoundssource.PlayOneShot(_Hit[Random.Range(0, _Hit.Length)]);
    }

}
