// Stand-in for the Unity engine, not the engine: animation, sprites, sound and 2D physics parts.
// Nothing is drawn or heard; clips and sounds are only recorded.
using System.Collections.Generic;

namespace UnityEngine {
    public class Animator : Behaviour {
        // Stand-in only: the clips by state name, with their length and events (time, method),
        // the state played when the object is set active, and unscaled time.
        readonly Dictionary<string, (float length, (float time, string method)[] events)> clips =
            new Dictionary<string, (float, (float, string)[])>();
        public string DefaultState;
        public bool UnscaledTime;
        public string State { get; private set; }
        bool playing;
        float time;

        public void AddClip(string state, float length, params (float time, string method)[] events) {
            clips[state] = (length, events);
        }

        public void Play(string stateName) {
            State = stateName;
            playing = clips.ContainsKey(stateName);
            time = 0;
        }

        internal void PlayDefault() {
            if (DefaultState != null) {
                Play(DefaultState);
            }
        }

        // Sends the events that the clip passes this frame to the object's behaviours.
        internal void Advance() {
            if (!playing) {
                return;
            }
            var clip = clips[State];
            float from = time;
            time += UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            bool ended = time >= clip.length;
            playing = !ended;
            foreach (var e in clip.events) {
                if (e.time >= from && (e.time < time || ended)) {
                    Engine.Send(gameObject, e.method, null);
                }
            }
        }
    }

    public class Sprite : Object {
        public Sprite(string name) {
            this.name = name;
        }
    }

    public class SpriteRenderer : Behaviour {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class AudioClip : Object {
        public AudioClip(string name) {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        // Stand-in only: every clip played, in order.
        public List<AudioClip> Played = new List<AudioClip>();

        public void Play() {
            isPlaying = true;
            Played.Add(clip);
        }

        public void Stop() {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip) {
            Played.Add(clip);
        }
    }

    public class Collider2D : Behaviour {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D {
        public GameObject gameObject { get; }
        public Transform transform => gameObject.transform;

        internal Collision2D(GameObject gameObject) {
            this.gameObject = gameObject;
        }
    }

    public enum ForceMode2D {
        Force
    }

    public class Rigidbody2D : Component {
        public bool isKinematic;
        public Vector2 velocity;

        // A force acts over one step of time on a body of mass 1.
        public void AddForce(Vector2 force, ForceMode2D mode) {
            velocity = velocity + force * Time.deltaTime;
        }
    }
}
