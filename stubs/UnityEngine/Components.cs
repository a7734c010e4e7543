// Stand-in for the Unity engine, written for this project: colliders, renderers and their assets,
// bodies, the camera and the ray cast. Nothing is drawn; art is a blank placeholder.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    /// <summary>
    /// A blank placeholder of the given size.
    /// </summary>
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    /// <summary>
    /// A body that is not kinematic moves by its velocity each frame; there is no gravity and no
    /// collision.
    /// </summary>
    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;
        public bool freezeRotation;
    }

    public class CharacterController : Collider
    {
        public float height = 2f;

        /// <summary>
        /// Moves at speed units a second along the ground; the vertical part is dropped.
        /// </summary>
        public bool SimpleMove(Vector3 speed)
        {
            transform.position = transform.position + new Vector3(speed.x, 0, speed.z) * Time.deltaTime;
            return true;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>
        /// The first enabled camera on an active object.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.isActiveAndEnabled)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The ray starts at the camera and points along its forward (the host's crosshair is at the
        /// centre of the view).
        /// </summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            return new Ray(transform.position, transform.forward);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance)
        {
            return origin + direction * distance;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Rigidbody rigidbody;
        public float distance;
    }

    public class Physics
    {
        /// <summary>
        /// The ray hits the object under the host's pointer when its collider is enabled.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            GameObject target = Engine.Hit();
            if (target == null)
            {
                return false;
            }
            hitInfo.transform = target.transform;
            hitInfo.rigidbody = target.GetComponent<Rigidbody>();
            hitInfo.distance = Vector3.Distance(ray.origin, target.transform.position);
            return true;
        }
    }
}
