// Stand-in for Unity's Java bridge (UnityEngine.AndroidJavaObject) and the Java classes the game
// reaches through it: org.roid.sharp.ILBridge (no media SDK here: getMediaFlag answers 0; exit
// quits; the rest is logged), VideoLoader's statics kept, UnityPlayer.currentActivity running
// runOnUiThread at once, and android.widget.Toast whose show logs its text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<string, object> statics = new Dictionary<string, object>
        {
            { "com.unity3d.player.UnityPlayer.currentActivity", new AndroidJavaObject("android.app.Activity") },
            { "android.widget.Toast.LENGTH_SHORT", 0 },
        };

        readonly string className;
        readonly object value;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (args.Length > 0) value = args[0];
        }

        public void Call(string methodName, params object[] args) { Answer(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return (T)Answer(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Answer(methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return (T)Answer(methodName, args); }

        public T GetStatic<T>(string fieldName)
        {
            object v;
            return statics.TryGetValue(className + "." + fieldName, out v) ? (T)v : default(T);
        }
        public void SetStatic<T>(string fieldName, T v) { statics[className + "." + fieldName] = v; }

        /// <summary>
        /// Dispose releases nothing here, unlike Unity's, which frees the Java object reference it
        /// holds.
        /// </summary>
        public void Dispose() { }

        object Answer(string method, object[] args)
        {
            switch (className + "." + method)
            {
                case "org.roid.sharp.ILBridge.getMediaFlag": return 0;
                case "android.app.Activity.getApplicationContext": return new AndroidJavaObject("android.content.Context");
                case "android.app.Activity.runOnUiThread": ((AndroidJavaRunnable)args[0])(); return null;
                case "android.widget.Toast.makeText": return new AndroidJavaObject("android.widget.Toast", ((AndroidJavaObject)args[1]).value);
                case "android.widget.Toast.show": Debug.Log("Toast: " + value); return null;
            }
            // Any other method is only logged and answers null; Unity would call the Java method,
            // and throws when no such method exists.
            Debug.Log("[" + className + "] " + method);
            if (className + "." + method == "org.roid.sharp.ILBridge.exit") Application.Quit();
            return null;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
