// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject), which can't be had here:
// it plays the device by logging each call as one line with its class, method and arguments.
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string ClassName;

        public AndroidJavaObject(string className, params object[] args)
        {
            ClassName = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Log(methodName, args);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Log(methodName, args);
            return Make<ReturnType>(methodName);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            Log(methodName, args);
            return Make<ReturnType>(methodName);
        }

        /// <summary>A string field gives its own name; an object field a new stand-in object.</summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return Make<FieldType>(fieldName);
        }

        T Make<T>(string member)
        {
            object Made = typeof(T) == typeof(string) ? member : new AndroidJavaObject(ClassName + "." + member);
            return (T)Made;
        }

        void Log(string methodName, object[] args)
        {
            Debug.Log(ClassName + "." + methodName + "(" + string.Join(", ", args.Select(a => a.ToString())) + ")");
        }

        public override string ToString()
        {
            return ClassName;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
