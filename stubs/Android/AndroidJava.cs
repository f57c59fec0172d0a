// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and Unity's own Android
// player (com.unity3d.player.UnityPlayer), which can't be had here. A Java class name resolves to
// the loaded C# type of the same full name, whose static members are called by reflection.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        readonly Type type;

        public AndroidJavaClass(string className)
        {
            type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null)
                ?? throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args) { CallStatic<object>(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length == args.Length)
                ?? throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
            try { return (T)m.Invoke(null, args); }
            catch (TargetInvocationException e) { throw new AndroidJavaException(e.InnerException.ToString()); }
        }

        public T GetStatic<T>(string fieldName)
        {
            FieldInfo f = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static)
                ?? throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName);
            return (T)f.GetValue(null);
        }
    }
}

namespace com.unity3d.player
{
    using UnityEngine;

    public static class UnityPlayer
    {
        public static AndroidJavaObject currentActivity = new AndroidJavaObject();

        /// <summary>Queued, and delivered on the main thread at the next frame to the active object of that name.</summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            UnityHost.messages.Enqueue(new[] { objectName, methodName, message });
        }
    }
}
