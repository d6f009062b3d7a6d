// Stand-in for the Unity engine, not the engine: the host's part, the scene's objects and the frame
// loop (Awake, Start, Update, coroutines, clip events, 2D contacts with gravity and resting).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static class Engine {
        const float Gravity = -9.81f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        // Pairs of boxes in touch, and whether the touch is a trigger one.
        static readonly Dictionary<(BoxCollider2D, BoxCollider2D), bool> contacts =
            new Dictionary<(BoxCollider2D, BoxCollider2D), bool>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // Active scene objects.
        internal static GameObject[] Live() => objects.Where(o => o.activeInHierarchy).ToArray();

        static bool Alive(Component c) => !c.destroyed && c.gameObject.activeInHierarchy;

        static T[] LiveComponents<T>() where T : Component => Live().SelectMany(o => o.components.OfType<T>()).ToArray();

        // Empties the scene and sets time, input and the phone back as they start.
        public static void Reset() {
            foreach (GameObject o in objects.ToArray()) {
                o.DestroyTree();
            }
            contacts.Clear();
            Time.timeScale = 1;
            Input.acceleration = new Vector3();
            Input.MouseHeld = false;
            Input.EndFrame();
            Handheld.VibrateCount = 0;
            Application.OpenedURL = null;
            Application.HasQuit = false;
        }

        // New behaviours get Awake, then Start, all Awakes first.
        static void StartNew() {
            // Awake runs here, in the next frame, for a component added since the last frame,
            // unlike Unity, which calls Awake as soon as a component is added to an active object
            // or the object is instantiated.
            MonoBehaviour[] fresh = LiveComponents<MonoBehaviour>().Where(b => !b.started).ToArray();
            foreach (MonoBehaviour behaviour in fresh.Where(b => !b.awoken)) {
                behaviour.awoken = true;
                Call(behaviour, "Awake", null);
            }
            foreach (MonoBehaviour behaviour in fresh.Where(Alive)) {
                behaviour.started = true;
                Call(behaviour, "Start", null);
            }
        }

        // One frame: Update, coroutines, clips, then physics, which also starts what Update made.
        public static void Frame(float seconds) {
            StartNew();
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            MonoBehaviour[] behaviours = LiveComponents<MonoBehaviour>().Where(b => b.started).ToArray();
            foreach (MonoBehaviour behaviour in behaviours.Where(Alive)) {
                Call(behaviour, "Update", null);
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(Alive)) {
                foreach (Coroutine routine in behaviour.routines.ToArray()) {
                    if (behaviour.routines.Contains(routine) && !routine.Tick(Time.deltaTime)) {
                        behaviour.routines.Remove(routine);
                    }
                }
            }
            foreach (Animator animator in LiveComponents<Animator>().Where(Alive)) {
                animator.Advance();
            }
            if (Time.timeScale > 0) {
                StartNew();
                Physics();
            }
            Input.EndFrame();
        }

        // Sends a message, found by name, to the object's behaviours, as the engine does.
        internal static void Send(GameObject target, string method, object argument) {
            foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToArray()) {
                if (!behaviour.destroyed) {
                    Call(behaviour, method, argument);
                }
            }
        }

        static void Call(MonoBehaviour behaviour, string name, object argument) {
            int count = argument == null ? 0 : 1;
            var key = (behaviour.GetType(), name, count);
            if (!methods.TryGetValue(key, out MethodInfo method)) {
                method = behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == count);
                methods[key] = method;
            }
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, argument == null ? null : new[] { argument }, null);
        }

        static Vector3 Half(BoxCollider2D box) {
            Vector3 scale = box.transform.localScale;
            return new Vector3(box.size.x * scale.x / 2, box.size.y * scale.y / 2, 0);
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b) {
            Vector3 pa = a.transform.position, pb = b.transform.position, ha = Half(a), hb = Half(b);
            return Math.Abs(pa.x - pb.x) < ha.x + hb.x && Math.Abs(pa.y - pb.y) < ha.y + hb.y;
        }

        // Tells both objects, those still in the scene, of a touch that starts, stays or ends.
        static void Touch((BoxCollider2D a, BoxCollider2D b) pair, string message, bool trigger) {
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) }) {
                if (!self.gameObject.destroyed) {
                    Send(self.gameObject, message, trigger ? other : new Collision2D(other.gameObject));
                }
            }
        }

        static void Physics() {
            float deltaTime = Time.deltaTime;
            Rigidbody2D[] bodies = LiveComponents<Rigidbody2D>().Where(b => !b.isKinematic).ToArray();
            foreach (Rigidbody2D body in bodies) {
                body.velocity.y += Gravity * deltaTime;
                body.transform.position = body.transform.position + new Vector3(body.velocity.x, body.velocity.y, 0) * deltaTime;
            }

            BoxCollider2D[] boxes = LiveComponents<BoxCollider2D>();
            var touching = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Length; i++) {
                for (int j = i + 1; j < boxes.Length; j++) {
                    if (Overlap(boxes[i], boxes[j])) {
                        touching.Add((boxes[i], boxes[j]));
                    }
                }
            }
            foreach (var pair in contacts.Keys.Except(touching).ToArray()) {
                if (!contacts[pair]) {
                    Touch(pair, "OnCollisionExit2D", false);
                }
                contacts.Remove(pair);
            }
            // Any two overlapping boxes get contact messages, even when neither has a Rigidbody2D,
            // unlike Unity, which reports a contact only when at least one of the pair has a
            // Rigidbody2D.
            foreach (var pair in touching) {
                if (!Alive(pair.Item1) || !Alive(pair.Item2)) {
                    continue;
                }
                bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
                if (contacts.TryGetValue(pair, out bool wasTrigger)) {
                    if (wasTrigger == trigger) {
                        if (!trigger) {
                            Touch(pair, "OnCollisionStay2D", false);
                        }
                        continue;
                    }
                    if (!wasTrigger) {
                        Touch(pair, "OnCollisionExit2D", false);
                    }
                }
                contacts[pair] = trigger;
                // A trigger touch gets only OnTriggerEnter2D here, unlike Unity, which also sends
                // OnTriggerStay2D while the touch lasts and OnTriggerExit2D when it ends.
                Touch(pair, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger);
            }

            // A falling body rests on a solid box lower than itself and stays under one higher.
            foreach (Rigidbody2D body in bodies.Where(b => Alive(b) && !b.isKinematic)) {
                BoxCollider2D box = body.GetComponent<BoxCollider2D>();
                if (box == null || box.isTrigger) {
                    continue;
                }
                // Overlap is undone only along y, by snapping the body onto or under the other
                // box, unlike Unity's solver, which pushes along the contact normal and can also
                // move a body sideways.
                foreach (bool floor in new[] { true, false }) {
                    foreach (BoxCollider2D other in boxes.Where(o => Alive(o) && !o.isTrigger && o.gameObject != body.gameObject)) {
                        Vector3 p = body.transform.position;
                        float otherY = other.transform.position.y, gap = Half(box).y + Half(other).y;
                        if (!Overlap(box, other) || (otherY < p.y) != floor) {
                            continue;
                        }
                        body.transform.position = new Vector3(p.x, floor ? otherY + gap : otherY - gap, p.z);
                        body.velocity.y = floor ? Math.Max(body.velocity.y, 0) : Math.Min(body.velocity.y, 0);
                    }
                }
            }
        }
    }
}
