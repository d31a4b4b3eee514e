// Stand-in for the Unity engine's own part: it loads the scene (one GameObject per game component,
// fields linked and filled as the Inspector would, array lengths and values from a plain data file)
// and runs the frame loop (Awake, Start, Update, FixedUpdate, coroutines, pause and quit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace EngineHost
{
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;
        static Assembly loadedGame;
        static string loadedSceneFile;
        static bool reloadPending;

        /// <summary>The blank engine objects the scene made for the components' fields.</summary>
        public static readonly List<UnityEngine.Object> Objects = new List<UnityEngine.Object>();
        /// <summary>Exceptions thrown by the game's code on the frame loop (each one is also logged).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static T Get<T>() where T : MonoBehaviour => components.OfType<T>().First(c => c.GetType() == typeof(T));
        public static MonoBehaviour Get(string className) => components.FirstOrDefault(c => c.GetType().Name == className);

        /// <summary>
        /// Builds the scene from every MonoBehaviour class of the game assembly and the scene data file,
        /// then calls Awake and Start on each component. Any scene loaded before is dropped.
        /// </summary>
        public static void LoadScene(Assembly game, string sceneFile)
        {
            loadedGame = game;
            loadedSceneFile = sceneFile;
            reloadPending = false;
            components.Clear();
            coroutines.Clear();
            Objects.Clear();
            Exceptions.Clear();
            fixedTime = Time.time = 0f;
            // Each non-abstract MonoBehaviour class of the assembly gets exactly one instance,
            // made with its constructor and taken in name order, so Awake and Start also run in
            // name order; Unity instead creates components from what the scene holds, any number
            // per class, and doesn't let them be made with new.
            foreach (Type type in game.GetTypes().Where(t => typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract).OrderBy(t => t.Name))
            {
                var component = (MonoBehaviour)Activator.CreateInstance(type);
                component.name = type.Name;
                components.Add(component);
            }
            ApplySceneData(sceneFile);
            foreach (MonoBehaviour component in components)
            {
                FillFields(component);
            }
            Broadcast("Awake");
            Broadcast("Start");
        }

        /// <summary>Runs one frame of dt seconds: FixedUpdate at its fixed step, Update, then the coroutines that are due.</summary>
        public static void Frame(float dt)
        {
            Time.deltaTime = dt;
            Time.time += dt;
            // Fixed steps catch up with no cap on how many run in one frame, unlike Unity, whose
            // maximum allowed timestep limits them; a single Frame(1f) here runs 50 FixedUpdate
            // calls.
            while (fixedTime + FixedStep <= Time.time)
            {
                fixedTime += FixedStep;
                Broadcast("FixedUpdate");
            }
            Broadcast("Update");
            foreach (Coroutine routine in coroutines.ToArray())
            {
                if (!routine.stopped && routine.resumeAt <= Time.time)
                {
                    Step(routine);
                }
            }
            coroutines.RemoveAll(r => r.stopped);
            Input.EndFrame();
            if (reloadPending)
            {
                LoadScene(loadedGame, loadedSceneFile);
            }
        }

        /// <summary>Runs frames of dt seconds until seconds of game time have passed.</summary>
        public static void Run(float seconds, float dt = 0.05f)
        {
            for (float passed = 0f; passed < seconds - 1e-4f; passed += dt)
            {
                Frame(dt);
            }
        }

        public static void Pause(bool paused) => Broadcast("OnApplicationPause", paused);
        public static void Quit() => Broadcast("OnApplicationQuit");

        internal static void ReloadScene() => reloadPending = true;

        /// <summary>Runs an engine-side routine (a UI fade) on the frame loop.</summary>
        internal static void Run(IEnumerator routine) => Begin(new Coroutine(null, "", routine));

        internal static Coroutine StartCoroutine(MonoBehaviour owner, string methodName)
        {
            MethodInfo method = owner.GetType().GetMethod(methodName, AnyInstance, null, Type.EmptyTypes, null);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started on " + owner.name);
                return null;
            }
            return Begin(new Coroutine(owner, methodName, (IEnumerator)method.Invoke(owner, null)));
        }

        internal static void StopCoroutine(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine routine in coroutines.Where(r => r.owner == owner && r.methodName == methodName))
            {
                routine.stopped = true;
            }
        }

        static Coroutine Begin(Coroutine routine)
        {
            coroutines.Add(routine);
            Step(routine);
            return routine;
        }

        // Runs a coroutine up to its next yield: null waits a frame, WaitForSeconds its time.
        static void Step(Coroutine routine)
        {
            try
            {
                if (!routine.routine.MoveNext())
                {
                    routine.stopped = true;
                    return;
                }
                // Only WaitForSeconds is honoured: any other yielded value, a nested coroutine
                // included, resumes on the next frame, unlike Unity, which waits for a yielded
                // coroutine to finish.
                routine.resumeAt = Time.time + Math.Max(routine.routine.Current is WaitForSeconds wait ? wait.seconds - 1e-4f : 0f, 1e-4f);
            }
            catch (Exception e)
            {
                routine.stopped = true;
                Report(e);
            }
        }

        static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour component in components.ToArray())
            {
                // Looked up once per class and message, as Update and FixedUpdate are sent every frame.
                if (!messages.TryGetValue((component.GetType(), message), out MethodInfo method))
                {
                    method = component.GetType().GetMethod(message, AnyInstance, null, args.Select(a => a.GetType()).ToArray(), null);
                    messages[(component.GetType(), message)] = method;
                }
                // Only messages ending in Update are withheld from disabled components, so Start
                // is still sent to them, unlike Unity, which calls Start only on enabled scripts.
                if (method == null || (!component.enabled && message.EndsWith("Update")))
                {
                    continue;
                }
                try
                {
                    object result = method.Invoke(component, args);
                    if (result is IEnumerator routine)
                    {
                        Begin(new Coroutine(component, message, routine));
                    }
                }
                catch (TargetInvocationException e)
                {
                    Report(e.InnerException);
                }
            }
        }

        static void Report(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // Lines: "Class.field[] N", "Class.field[,] N,M" (array lengths) and "Class.field = value".
        static void ApplySceneData(string sceneFile)
        {
            foreach (string raw in File.ReadAllLines(sceneFile))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                int split = line.IndexOfAny(new[] { ' ', '=' });
                string path = line.Substring(0, split);
                string rest = line.Substring(split).Trim().TrimStart('=').Trim();
                int dot = path.IndexOf('.');
                string fieldName = path.Substring(dot + 1).Split('[')[0];
                MonoBehaviour component = Get(path.Substring(0, dot));
                FieldInfo field = component?.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.Public);
                if (field == null)
                {
                    continue;
                }
                if (field.FieldType.IsArray)
                {
                    int[] lengths = rest.Split(',').Select(n => int.Parse(n.Trim())).ToArray();
                    field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), lengths));
                }
                else
                {
                    field.SetValue(component, Convert.ChangeType(rest, field.FieldType, CultureInfo.InvariantCulture));
                }
            }
        }

        // As the Inspector would: links to the one component of each class, blank engine objects named
        // after their field, empty arrays and strings where the scene gave nothing.
        static void FillFields(MonoBehaviour component)
        {
            foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type type = field.FieldType;
                object value = field.GetValue(component);
                string name = component.name + "." + field.Name;
                if (typeof(MonoBehaviour).IsAssignableFrom(type))
                {
                    // Unset component fields are linked to the one component of that class, and
                    // null engine-object fields get a new blank object, unlike Unity, where a
                    // field not set in the Inspector stays null.
                    field.SetValue(component, value ?? components.FirstOrDefault(c => c.GetType() == type));
                }
                else if (IsEngineObject(type))
                {
                    field.SetValue(component, value ?? Blank(type, name));
                }
                else if (type == typeof(string))
                {
                    field.SetValue(component, value ?? "");
                }
                else if (type.IsArray)
                {
                    var array = (Array)value;
                    if (array == null && type.GetArrayRank() == 1)
                    {
                        array = Array.CreateInstance(type.GetElementType(), 0);
                        field.SetValue(component, array);
                    }
                    if (array != null && IsEngineObject(type.GetElementType()))
                    {
                        FillArray(array, type.GetElementType(), name);
                    }
                }
            }
        }

        static void FillArray(Array array, Type elementType, string name)
        {
            if (array.Rank == 1)
            {
                for (int i = 0; i < array.Length; i++)
                {
                    array.SetValue(array.GetValue(i) ?? Blank(elementType, name + "[" + i + "]"), i);
                }
                return;
            }
            for (int i = 0; i < array.GetLength(0); i++)
            {
                for (int j = 0; j < array.GetLength(1); j++)
                {
                    array.SetValue(array.GetValue(i, j) ?? Blank(elementType, name + "[" + i + "," + j + "]"), i, j);
                }
            }
        }

        static bool IsEngineObject(Type type) =>
            typeof(UnityEngine.Object).IsAssignableFrom(type) && !typeof(MonoBehaviour).IsAssignableFrom(type);

        static UnityEngine.Object Blank(Type type, string name)
        {
            UnityEngine.Object blank = type == typeof(GameObject) ? new GameObject(name) : (UnityEngine.Object)Activator.CreateInstance(type);
            blank.name = name;
            Objects.Add(blank);
            return blank;
        }
    }
}
