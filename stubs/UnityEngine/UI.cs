// Stand-in for Unity's UI components (UnityEngine.UI; Unity can't run here): Text, Image, Button, Scrollbar, GridLayoutGroup hold the values set on them; nothing is drawn or laid out.
namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        float fill = 1f;

        // Clamped to [0, 1], as in Unity.
        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp01(value);
        }
    }

    public class Button : MonoBehaviour { }

    public class Scrollbar : MonoBehaviour
    {
        public float value;
    }

    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize = new Vector2(100f, 100f);
    }
}
