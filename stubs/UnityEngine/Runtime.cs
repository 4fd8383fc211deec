// Stand-in for the Unity engine's runtime: scene loading, frames, coroutines and time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs scenes without an engine: LoadScene swaps in new root objects and calls Awake then
    /// Start on their components by reflection, and each Step sets Time.deltaTime, resumes
    /// coroutines that are due, then steps animations.
    /// </summary>
    public sealed class Coroutine
    {
        static readonly List<Coroutine> running = new List<Coroutine>();

        MonoBehaviour owner;
        IEnumerator routine;
        object wait;
        float waited;
        bool done;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            running.Add(coroutine);
            coroutine.Resume();
            return coroutine;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in running)
            {
                if (ReferenceEquals(coroutine.owner, owner))
                    coroutine.done = true;
            }
        }

        /// <summary>Resumes every routine that is due: null waits a frame, WaitForSeconds its time, a Coroutine its end.</summary>
        internal static void Step()
        {
            foreach (Coroutine coroutine in running.ToArray())
            {
                if (coroutine.owner == null)
                    coroutine.done = true;
                if (coroutine.done
                    || coroutine.wait is WaitForSeconds seconds && (coroutine.waited += Time.deltaTime) < seconds.time
                    || coroutine.wait is Coroutine other && !other.done)
                    continue;
                coroutine.Resume();
            }
            running.RemoveAll(coroutine => coroutine.done);
        }

        void Resume()
        {
            if (routine.MoveNext())
            {
                wait = routine.Current;
                waited = 0;
            }
            else
                done = true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float time;

        public WaitForSeconds(float seconds)
        {
            time = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>What the start drives: loading the scene it built, and the frames.</summary>
    public static class SceneManager
    {
        static GameObject[] roots = new GameObject[0];

        /// <summary>Destroys the last scene's objects, then runs every Awake, then every Start of the new one.</summary>
        public static void LoadScene(params GameObject[] sceneRoots)
        {
            foreach (GameObject root in roots)
                root.Destroy();
            roots = sceneRoots;
            List<Component> components = roots.SelectMany(Components).ToList();
            // Unlike Unity, whose LoadScene takes a scene name or index, finishes the load at the
            // next frame and skips Awake and Start on inactive objects, this calls both at once on
            // every component under the roots.
            Call(components, "Awake");
            Call(components, "Start");
        }

        /// <summary>One frame: the coroutines that are due, then the animations.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Coroutine.Step();
            foreach (Animation animation in roots.SelectMany(Components).OfType<Animation>().ToList())
                animation.Step();
        }

        internal static void AwakeIfLoaded(GameObject gameObject, Component added = null)
        {
            if (!IsLoaded(gameObject))
                return;
            List<Component> components = added == null ? Components(gameObject).ToList() : new List<Component> { added };
            Call(components, "Awake");
            Call(components, "Start");
        }

        /// <summary>The screen: one line an event, for the objects of the loaded scene.</summary>
        internal static void Show(GameObject gameObject, string what)
        {
            if (IsLoaded(gameObject))
                Console.WriteLine(gameObject.name + ": " + what);
        }

        static bool IsLoaded(GameObject gameObject)
        {
            Transform top = gameObject.transform;
            while (top.parent != null)
                top = top.parent;
            return Array.IndexOf(roots, top.gameObject) >= 0 && !gameObject.destroyed;
        }

        static IEnumerable<Component> Components(GameObject gameObject) =>
            gameObject.components.Concat(gameObject.transform.children.ToList().SelectMany(child => Components(child.gameObject)));

        static void Call(List<Component> components, string message)
        {
            foreach (Component component in components)
                component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
