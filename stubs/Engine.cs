// Stand-in for the Unity engine's player loop, not its code and not a Unity member: the objects of the
// loaded scene, and the host's one call a frame.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        // Scaled time in microseconds: since the level loaded, and not yet stepped by FixedUpdate.
        internal static long clock;
        static long unstepped;
        static List<(MonoBehaviour behaviour, string method, long due)> invokes = new List<(MonoBehaviour, string, long)>();

        static long Micro(float seconds) { return (long)Math.Round(seconds * 1e6); }
        internal static void Later(MonoBehaviour behaviour, string method, float time) { invokes.Add((behaviour, method, clock + Micro(time))); }
        public static GameObject Find(string name) { return objects.Find(o => o.name == name); }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject o in objects.ToArray())
                if (o.activeInHierarchy) all.AddRange(o.Behaviours());
            return all;
        }
        static void Each(string method)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.started && behaviour.enabled) behaviour.Call(method);
        }

        // One frame of dt seconds: Awake then Start for behaviours newly active, FixedUpdate every 0.02 s
        // of scaled time with the bodies moved after it, Update, due Invokes, LateUpdate, then a load.
        public static void Frame(float dt)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
                if (!behaviour.awoken) { behaviour.awoken = true; behaviour.Call("Awake"); }
            foreach (MonoBehaviour behaviour in Behaviours())
                if (!behaviour.started && behaviour.enabled) { behaviour.started = true; behaviour.Call("Start"); }
            long step = Micro(dt * Time.timeScale);
            clock += step;
            for (unstepped += step; unstepped >= 20000; unstepped -= 20000)
            {
                Time.deltaTime = 0.02f;
                Each("FixedUpdate");
                foreach (GameObject o in objects.ToArray())
                {
                    Rigidbody body = o.GetComponent<Rigidbody>();
                    if (body != null && !body.isKinematic) o.transform.position += body.velocity * 0.02f;
                }
            }
            Time.deltaTime = step / 1e6f;
            Each("Update");
            foreach (var due in invokes.FindAll(i => i.due <= clock))
            {
                invokes.Remove(due);
                due.behaviour.Call(due.method);
            }
            Each("LateUpdate");
            Input.down.Clear();
            if (SceneManager.requested != null)
            {
                SceneManager.loaded = SceneManager.requested;
                SceneManager.requested = null;
                objects.Clear();
                invokes.Clear();
                clock = unstepped = 0;
                SceneManager.onLoad(SceneManager.loaded);
            }
        }
    }
}
