using UnityEngine;

/// <summary>
/// Plays the looping music on this object's AudioSource while sound is on; false stops it.
/// </summary>
public class BackgoundSoundControler : MonoBehaviour {
    public AudioClip _Background;

    AudioSource _Audio;
    GameControler _GameControler;

    private void Awake() {
        _Audio = GetComponent<AudioSource>();
        _GameControler = FindObjectOfType<GameControler>();
    }

    public void PlayBackground(bool isPlay) {
        if (!isPlay) {
            _Audio.Stop();
        } else if (_GameControler._IsSound) {
            _Audio.clip = _Background;
            _Audio.Play();
        }
    }
}
