// Stand-in for Unity's Rigidbody, Collider, BoxCollider and Collision: no physics runs; they hold what is set on them.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1f;
        /// <summary>A force applied for one physics step.</summary>
        public void AddForce(Vector3 force) { velocity += force * (Time.fixedDeltaTime / mass); }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public class Collision { }
}
