// Stand-in for the Unity engine's player loop: the host part that the example and the tests call to
// run frames and to clear everything between runs. It is not part of Unity's own API.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float resumeAt;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<Object> toDestroy = new HashSet<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
        static float fixedTime;

        /// <summary>
        /// Runs one frame of the given length: Awake, Start, FixedUpdate per fixed step, Update,
        /// LateUpdate, coroutines, then the destroys of the frame.
        /// </summary>
        public static void Frame(float length)
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && g.activeSelf).ToList())
            {
                Awaken(g);
            }
            List<MonoBehaviour> unstarted;
            while ((unstarted = Running().Where(b => !b.started).ToList()).Count > 0)
            {
                foreach (MonoBehaviour behaviour in unstarted)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }

            fixedTime += length * Time.timeScale;
            while (fixedTime >= Time.fixedDeltaTime - 0.00001f)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Send("FixedUpdate");
            }

            Time.deltaTime = length * Time.timeScale;
            Time.time += Time.deltaTime;
            Send("Update");
            Send("LateUpdate");

            // Coroutines resume here, after LateUpdate, whereas Unity resumes them after Update
            // and before LateUpdate. A routine whose object is inactive or whose behaviour is
            // disabled is kept and paused until it can run again. Unity instead stops a
            // deactivated object's coroutines for good and keeps running those of a disabled
            // behaviour.
            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner == null)
                {
                    routines.Remove(routine);
                }
                else if (Running().Contains(routine.owner) && Time.time >= routine.resumeAt)
                {
                    Resume(routine);
                }
            }

            foreach (Object obj in toDestroy.ToList())
            {
                DestroyNow(obj);
            }
            toDestroy.Clear();
        }

        /// <summary>
        /// Clears the scene, saved values, input, time, the scene name and the SDK stand-ins.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            toDestroy.Clear();
            routines.Clear();
            fixedTime = 0;
            PlayerPrefs.DeleteAll();
            Random.InitState(0);
            Input.mousePosition = Vector3.zero;
            Input.keys.Clear();
            Input.touches = new Touch[0];
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            SceneManager.scenesInBuild.Clear();
            SceneManager.activeScene = new Scene { name = "", buildIndex = -1 };
            Application.lastOpenedURL = null;
            Advertisement.ready = true;
            Advertisement.result = ShowResult.Finished;
            FB.Reset();
        }

        /// <summary>
        /// Takes the object and its children out of the scene, as a prefab asset that is only
        /// cloned.
        /// </summary>
        public static GameObject MakePrefab(GameObject prefab)
        {
            prefab.inScene = false;
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
            {
                MakePrefab(child.gameObject);
            }
            return prefab;
        }

        internal static void Awaken(GameObject g)
        {
            // Only Awake is called here. Unity also calls OnEnable right after Awake, but this
            // stub never calls OnEnable or OnDisable.
            foreach (MonoBehaviour behaviour in g.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (Transform child in g.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    Awaken(child.gameObject);
                }
            }
        }

        internal static void Call(MonoBehaviour behaviour, string methodName, object value = null)
        {
            System.Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, methodName), out MethodInfo method))
            {
                method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, methodName)] = method;
            }
            object[] arguments = method == null || method.GetParameters().Length == 0 ? null : new[] { value };
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }

        internal static void Resume(Routine routine)
        {
            routines.Remove(routine);
            if (routine.steps.MoveNext())
            {
                routine.resumeAt = Time.time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
                routines.Add(routine);
            }
        }

        static IEnumerable<MonoBehaviour> Running()
        {
            return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled);
        }

        static void Send(string methodName)
        {
            foreach (MonoBehaviour behaviour in Running().Where(b => b.started).ToList())
            {
                if (!behaviour.destroyed && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, methodName);
                }
            }
        }

        static void DestroyNow(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            else if (obj is GameObject g)
            {
                objects.Remove(g);
                g.transform.parent?.children.Remove(g.transform);
                foreach (Component part in g.components)
                {
                    part.destroyed = true;
                }
                foreach (Transform child in g.transform.children.ToList())
                {
                    DestroyNow(child.gameObject);
                }
            }
        }
    }
}
