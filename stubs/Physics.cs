// Stand-in for the Unity engine's 2D physics (Unity is not here): each collider is a circle round its
// object, and a line cast returns the first one on the segment.
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;
    }

    public class PolygonCollider2D : Collider2D
    {
    }

    // A move takes effect at the frame's physics step, so the last one asked for in a frame wins.
    public class Rigidbody2D : Component
    {
        internal Vector2? moveTo;

        public Vector2 position => transform.position;

        public void MovePosition(Vector2 position) => moveTo = position;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public Transform transform => collider?.transform;
    }

    public static class Physics2D
    {
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask)
        {
            var hit = new RaycastHit2D();
            float first = float.MaxValue, dx = end.x - start.x, dy = end.y - start.y;
            foreach (var collider in Host.Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                Vector2 p = collider.transform.position - (Vector3)start;
                // The point of the segment closest to the collider's centre.
                float t = System.Math.Clamp((p.x * dx + p.y * dy) / (dx * dx + dy * dy), 0f, 1f);
                float ex = p.x - t * dx, ey = p.y - t * dy;
                if (ex * ex + ey * ey <= collider.radius * collider.radius && t < first)
                {
                    first = t;
                    hit.collider = collider;
                }
            }
            return hit;
        }
    }
}
