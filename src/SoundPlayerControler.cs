using UnityEngine;

/// <summary>
/// Plays the player's hurt and game over sounds on this object's AudioSource while sound is on.
/// </summary>
public class SoundPlayerControler : MonoBehaviour {
    public AudioClip _Hurt;
    public AudioClip _Over;

    AudioSource _Audio;
    GameControler _GameControler;

    private void Awake() {
        _Audio = GetComponent<AudioSource>();
        _GameControler = FindObjectOfType<GameControler>();
    }

    public void PlayHurt(bool isPlay) {
        Play(_Hurt, isPlay);
    }

    public void PlayOver(bool isPlay) {
        Play(_Over, isPlay);
    }

    void Play(AudioClip clip, bool isPlay) {
        if (isPlay && _GameControler._IsSound) {
            _Audio.PlayOneShot(clip);
        }
    }
}
