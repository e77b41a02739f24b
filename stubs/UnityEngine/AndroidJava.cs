// Stand-in for UnityEngine's AndroidJavaObject/AndroidJavaClass (Unity can't run here): the device SDKs behind them aren't rebuilt; each call is written to PlayerLoop's log and answers default(T).
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // What the log calls this object: the class name, or where it came from ("<class>.<field>").
        internal readonly string desc;

        internal AndroidJavaObject(string desc) { this.desc = desc; }

        // Logs "AndroidJavaClass <class>.<method>(<args>)".
        public void CallStatic(string methodName, params object[] args) { Log(methodName + "(" + Args(args) + ")"); }

        // Answers default(T); an AndroidJavaObject for T is a new one, so calls on it still log.
        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(methodName + "(" + Args(args) + ")");

        // Logs "AndroidJavaClass <class>.<field>" and answers as CallStatic<T> does.
        public T GetStatic<T>(string fieldName) => Answer<T>(fieldName);

        public void Dispose() { }

        T Answer<T>(string member)
        {
            Log(member);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(desc + "." + member);
            return default(T);
        }

        void Log(string member) { PlayerLoop.Log(GetType().Name + " " + desc + "." + member); }

        static string Args(object[] args) => args == null ? "" : string.Join(", ", args.Select(Arg));

        static string Arg(object a)
        {
            if (a == null) return "null";
            if (a is string s) return "\"" + s + "\"";
            if (a is AndroidJavaObject o) return o.desc;
            return Convert.ToString(a, CultureInfo.InvariantCulture);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
