// Stand-in for Unity's Android bridge (AndroidJavaObject/Class/Proxy). There is no JVM: this plays the device side,
// keeping static fields per Java class and recording every call (method and arguments) for the host to read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // The device side: static fields of each Java class, as the JVM keeps them.
        static readonly Dictionary<string, Dictionary<string, object>> statics = new Dictionary<string, Dictionary<string, object>>();

        /// <summary>Stand-in only: the Java class this object stands for.</summary>
        public readonly string className;
        /// <summary>Stand-in only: every call made through this object, in order.</summary>
        public readonly List<(string method, object[] args)> calls = new List<(string method, object[] args)>();

        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args) => calls.Add((methodName, args));

        protected static Dictionary<string, object> StaticsOf(string className)
        {
            if (!statics.TryGetValue(className, out var fields))
            {
                statics[className] = fields = new Dictionary<string, object>();
                if (className == "com.unity3d.player.UnityPlayer")
                    fields["currentActivity"] = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
            }
            return fields;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName) => StaticsOf(className).TryGetValue(fieldName, out var v) ? (T)v : default;

        public void SetStatic<T>(string fieldName, T val) => StaticsOf(className)[fieldName] = val;

        // A singleton plugin answers getInstance with its one instance; other static methods return nothing.
        public T CallStatic<T>(string methodName, params object[] args)
        {
            calls.Add((methodName, args));
            if (methodName == "getInstance" && typeof(T) == typeof(AndroidJavaObject))
            {
                var fields = StaticsOf(className);
                if (!fields.TryGetValue("instance", out var instance))
                    fields["instance"] = instance = new AndroidJavaObject(className);
                return (T)instance;
            }
            return default;
        }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface) { }

        // The Java side calls back: the C# method of that name takes the call.
        public virtual object Invoke(string methodName, object[] args)
        {
            args = args ?? new object[0];
            MethodInfo method = GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
                throw new Exception("No such proxy method: " + GetType().Name + "." + methodName);
            return method.Invoke(this, args);
        }
    }
}
