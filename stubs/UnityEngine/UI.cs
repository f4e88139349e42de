// Stand-in for the Unity engine's UI (UnityEngine.UI) and events (UnityEngine.Events): texts and
// images keep their values, nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color32 color;
    }

    public class Image : Behaviour
    {
        public Color32 color;
        public Sprite sprite;
        float fill = 1f;

        /// <summary>Kept within 0 to 1.</summary>
        public float fillAmount
        {
            get => fill;
            set => fill = System.Math.Clamp(value, 0f, 1f);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
}
