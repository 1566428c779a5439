// Stand-in for the Unity engine: the Java bridge. The Android side is a host: every call is recorded and
// answered with default values (or the host's answer); nothing is ever paid or logged in by it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // One recorded call; kind is "new", "Call", "CallStatic" or "GetStatic".
    public sealed class AndroidJavaCall
    {
        public readonly string className;
        public readonly string kind;
        public readonly string methodName;
        public readonly object[] args;

        internal AndroidJavaCall(string className, string kind, string methodName, object[] args)
        {
            this.className = className;
            this.kind = kind;
            this.methodName = methodName;
            this.args = args ?? new object[0];
        }

        public override string ToString()
        {
            return className + " " + kind + " " + methodName + "(" + string.Join(", ", args.Select(a => a ?? "null")) + ")";
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        // Hosts: every call so far (lock it while other threads may call); PlayerLoop.Reset clears it.
        public static readonly List<AndroidJavaCall> calls = new List<AndroidJavaCall>();

        // Hosts: an optional answer for calls that return a value; null or a wrong type gives default(T).
        public static Func<AndroidJavaCall, object> answer;

        public string className { get; private set; }

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Record("new", "<init>", args);
        }

        internal AndroidJavaObject()
        {
        }

        internal void SetClassName(string name)
        {
            className = name;
        }

        internal static void ResetHost()
        {
            lock (calls)
            {
                calls.Clear();
            }
            answer = null;
        }

        AndroidJavaCall Record(string kind, string methodName, object[] args)
        {
            AndroidJavaCall call = new AndroidJavaCall(className, kind, methodName, args);
            lock (calls)
            {
                calls.Add(call);
            }
            return call;
        }

        T Answer<T>(AndroidJavaCall call)
        {
            object a = answer?.Invoke(call);
            if (a is T t)
            {
                return t;
            }
            if (a is IConvertible && typeof(IConvertible).IsAssignableFrom(typeof(T)))
            {
                return (T)Convert.ChangeType(a, typeof(T));
            }
            if (typeof(T) == typeof(AndroidJavaObject) && call.methodName == "currentActivity")
            {
                // The activity: a recorder object of its own.
                AndroidJavaObject activity = new AndroidJavaObject();
                activity.SetClassName(className + ".currentActivity");
                return (T)(object)activity;
            }
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            Answer<object>(Record("Call", methodName, args));
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Answer<T>(Record("Call", methodName, args));
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Answer<T>(Record("CallStatic", methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Answer<T>(Record("GetStatic", fieldName, null));
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            SetClassName(className);
        }
    }
}
