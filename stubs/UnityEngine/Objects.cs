// Plain stand-in for the Unity engine, not the engine: objects, components, the screen things and
// sound. Nothing is drawn and no audio device is used: a clip that plays is printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool dead;
        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>A copy of a GameObject with copies of its components and children.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here; a component throws an invalid cast, where
            // Unity clones the component's whole object and returns the copied component.
            GameObject copy = ((GameObject)original).Copy();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>Destroys a GameObject or one component at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.destroys.Add(obj);
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;
        public static T[] FindObjectsOfType<T>() where T : Component => Engine.Live<T>().ToArray();

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => a is null || a.dead ? b is null || b.dead : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool keep;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public AudioSource audio => GetComponent<AudioSource>();
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour) Engine.fresh.Add(behaviour);
            return component;
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, layer = layer };
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Where(c => !(c is Transform))) copy.Attach(component.Copy());
            foreach (Transform child in transform.children)
            {
                Transform childCopy = child.gameObject.Copy().transform;
                childCopy.parent = copy.transform;
                childCopy.localPosition = child.localPosition;
                childCopy.localRotation = child.localRotation;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public AudioSource audio => gameObject.audio;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
    }

    /// <summary>Position and rotation; a child moves and turns with its parent.</summary>
    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Fixed at 60 here; in Unity fieldOfView is a settable camera property that defaults to
        /// 60.
        /// </summary>
        const float fieldOfView = 60;
        /// <summary>
        /// Any live camera serves here; Unity gives the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Live<Camera>().FirstOrDefault();
        public static Camera mainCamera => main;

        /// <summary>0..1 across the screen for a point in view, by a plain perspective; z is the depth.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = MathF.Tan(fieldOfView * MathF.PI / 360) * v.z, w = h * Screen.width / Screen.height;
            return new Vector3(0.5f + v.x / w / 2, 0.5f + v.y / h / 2, v.z);
        }
    }

    public class Texture : Object
    {
        public int width, height;
        public Texture(int width, int height) { this.width = width; this.height = height; }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;

        /// <summary>The transform's viewport position times the screen size, plus pixelInset.</summary>
        public Rect GetScreenRect()
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool ignoreListenerVolume;
        public void Play() => PlayOneShot(clip, 1);
        public void PlayOneShot(AudioClip clip, float volumeScale) => Speaker(clip, ignoreListenerVolume ? volumeScale : volumeScale * AudioListener.volume);
        /// <summary>
        /// The position is ignored here; Unity plays the clip from that point in space.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Speaker(clip, AudioListener.volume);
        static void Speaker(AudioClip clip, float volume) => Engine.Print($"sound {clip.name} at volume {volume:0.##}");
    }
}
