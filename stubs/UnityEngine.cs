// Stand-in for the Unity engine (not to be had here): only the members that the game's scripts call,
// behaving as Unity does where they depend on it. One scene, never unloaded; a host runs PlayerLoop.Frame().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which keeps the object alive when a new scene
        /// loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject obj in GameObject.mScene)
            {
                foreach (MonoBehaviour component in obj.mComponents)
                {
                    if (component is T found) return found;
                }
            }
            return null;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> mScene = new List<GameObject>();
        internal readonly List<MonoBehaviour> mComponents = new List<MonoBehaviour>();

        public string name;

        /// <summary>
        /// The name stays null in this stub, while Unity names a new object "New Game Object".
        /// </summary>
        public GameObject()
        {
            mScene.Add(this);
        }

        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            T component = new T();
            component.gameObject = this;
            mComponents.Add(component);
            // This stub calls only Awake, while Unity also calls OnEnable and, before the script's
            // first Update, Start.
            component.Call("Awake");
            return component;
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour component in mComponents.ToArray())
            {
                component.Call(methodName, value);
            }
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject;
        internal readonly List<KeyValuePair<string, IEnumerator>> mCoroutines = new List<KeyValuePair<string, IEnumerator>>();

        internal object Call(string methodName, params object[] args)
        {
            foreach (MethodInfo method in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (method.Name == methodName && method.GetParameters().Length == args.Length)
                {
                    return method.Invoke(this, args);
                }
            }
            return null;
        }

        // 与 Unity 一样：第一步立即执行，之后每帧一步
        public void StartCoroutine(string methodName, object value)
        {
            // Returns nothing in this stub, unlike Unity, which returns a Coroutine.
            IEnumerator routine = (IEnumerator)Call(methodName, value);
            if (routine.MoveNext())
            {
                mCoroutines.Add(new KeyValuePair<string, IEnumerator>(methodName, routine));
            }
        }

        public void StopCoroutine(string methodName)
        {
            mCoroutines.RemoveAll(routine => routine.Key == methodName);
        }

        /// <summary>
        /// This stub never calls Update, while Unity calls it each frame before coroutines resume
        /// and LateUpdate runs.
        /// </summary>
        internal void Step()
        {
            foreach (KeyValuePair<string, IEnumerator> routine in mCoroutines.ToArray())
            {
                if (!routine.Value.MoveNext())
                {
                    mCoroutines.Remove(routine);
                }
            }
            Call("LateUpdate");
        }
    }

    /// <summary>
    /// 宿主的一帧：送出排队的 UnitySendMessage 消息，推进协程，调用 LateUpdate，然后结束本帧的触摸
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly Queue<Action> mMessages = new Queue<Action>();

        public static bool Frame()
        {
            for (int count = mMessages.Count; count > 0; count--)
            {
                mMessages.Dequeue()();
            }
            bool pending = false;
            foreach (GameObject obj in GameObject.mScene.ToArray())
            {
                foreach (MonoBehaviour component in obj.mComponents.ToArray())
                {
                    component.Step();
                    pending |= component.mCoroutines.Count > 0;
                }
            }
            Input.mTouches.Clear();
            return pending || mMessages.Count > 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory in this stub, unlike Unity, which saves them to disk.
        /// </summary>
        private static readonly Dictionary<string, int> mInts = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return mInts.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            mInts[key] = value;
        }
    }

    public static class Time
    {
        private static readonly Stopwatch mClock = Stopwatch.StartNew();

        public static float realtimeSinceStartup
        {
            get { return (float)mClock.Elapsed.TotalSeconds; }
        }
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Vector2
    {
        public float x;
        public float y;
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        // 宿主为下一帧放下的手指
        public static readonly List<Touch> mTouches = new List<Touch>();

        public static int touchCount
        {
            get { return mTouches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return mTouches[index];
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Java 类的替身：绑定到全名相同的 C# 类（Java 包 = C# 命名空间）
    /// </summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        private readonly Type mClass;

        public AndroidJavaClass(string className)
        {
            mClass = Type.GetType(className, true);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            mClass.GetMethod(methodName).Invoke(null, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)mClass.GetMethod(methodName).Invoke(null, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return (T)mClass.GetField(fieldName).GetValue(null);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }
}

namespace com.unity3d.player
{
    using UnityEngine;

    public static class UnityPlayer
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject();

        // 与 Unity 一样，消息在下一帧送到
        public static void UnitySendMessage(string gameObjectName, string methodName, string message)
        {
            PlayerLoop.mMessages.Enqueue(() => GameObject.mScene.Find(obj => obj.name == gameObjectName).SendMessage(methodName, message));
        }
    }
}
