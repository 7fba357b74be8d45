// Stand-in for the engine's player loop (UnityEngine): the build list, the running scene, waking components,
// frames of 1/60 s, trigger contacts, coroutines and scene loads. The host's way in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(), toWake = new List<MonoBehaviour>();
        static readonly List<GameObject> toDestroy = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static bool building;
        static int sceneToLoad = -1;

        public static bool QuitRequested { get; internal set; }
        internal static Scene ActiveScene { get; private set; }

        /// <summary>Registers the build list and loads its first scene, leaving nothing of an earlier run.</summary>
        public static void Boot(params (string name, Action build)[] scenes)
        {
            buildList.Clear();
            buildList.AddRange(scenes);
            Time.timeScale = 1;
            QuitRequested = false;
            DOTween.KillAll();
            InputSystem.InputSystem.Reset();
            Load(0);
        }

        /// <summary>A prefab: an object kept out of the scene, whose components never wake.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        public static List<GameObject> FindAll(string name) => objects.FindAll(o => o.name == name);

        public static void Step()
        {
            Time.frameCount++;
            // Every frame lasts 1/60 s scaled by timeScale, unlike Unity, whose frame time follows
            // real time.
            Time.deltaTime = Time.timeScale / 60f;
            InputSystem.InputSystem.Update();
            foreach (var behaviour in behaviours.ToArray())
                if (!behaviour.started && IsLive(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            Contacts();
            foreach (var behaviour in behaviours.ToArray())
                if (behaviour.started && IsLive(behaviour)) Send(behaviour, "Update");
            foreach (var routine in routines.ToArray())
                if (routines.Contains(routine) && (routine.wait -= Time.deltaTime) <= 1e-4f && !Advance(routine))
                    routines.Remove(routine);
            DOTween.Update(Time.deltaTime, 1 / 60f);
            foreach (var obj in toDestroy.ToArray()) Remove(obj);
            toDestroy.Clear();
            if (sceneToLoad >= 0)
            {
                int index = sceneToLoad;
                sceneToLoad = -1;
                Load(index);
            }
        }

        internal static void RequestLoad(int index)
        {
            if (index < 0 || index >= buildList.Count)
                Debug.LogError($"Cannot load scene: Invalid scene index {index}; the build list has {buildList.Count} scenes.");
            else
                sceneToLoad = index;
        }

        static void Load(int index)
        {
            foreach (var obj in objects.ToArray()) Remove(obj);
            ActiveScene = new Scene { name = buildList[index].name, buildIndex = index };
            building = true;
            buildList[index].build();
            building = false;
            var made = toWake.ToArray();
            toWake.Clear();
            foreach (var behaviour in made) Wake(behaviour);
            SceneManager.RaiseLoaded(ActiveScene);
        }

        internal static void Made(Component component)
        {
            if (!(component is MonoBehaviour behaviour)) return;
            behaviours.Add(behaviour);
            if (building) toWake.Add(behaviour);
            else Wake(behaviour);
        }

        /// <summary>
        /// Awake runs even when the object is inactive, unlike Unity, which waits until the object
        /// first becomes active.
        /// </summary>
        static void Wake(MonoBehaviour behaviour)
        {
            behaviour.awake = true;
            Send(behaviour, "Awake");
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) Send(behaviour, "OnEnable");
        }

        internal static void Activate(GameObject obj, bool on)
        {
            foreach (var behaviour in obj.components.OfType<MonoBehaviour>().ToArray())
                if (behaviour.awake && behaviour.enabled) Send(behaviour, on ? "OnEnable" : "OnDisable");
            if (!on) routines.RemoveAll(r => r.owner.gameObject == obj);
            foreach (var child in obj.transform.children)
                if (child.gameObject.activeSelf) Activate(child.gameObject, on);
        }

        internal static void Destroy(GameObject obj)
        {
            if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        /// <summary>
        /// Only this object is removed and its children stay in the scene, unlike Unity, where
        /// destroying an object destroys its children too.
        /// </summary>
        static void Remove(GameObject obj)
        {
            if (obj.destroyed) return;
            var woken = obj.components.OfType<MonoBehaviour>().Where(b => b.awake).ToArray();
            if (obj.activeInHierarchy)
                foreach (var behaviour in woken)
                    if (behaviour.enabled) Send(behaviour, "OnDisable");
            foreach (var behaviour in woken) Send(behaviour, "OnDestroy");
            obj.destroyed = true;
            objects.Remove(obj);
            behaviours.RemoveAll(b => b.gameObject == obj);
            routines.RemoveAll(r => r.owner.gameObject == obj);
        }

        internal static GameObject Instantiate(GameObject original, Vector3 position)
        {
            // Only the object's own components are copied, not its children, unlike Unity, which
            // clones the whole hierarchy.
            var copy = new GameObject(original.name + "(Clone)") { layer = original.layer, active = original.active };
            copy.transform.position = position;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var clone = component.Copy();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            foreach (var behaviour in copy.components.OfType<MonoBehaviour>().ToArray()) Made(behaviour);
            return copy;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (Advance(routine)) routines.Add(routine);
        }

        /// <summary>Runs the coroutine to its next yield; false when it has ended.</summary>
        static bool Advance(Routine routine)
        {
            if (!routine.body.MoveNext()) return false;
            routine.wait = routine.body.Current is WaitForSeconds wait ? wait.seconds : 0;
            return true;
        }

        internal static IEnumerable<T> Active<T>() where T : Component =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>())
                .Where(c => !(c is Behaviour b) || b.enabled);

        static bool IsLive(MonoBehaviour behaviour) =>
            behaviour.awake && behaviour.enabled && behaviour.gameObject.activeInHierarchy;

        /// <summary>
        /// Only pairs of a Rigidbody2D box and a trigger box are checked, and OnTriggerExit2D is
        /// never sent, unlike Unity, which sends it when a contact ends.
        /// </summary>
        static void Contacts()
        {
            var boxes = Active<BoxCollider2D>().ToArray();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            foreach (var body in boxes.Where(b => b.GetComponent<Rigidbody2D>() != null))
                foreach (var trigger in boxes.Where(b => b.isTrigger && b.gameObject != body.gameObject && b.Overlaps(body)))
                {
                    bool enter = !contacts.Contains((body, trigger));
                    now.Add((body, trigger));
                    foreach (var (self, other) in new[] { (body, trigger), (trigger, body) })
                    {
                        if (enter) SendAll(self.gameObject, "OnTriggerEnter2D", other);
                        SendAll(self.gameObject, "OnTriggerStay2D", other);
                    }
                }
            contacts = now;
        }

        static void SendAll(GameObject obj, string message, object argument)
        {
            foreach (var behaviour in obj.components.OfType<MonoBehaviour>().ToArray()) Send(behaviour, message, argument);
        }

        /// <summary>Calls the message on the component by name, private ones included, as the engine does.</summary>
        static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            var key = (behaviour.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }
}
