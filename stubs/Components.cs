// Stand-in for the Unity engine's physics, animation, audio and rendering components. Nothing is
// simulated or drawn: forces change velocities, and each part records what it was last told.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool isKinematic;

        /// <summary>
        /// Changes the velocity by force times the fixed step over mass; a kinematic body doesn't
        /// move.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            if (!isKinematic)
            {
                velocity += force * (Time.fixedDeltaTime / mass);
            }
        }

        public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));

        public void AddTorque(float x, float y, float z)
        {
            if (!isKinematic)
            {
                angularVelocity += new Vector3(x, y, z) * (Time.fixedDeltaTime / mass);
            }
        }
    }

    public class PhysicMaterial : Object
    {
    }

    public class Collider : Component
    {
    }

    public class SphereCollider : Collider
    {
        public PhysicMaterial material;
    }

    /// <summary>
    /// What the host hands to OnCollisionEnter.
    /// </summary>
    public class Collision
    {
        public GameObject gameObject;
    }

    public class SpringJoint : Component
    {
        public Vector3 connectedAnchor;
    }

    public static class Physics
    {
        /// <summary>
        /// No collision detection runs here, so there is nothing to ignore.
        /// </summary>
        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
        }
    }

    public struct AnimatorStateInfo
    {
        public float normalizedTime;
    }

    public class Animator : Behaviour
    {
        public string state;
        public string lastTrigger;
        float stateStart;

        /// <summary>
        /// A new state starts at normalized time 0 and counts up 1 per second; playing the current
        /// state again goes on with it.
        /// </summary>
        public void Play(string stateName)
        {
            if (state != stateName)
            {
                state = stateName;
                stateStart = Time.time;
            }
        }

        public void SetTrigger(string name) => lastTrigger = name;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { normalizedTime = Time.time - stateStart };
        }
    }

    public class Animation : Behaviour
    {
    }

    public class AnimationClip : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioClip lastPlayed;

        public void Play() => lastPlayed = clip;

        public void PlayOneShot(AudioClip oneShot) => lastPlayed = oneShot;
    }

    public class ParticleSystem : Component
    {
        public int plays;

        public void Play() => plays++;
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) => positions[index] = position;

        public Vector3 GetPosition(int index) => positions[index];
    }
}
