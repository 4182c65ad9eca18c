// Stand-in for the Unity engine's Android bridge (UnityEngine.AndroidJavaClass and AndroidJavaObject): a plain
// stand-in for the device's activity. Calls are printed; Call<T> answers default(T) unless a test's own call
// has set an answer for that method.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal static readonly Dictionary<string, object> answers = new Dictionary<string, object>();

        // For tests only: what Call<T> of that method answers.
        public static void SetAnswer(string method, object value)
        {
            answers[method] = value;
        }

        public T GetStatic<T>(string fieldName)
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject() : default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("android: " + methodName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Console.WriteLine("android: " + methodName);
            object value;
            return answers.TryGetValue(methodName, out value) ? (T)value : default(T);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }
}
