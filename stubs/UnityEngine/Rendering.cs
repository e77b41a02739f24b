// Stand-in for UnityEngine's rendering types (Unity can't run here): Renderer, Material, Shader, Sprite, Canvas hold the values set on them; Gizmos and GUI draw nothing.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public int sortingOrder;

        // One Material, made on first use, so a template and its Instantiate clones don't share one.
        Material[] mats;

        public Material[] materials
        {
            get => mats ??= new[] { new Material() };
        }

        public Material material
        {
            get => materials[0];
        }
    }

    public class Material : Object
    {
        public Shader shader;
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Sprite : Object { }

    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;
    }

    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text) { }
    }
}
