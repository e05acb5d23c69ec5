// A plain stand-in for the Unity engine's 2D physics: bodies, circle colliders and their messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A body here moves only by its velocity; a Unity dynamic body also falls under gravity by
    /// default.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool simulated = true;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }
    }

    public class Collider2D : Component
    {
        public float radius;
        public bool isTrigger;

        internal Rigidbody2D body => GetComponent<Rigidbody2D>();
        internal bool takesPart => gameObject.activeSelf && (body == null || body.simulated);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct LayerMask
    {
        public static string[] names = new string[32];

        public static int NameToLayer(string layerName) => System.Array.IndexOf(names, layerName);
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0
                && Vector2.Distance(point, c.transform.position) <= radius + c.radius);

        static List<Collider2D> Colliders() => Engine.All<Collider2D>().Where(c => c.takesPart).ToList();

        internal static void Step()
        {
            foreach (var body in Engine.All<Rigidbody2D>().Where(b => b.simulated))
                body.position += body.velocity * Time.fixedDeltaTime;
            var colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.body ?? b.body) == null
                        || Vector2.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius)
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    if (a.isTrigger || b.isTrigger)
                    {
                        a.gameObject.Send("OnTriggerEnter2D", b);
                        b.gameObject.Send("OnTriggerEnter2D", a);
                    }
                    else
                    {
                        // This stub only sends the messages; Unity would also push solid colliders
                        // apart.
                        a.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                        b.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                    }
                }
            }
            touching = now;
        }
    }
}
