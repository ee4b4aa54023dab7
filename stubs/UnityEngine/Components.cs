// Stand-in for the Unity engine's built-in components and assets that the game's scripts use:
// camera, colliders, character controller, rigidbody, animator, audio, materials, the UI widgets
// and the navigation agent. Nothing is drawn or heard; each keeps the state that the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Collider : Behaviour { }

    public class BoxCollider : Collider { }

    /// <summary>Moves its object; the ground is the plane y = 0.</summary>
    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0;
            if (isGrounded) p.y = 0;
            transform.position = p;
        }
    }

    public class ControllerColliderHit
    {
        public Collider collider;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = "trigger";
    }

    public class AudioSource : Behaviour
    {
        public bool mute, isPlaying;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object { }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public float alpha = 1;

        // Nothing is drawn, so a fade keeps its end alpha at once.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => this.alpha = alpha;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public float minValue, maxValue = 1;
        float current;

        public float value { get => current; set => current = Mathf.Clamp(value, minValue, maxValue); }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight to its destination at its speed.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;

        public float remainingDistance => Vector3.Distance(transform.position, destination);

        void Awake() => destination = transform.position;

        void Update()
        {
            float step = speed * Time.deltaTime, left = remainingDistance;
            transform.position = step >= left ? destination : transform.position + (destination - transform.position) * (step / left);
        }
    }
}
