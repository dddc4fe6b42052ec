// Stand-in for the game engine's camera, sprites and 2D colliders: an orthographic camera over a
// 1080x1920 screen, blank one-unit sprites and box hit-testing. No renderer.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        float HalfWidth => orthographicSize * aspect;

        public Vector3 ViewportToWorldPoint(Vector3 v) => transform.position +
            new Vector3((v.x - 0.5f) * 2 * HalfWidth, (v.y - 0.5f) * 2 * orthographicSize, v.z);

        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var d = w - transform.position;
            return new Vector3((d.x / (2 * HalfWidth) + 0.5f) * Screen.width, (d.y / (2 * orthographicSize) + 0.5f) * Screen.height, d.z);
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(1, 1, 0));
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite = new Sprite();

        public Bounds bounds => new Bounds(transform.position, Scaled(sprite.bounds.size, transform.localScale));

        internal static Vector3 Scaled(Vector3 size, Vector3 scale) => new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z);
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal virtual Vector2 Size => Vector2.zero;

        public Bounds bounds => new Bounds(transform.position + offset, SpriteRenderer.Scaled(Size, transform.localScale));
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 Size => size;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>
        /// With a zero direction: the collider whose box holds the point; the one nearest the camera
        /// (smallest z) where several do, the newest on a tie.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D
        {
            collider = Scene.Objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<Collider2D>())
                .Where(c => c.enabled && c.bounds.Contains2D(origin))
                .OrderBy(c => c.transform.position.z).ThenByDescending(c => c.gameObject.serial)
                .FirstOrDefault()
        };
    }
}
