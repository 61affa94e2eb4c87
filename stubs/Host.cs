// Stand-in for the Unity engine's player loop (Unity is not here): the host registers the scenes it
// builds, loads them and runs frames; messages reach the scripts by name, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string scene;
        internal static string pendingScene;
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public Func<bool> ready;
            public int frame;
        }

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        // Keeps an object out of the scene, to be cloned by Instantiate.
        public static void Prefab(GameObject gameObject) => objects.Remove(gameObject);

        public static void Focus(bool hasFocus)
        {
            foreach (var gameObject in objects.ToArray()) Send(gameObject, "OnApplicationFocus", hasFocus);
        }

        // One frame in Unity's order: pending Start, Update, coroutines, Invoke timers, delayed Destroy,
        // the physics step (moves, then trigger contacts), then a pending scene load.
        public static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            foreach (var script in Scripts().Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in Scripts())
                if (script.started && script.enabled && script.gameObject.activeInHierarchy) Call(script, "Update");
            foreach (var routine in routines.ToArray())
            {
                // Here a coroutine stops only when its owner is destroyed; Unity also stops it
                // when the owner's GameObject is deactivated, but this loop keeps stepping it.
                if (routine.owner == null) routines.Remove(routine);
                else if (routine.frame < frame && routine.ready()) Step(routine);
            }
            foreach (var invoke in invokes.ToArray().Where(i => i.at <= Time.time))
            {
                invokes.Remove(invoke);
                if (invoke.owner != null) Call(invoke.owner, invoke.method);
            }
            foreach (var destroy in destroys.ToArray().Where(d => d.at <= Time.time))
            {
                destroys.Remove(destroy);
                Object.Destroy(destroy.obj);
            }
            foreach (var body in objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b?.moveTo != null))
            {
                body.transform.position = body.moveTo.Value;
                body.moveTo = null;
            }
            Contacts();
            if (pendingScene != null) Load();
            Input.Clear();
        }

        static MonoBehaviour[] Scripts() => objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToArray();

        static void Load()
        {
            foreach (var gameObject in objects.ToArray()) Remove(gameObject);
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            scene = pendingScene;
            pendingScene = null;
            // An unregistered name throws KeyNotFoundException here, whereas Unity logs an error
            // that the scene can't be loaded.
            scenes[scene]();
            foreach (var gameObject in objects.ToArray())
                if (gameObject.activeInHierarchy) Send(gameObject, "Awake");
        }

        internal static void Remove(GameObject gameObject)
        {
            if (gameObject.destroyed) return;
            if (gameObject.activeInHierarchy)
                foreach (var script in gameObject.components.OfType<MonoBehaviour>().Where(s => s.enabled).ToArray())
                    Call(script, "OnDisable");
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            foreach (var child in objects.Where(o => ReferenceEquals(o.transform.parent, gameObject.transform)).ToArray()) Remove(child);
        }

        internal static void Send(GameObject gameObject, string message, params object[] args)
        {
            foreach (var script in gameObject.components.OfType<MonoBehaviour>().ToArray()) Call(script, message, args);
        }

        static void Call(MonoBehaviour script, string message, params object[] args)
        {
            for (var type = script.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var method = type.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                {
                    method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
                    return;
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
        }

        // Runs a coroutine to its next yield and notes what it waits for.
        static void Step(Routine routine)
        {
            routine.frame = frame;
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            switch (routine.body.Current)
            {
                case WaitForSeconds wait:
                    float at = Time.time + wait.seconds;
                    routine.ready = () => Time.time >= at;
                    break;
                case WaitUntil wait:
                    routine.ready = wait.predicate;
                    break;
                default:
                    routine.ready = () => true;
                    break;
            }
        }

        // The enabled colliders of the active objects in the scene.
        internal static IEnumerable<Collider2D> Colliders() => objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled);

        // Sends OnTriggerEnter2D to a body's scripts when one of its colliders comes to overlap a trigger.
        static void Contacts()
        {
            var colliders = Colliders().ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var body in colliders.Where(c => c.GetComponent<Rigidbody2D>() != null))
                foreach (var trigger in colliders.Where(c => c.isTrigger && c.gameObject != body.gameObject))
                {
                    float reach = body.radius + trigger.radius;
                    if (!trigger.gameObject.activeInHierarchy || (body.transform.position - trigger.transform.position).sqrMagnitude >= reach * reach) continue;
                    now.Add((body, trigger));
                    // Only the body's object is told here, whereas Unity sends OnTriggerEnter2D to
                    // the trigger's object as well.
                    if (!contacts.Contains((body, trigger))) Send(body.gameObject, "OnTriggerEnter2D", trigger);
                }
            contacts = now;
        }
    }
}
