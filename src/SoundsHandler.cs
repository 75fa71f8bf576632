/*
 * Routes background music, one-shot effects and looping effects to three separate AudioSources
 * through a single static instance. Music requests are ignored when the track is already current;
 * otherwise the clip is chosen by enum position, starts at volume 0 and fades in through an iTween
 * callback. Most in-game one-shots play only while the shared popup state is InGame. Any music
 * change also stops the looping source, and the sound toggle mutes all audio through
 * AudioListener.
 */
using UnityEngine;

/// <summary>
/// Values index _BGSounds by their position, so the enum order must match the array order.
/// </summary>
public enum eBGSoundSource
{
    Menu,
    Gameplay,
    Boss,
    VehcilSimulator,
    HUDBikeSelection,
    CarSelection,
    Selection,
    NOSound
}

/// <summary>
/// OnPlayEffect handles the one-shot values, and OnPlayLoopEffect handles only Running and
/// ComputerHack.
/// </summary>
public enum eEffectSoundSource
{
    Button,
    LevelFail,
    LevelComplete,
    Impact_Player,
    Impact_Cover,
    Impact_Enemy,
    Impact_Metal,
    TrainHorn,
    Running,
    Drone,
    ComputerHack,
    DroneBlast,
}

public class SoundsHandler : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so if several instances exist, the last one to wake wins.
    /// </summary>
    public static SoundsHandler Instance;

    [SerializeField]
    private AudioSource _BGSoundsource;

    [SerializeField]
    private AudioSource _EffectsSoundssource;

    [SerializeField]
    private AudioSource _LoopEffects;

    public AudioClip[] _BGSounds;

    public AudioClip _ButtonSound;

    public AudioClip _LFSound;
    public AudioClip _LCSound;

    public AudioClip _HitPlayer;
    public AudioClip _HitCover;
    public AudioClip _HitEnemy;
    public AudioClip _HitMetal;
    public AudioClip _TrainHorn;
    public AudioClip _CharRunning;
    public AudioClip _ComputerHack;
    public AudioClip _DroneMovement;
    public AudioClip _DroneBlast;

    /// <summary>
    /// Starts as NOSound, so the first request for any other track passes the duplicate check.
    /// </summary>
    private eBGSoundSource mState = eBGSoundSource.NOSound;

    private void Awake()
    {
        Instance = this;
    }

    public void ChangeSoundState()
    {
        if (StaticVariables.iSoundStatus == 1)
        {
            StaticVariables.iSoundStatus = 0;
        }
        else
        {
            StaticVariables.iSoundStatus = 1;
        }

        // Volume 0 or 1 on the listener mutes or unmutes every source at once, including music.
        AudioListener.volume = StaticVariables.iSoundStatus;
    }

    public void OnChangeBGSound(eBGSoundSource mSource)
    {
        // This guard stops a repeated request for the same track from restarting it.
        if (mState == mSource)
        {
            return;
        }
        mState = mSource;
        // Casting NOSound here indexes past the seven music entries unless the array holds an eighth
        // clip.
        _BGSoundsource.clip = _BGSounds[(int)mSource];

        _BGSoundsource.Play();
        // The volume is zeroed after Play so FadeVolumeOfBG ramps from 0 up to 0.5 over 3 s.
        _BGSoundsource.volume = 0.0f;
        FadeVolumeOfBG(false);

        // Changing music always cuts any running loop effect.
        StopLoopEffects();
    }

    public void FadeVolumeOfBG(bool FadeOut)
    {
        float mVal = 0;

        if (FadeOut)
        {
            mVal = 0;
        }
        else
        {
            mVal = 0.5f;
        }

        // The fade starts from the current volume but always takes 3 s; for example, a fade-in
        // starting from 0.2 still needs 3 s to reach 0.5. iTween calls updateVolumeItween by name
        // on this object.
        iTween.ValueTo(gameObject, iTween.Hash("from", _BGSoundsource.volume, "to", mVal, "time", 3.0f, "easetype", iTween.EaseType.linear, "onupdate", "updateVolumeItween", "onupdatetarget", gameObject));
    }

    public void updateVolumeItween(float vl)
    {
        _BGSoundsource.volume = vl;
    }

    public void OnPlayEffect(eEffectSoundSource mEffects)
    {
        // Button, LevelFail and LevelComplete always play. The impact, horn and drone effects
        // return early unless the popup state is InGame, and any other value does nothing.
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

            case eEffectSoundSource.Impact_Cover:
                if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame)
                    return;

                PlayHitCover();
                break;

            case eEffectSoundSource.Impact_Enemy:
                if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame)
                    return;

                PlayHitEnemy();
                break;

            case eEffectSoundSource.Impact_Metal:
                if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame)
                    return;

                PlayHitMetal();
                break;

            case eEffectSoundSource.Impact_Player:
                if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame)
                    return;

                PlayHitPlayer();
                break;

            case eEffectSoundSource.TrainHorn:
                if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame)
                    return;

                PlayTrainHorn();
                break;

            case eEffectSoundSource.Drone:
                if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame)
                    return;

                PlayDroneMovement();
                break;

            case eEffectSoundSource.DroneBlast:
                if (StaticVariables.mPopUpState != ePOPUP_STATE.InGame)
                    return;

                PlayDroneBlastMovement();
                break;
        }
    }

    private void PlayButtonSound()
    {
        // PlayOneShot lets several effects overlap on the one effects source without replacing its
        // clip.
        _EffectsSoundssource.PlayOneShot(_ButtonSound);
    }

    private void PlayLevelComplete()
    {
        _EffectsSoundssource.PlayOneShot(_LCSound);
    }

    private void PlayLevelFail()
    {
        _EffectsSoundssource.PlayOneShot(_LFSound);
    }

    private void PlayHitEnemy()
    {
    }

    private void PlayHitCover()
    {
        _EffectsSoundssource.PlayOneShot(_HitCover);
    }

    private void PlayHitPlayer()
    {
        _EffectsSoundssource.PlayOneShot(_HitPlayer);
    }

    private void PlayHitMetal()
    {
    }

    private void PlayTrainHorn()
    {
        _EffectsSoundssource.PlayOneShot(_TrainHorn);
    }

    private void PlayDroneMovement()
    {
        _EffectsSoundssource.PlayOneShot(_DroneMovement);
    }

    private void PlayDroneBlastMovement()
    {
        _EffectsSoundssource.PlayOneShot(_DroneBlast);
    }

    public void OnPlayLoopEffect(eEffectSoundSource mEffects)
    {
        switch (mEffects)
        {
            case eEffectSoundSource.Running:
                PlayCharacterRunning();
                break;

            case eEffectSoundSource.ComputerHack:
                PlayComputerHack();
                break;
        }
    }

    public void StopLoopEffects()
    {
        _LoopEffects.Stop();
    }

    private void PlayCharacterRunning()
    {
        // Assigning the clip and calling Play replaces whatever loop this single source was
        // playing.
        _LoopEffects.clip = _CharRunning;
        _LoopEffects.Play();
    }

    private void PlayComputerHack()
    {
        _LoopEffects.clip = _ComputerHack;
        _LoopEffects.Play();
    }
}
