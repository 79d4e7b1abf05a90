// Plain stand-in for the Unity engine, not the engine: axis-aligned boxes, falling bodies, contacts and rays.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    /// <summary>A box of the given size centred on the object's position; rotation is ignored.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size = new(1, 1, 1);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> ignored = new();
        internal static HashSet<(Collider, Collider)> contacts = new();

        public static void IgnoreCollision(Collider collider1, Collider collider2)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        /// <summary>The nearest solid box along the ray within maxDistance, leaving out a box the ray starts inside.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            var found = false;
            // Trigger boxes are never hit here, unlike Unity, whose raycasts hit triggers by
            // default.
            foreach (var box in Boxes().Where(b => !b.isTrigger && !Overlap(b, origin, Vector3.zero)))
            {
                Vector3 centre = box.transform.position, half = box.size * 0.5f;
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    if (direction[i] == 0)
                    {
                        if (Math.Abs(origin[i] - centre[i]) > half[i]) far = -1;
                        continue;
                    }
                    // The entry and exit points a and b are counted in lengths of direction, so
                    // distance and maxDistance are in world units only for a direction of length
                    // 1. Unity instead normalizes the direction.
                    float a = (centre[i] - half[i] - origin[i]) / direction[i], b = (centre[i] + half[i] - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (near <= far && (!found || near < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = box, distance = near };
                    found = true;
                }
            }
            return found;
        }

        static IEnumerable<BoxCollider> Boxes() =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).Where(b => b.enabled);

        static bool Overlap(BoxCollider box, Vector3 centre, Vector3 size) => Depth(box, centre, size).axis >= 0;

        /// <summary>The axis along which the boxes overlap least, and by how much; axis -1 when they don't overlap.</summary>
        static (int axis, float depth) Depth(BoxCollider box, Vector3 centre, Vector3 size)
        {
            var (axis, depth) = (-1, float.MaxValue);
            for (int i = 0; i < 3; i++)
            {
                var overlap = (box.size[i] + size[i]) / 2 - Math.Abs(box.transform.position[i] - centre[i]);
                if (overlap <= 0) return (-1, 0);
                if (overlap < depth) (axis, depth) = (i, overlap);
            }
            return (axis, depth);
        }

        /// <summary>Moves the bodies, reports the contacts that begin, go on and end, then pushes solid bodies out of still boxes.</summary>
        internal static void Step(float seconds)
        {
            var boxes = Boxes().ToList();
            foreach (var body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody>()).Where(r => r != null))
            {
                body.velocity.y -= 9.81f * seconds;
                body.transform.position += body.velocity * seconds;
            }

            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (!ignored.Contains((boxes[i], boxes[j])) && Overlap(boxes[i], boxes[j].transform.position, boxes[j].size))
                        now.Add((boxes[i], boxes[j]));
            foreach (var (a, b) in now)
            {
                var began = !contacts.Contains((a, b));
                // Here any two overlapping boxes exchange messages, even when neither has a
                // Rigidbody. Unity sends trigger and collision messages only when at least one of
                // the pair has one.
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.Send(a.gameObject, began ? "OnTriggerEnter" : "OnTriggerStay", b);
                    Engine.Send(b.gameObject, began ? "OnTriggerEnter" : "OnTriggerStay", a);
                }
                else if (began)
                {
                    // Only the start of a solid contact is reported. Unity also sends
                    // OnCollisionStay and OnCollisionExit.
                    Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                    Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                }
            }
            foreach (var (a, b) in contacts.Where(pair => !now.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger)))
            {
                Engine.Send(a.gameObject, "OnTriggerExit", b);
                Engine.Send(b.gameObject, "OnTriggerExit", a);
            }
            contacts = now;

            var solid = Boxes().Where(b => !b.isTrigger).ToList();
            foreach (var moving in solid.Where(b => b.GetComponent<Rigidbody>() != null))
                foreach (var still in solid.Where(b => b.GetComponent<Rigidbody>() == null && !ignored.Contains((moving, b))))
                {
                    var (axis, depth) = Depth(still, moving.transform.position, moving.size);
                    if (axis < 0) continue;
                    var body = moving.GetComponent<Rigidbody>();
                    float side = moving.transform.position[axis] < still.transform.position[axis] ? -1 : 1;
                    var push = Vector3.zero;
                    push[axis] = side * depth;
                    moving.transform.position += push;
                    if (body.velocity[axis] * side < 0) body.velocity[axis] = 0;
                }
        }
    }
}
