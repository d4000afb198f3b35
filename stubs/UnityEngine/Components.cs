// A plain stand-in for the Unity engine (not the engine): the components, assets and attributes
// that the game's scripts use. Nothing is rendered, played or simulated beyond what they read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
    }

    // Keeps the parameters set, so that they can be read back.
    public class Animator : Behaviour
    {
        List<string> set = new List<string>();

        public void SetTrigger(string name) => SetBool(name, true);
        public bool GetBool(string name) => set.Contains(name);

        public void SetBool(string name, bool value)
        {
            set.Remove(name);
            if (value)
                set.Add(name);
        }
    }

    // Keeps what was played.
    public class AudioSource : Behaviour
    {
        public List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }

    public class Renderer : Component
    {
        public Material[] sharedMaterials;
    }

    public class ParticleSystem : Component
    {
    }

    public class Collider : Component
    {
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;

        public ContactPoint(Vector3 point, Vector3 normal)
        {
            this.point = point;
            this.normal = normal;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;

        public Collision(GameObject gameObject, params ContactPoint[] contacts)
        {
            this.gameObject = gameObject;
            this.contacts = contacts;
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
    }
}
