/*
 * Each public method picks one of the six clips and hands it to Play, so the clips set on the
 * object decide what is heard. Awake takes the AudioSource on the same object and the scene's
 * GameControler, and Play dereferences both, so no method may be called before Awake has run.
 * Passing false does nothing at all; unlike the music controller it stops nothing.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sound effects on this object's AudioSource while sound is on.
/// </summary>
public class SoundControler : MonoBehaviour {
    public AudioClip _ClickSound;
    public AudioClip _ClickCheck;
    public AudioClip _CoinSound;
    public AudioClip _Power_On;
    public AudioClip _Power_Off;
    public AudioClip _Scene_Change;

    AudioSource _Audio;
    GameControler _GameControler;

    private void Awake() {
        _Audio = GetComponent<AudioSource>();
        _GameControler = FindObjectOfType<GameControler>();
    }

    public void PlayClickSound(bool isPlay) {
        Play(_ClickSound, isPlay);
    }

    public void PlayClickCheck(bool isPlay) {
        Play(_ClickCheck, isPlay);
    }

    public void PlayCoinSound(bool isPlay) {
        Play(_CoinSound, isPlay);
    }

    public void PlayPower_On(bool isPlay) {
        Play(_Power_On, isPlay);
    }

    public void PlayPower_Off(bool isPlay) {
        Play(_Power_Off, isPlay);
    }

    public void PlayScene_Change(bool isPlay) {
        Play(_Scene_Change, isPlay);
    }

    /// <summary>
    /// PlayOneShot lets sounds overlap, and a sound that has started cannot be cut short by a later
    /// call with false.
    /// </summary>
    void Play(AudioClip clip, bool isPlay) {
        if (isPlay && _GameControler._IsSound) {
            _Audio.PlayOneShot(clip);
        }
    }
}
