// Stand-in for the Unity engine's UI, not the engine: only the values the scripts set; nothing is
// drawn.
namespace UnityEngine.UI {
    public class Scrollbar : Behaviour {
        public float size;
    }

    public class Text : Behaviour {
        public string text;
    }

    public class Image : Behaviour {
        public Sprite sprite;
    }
}
