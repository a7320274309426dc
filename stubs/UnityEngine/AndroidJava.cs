// Stand-in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass): calls are handed to the
// stand-ins of the Java classes the game names (the player activity and the push plugin, stubs/Push).
// Only what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject
    {
        /// <summary>A Java class stand-in: (method or field, arguments) to result; null arguments for a static field.</summary>
        internal delegate object JavaClass(AndroidJavaObject self, string member, object[] args);

        static readonly Dictionary<string, JavaClass> s_Classes = new Dictionary<string, JavaClass>
        {
            { "com.unity3d.player.UnityPlayer", (self, member, args) =>
                member == "currentActivity" && args == null ? new AndroidJavaObject("android.app.Activity", null) : NoSuch(self, member, args) },
            { "android.app.Activity", (self, member, args) =>
                member == "getApplicationContext" ? new AndroidJavaObject("android.content.Context", null) : NoSuch(self, member, args) },
            { "android.content.Context", NoSuch },
            { "com.valnovik.pushservice.PSInit", (self, member, args) => global::Push.PushService.CallPSInit(member, args) },
            { "com.valnovik.pushservice.PSReceiver", (self, member, args) => global::Push.PushService.CallPSReceiver(member, args) },
        };

        readonly string className;
        readonly JavaClass javaClass;

        /// <summary>
        /// The constructor arguments are ignored and no object is made on the Java side; Unity
        /// passes them to the Java class's constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (!s_Classes.TryGetValue(className, out javaClass))
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        static object NoSuch(AndroidJavaObject self, string member, object[] args)
        {
            throw new AndroidJavaException("java.lang.NoSuchMethodError: " + self.className + "." + member);
        }

        object Invoke(string member, object[] args) { return javaClass(this, member, args); }

        public T GetStatic<T>(string fieldName) { return (T)Invoke(fieldName, null); }
        public T Call<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args ?? new object[0]); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args ?? new object[0]); }
        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args ?? new object[0]); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
