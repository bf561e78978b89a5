// Stand-in for the Unity engine's Renderer, SpriteRenderer and TrailRenderer: their settings are
// kept, nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material shared;
        int instanceFor;
        public bool enabled { get; set; } = true;
        /// <summary>This renderer's own copy of the shared material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (instanceFor == id && shared != null) return shared;
                shared = shared != null ? new Material(shared) { name = shared.name + " (Instance)" } : new Material(Shader.Find("Sprites-Default"));
                instanceFor = id;
                return shared;
            }
            set { shared = value; instanceFor = id; }
        }
        public Material[] materials { get => new[] { material }; set => material = value.Length > 0 ? value[0] : null; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        Vector2? sizeSet;
        public Vector2 size { get => sizeSet ?? (sprite != null ? (Vector2)sprite.bounds.size : Vector2.zero); set => sizeSet = value; }
        /// <summary>
        /// Unity's bounds follow rotation and the sprite's pivot; these stay centred on the
        /// transform, unrotated.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        /// <summary>
        /// Does nothing here; Unity's Clear removes the trail's points.
        /// </summary>
        public void Clear() { }
    }
}
