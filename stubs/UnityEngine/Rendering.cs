// Stand-in for the Unity engine (not the engine): nothing is drawn. Cameras, sprites, materials and
// particle systems keep their values so the host can print what would be on screen.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        private float? aspectValue;

        public float orthographicSize { get; set; } = 5f;

        /// <summary>Width over height of the screen unless set.</summary>
        public float aspect
        {
            get => aspectValue ?? (float)Screen.width / Screen.height;
            set => aspectValue = value;
        }

        /// <summary>The first enabled camera tagged MainCamera on an active object.</summary>
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        /// <summary>Plain orthographic projection onto the screen's pixels.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 offset = position - transform.position;
            return new Vector3(
                (offset.x / (2f * orthographicSize * aspect) + 0.5f) * Screen.width,
                (offset.y / (2f * orthographicSize) + 0.5f) * Screen.height,
                offset.z);
        }
    }

    /// <summary>A blank picture standing for the art; the host names it.</summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader?.name ?? "";
        }

        public Shader shader { get; }
        public Color color { get; private set; } = Color.white;

        public void SetColor(string propertyName, Color value)
        {
            if (propertyName == "_Color")
            {
                color = value;
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class ParticleSystem : Component
    {
    }

    /// <summary>Editor drawing only: nothing here.</summary>
    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
