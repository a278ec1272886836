// Stand-in for the Unity engine (UnityEngine), not its code: only the members that src/ and example/
// call, each doing the plain thing. There are no wheel forces, gravity or contact detection: the host
// delivers contacts. The frame loop is in Engine.cs.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value) { active = value; }
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
        public T GetComponent<T>()
        {
            foreach (Component component in components)
                if (component is T found) return found;
            return default(T);
        }
        internal List<MonoBehaviour> Behaviours() { return components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c); }
        // Reaches every behaviour of the object, enabled or not, as in Unity.
        public void SendMessage(string methodName, object value)
        {
            // If no behaviour on the object has the method, nothing happens here, while Unity's
            // SendMessage logs an error by default.
            foreach (MonoBehaviour behaviour in Behaviours()) behaviour.Call(methodName, value);
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string name { get { return gameObject.name; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public static void print(object message) { Console.WriteLine(message); }
        // Calls the method after that many seconds of scaled time.
        public void Invoke(string methodName, float time) { Engine.Later(this, methodName, time); }
        internal void Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Transform parent { get; private set; }
        List<Transform> children = new List<Transform>();

        /// <summary>
        /// This keeps localPosition unchanged and does not remove the child from its old parent's
        /// list. Unity's SetParent keeps the world position by default and detaches from the old
        /// parent. A null parent throws here, while Unity unparents.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            parent = newParent;
            newParent.children.Add(this);
        }
        public Transform GetChild(int index) { return children[index]; }
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }
        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }
        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
        public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        internal static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
        // Degrees about z, then x, then y, as Unity turns them.
        public static Quaternion Euler(float x, float y, float z) { return Axis(new Vector3(0, 1, 0), y) * Axis(new Vector3(1, 0, 0), x) * Axis(new Vector3(0, 0, 1), z); }
        static Quaternion Axis(Vector3 axis, float degrees)
        {
            double half = degrees * Math.PI / 360;
            Vector3 v = axis * (float)Math.Sin(half);
            return new Quaternion(v.x, v.y, v.z, (float)Math.Cos(half));
        }
        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = Vector3.Cross(u, v) * 2;
            return v + t * q.w + Vector3.Cross(u, t);
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        // Linear between the keys, held at the end values beyond them.
        public float Evaluate(float time)
        {
            int i = 1;
            while (i < keys.Length - 1 && time > keys[i].time) i++;
            return Mathf.Lerp(keys[i - 1].value, keys[i].value, (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity, centerOfMass;
        public bool isKinematic;
        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Here the velocity changes at once and the mode is ignored. Unity applies the change
            // during its next physics step.
            if (!isKinematic) velocity = velocity + force;
        }
    }

    public enum ForceMode { VelocityChange }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class WheelCollider : Collider
    {
        public float motorTorque, brakeTorque, steerAngle;
        /// <summary>
        /// This is a plain settable field here. In Unity, isGrounded is read-only and comes from
        /// the wheel's contact.
        /// </summary>
        public bool isGrounded;
        public void GetWorldPose(out Vector3 pos, out Quaternion quat)
        {
            // This returns the wheel object's own transform. Unity's pose follows the suspension
            // and the wheel's spin.
            pos = transform.position;
            quat = transform.rotation;
        }
    }

    public class Collision
    {
        public Collider collider;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main { get { return Engine.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>(); } }
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission;
    }

    public static class Time
    {
        public static float timeScale = 1;
        // Scaled; 0.02 inside FixedUpdate.
        public static float deltaTime;
        public static float timeSinceLevelLoad { get { return Engine.clock / 1e6f; } }
    }

    public enum KeyCode { Space, Escape }

    public static class Input
    {
        // Set by the host: the axes, the keys held, and the keys that went down for the next frame.
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        /// <summary>
        /// This returns the value the host set at once. Unity eases keyboard-driven axes toward
        /// their target.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.GetValueOrDefault(axisName); }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    // The loads happen at the end of the frame (Engine.Frame).
    public static class Application
    {
        public static void LoadLevel(string name) { SceneManagement.SceneManager.requested = name; }
        public static void LoadLevel(int index) { LoadLevel(SceneManagement.SceneManager.buildList[index]); }
        public static void LoadLevelAsync(string name) { LoadLevel(name); }
        public static string loadedLevelName { get { return SceneManagement.SceneManager.loaded; } }
        public static int loadedLevel { get { return Array.IndexOf(SceneManagement.SceneManager.buildList, loadedLevelName); } }
    }

    // Kept in memory; 0 for a missing key.
    public static class PlayerPrefs
    {
        static Dictionary<string, float> floats = new Dictionary<string, float>();
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static float GetFloat(string key) { return floats.GetValueOrDefault(key); }
        public static void SetFloat(string key, float value) { floats[key] = value; }
        public static int GetInt(string key) { return ints.GetValueOrDefault(key); }
        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public class AudioClip
    {
        public string name;
    }

    // A sound that starts prints "sound: <clip name>".
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool isPlaying;
        public void Play()
        {
            Console.WriteLine("sound: " + clip.name);
            isPlaying = true;
        }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { Console.WriteLine("sound: " + oneShot.name); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
