// Stand-in for Unity's JNI bridge. The "Java" classes are the C# classes of this assembly whose
// full names are the Java names; calls reach them by reflection, with no Java VM.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public static class AndroidJNI
    {
        public static int AttachCurrentThread()
        {
            // Always reports success (0) without attaching anything, where Unity attaches the
            // thread to the Java VM.
            return 0;
        }
    }

    public static class AndroidJNIHelper
    {
        /// <summary>
        /// Wraps each element of the array behind a raw handle.
        /// </summary>
        public static T ConvertFromJNIArray<T>(IntPtr array)
        {
            var items = (Array) AndroidJavaObject.FromHandle(array);
            // The result is always an AndroidJavaObject[], so any other T, such as int[] or
            // string[], fails the cast with InvalidCastException. Unity converts primitive and
            // string arrays too.
            return (T) (object) items.Cast<object>().Select(AndroidJavaObject.Wrap).ToArray();
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        private static readonly List<object> Handles = new List<object> { null };

        internal object JavaObject;

        public AndroidJavaObject(string className, params object[] args)
        {
            var type = AndroidJavaClass.Find(className);
            // The first constructor with the right parameter count is taken, where Unity picks one
            // by a signature built from the argument types.
            var constructor = type.GetConstructors().First(c => c.GetParameters().Length == args.Length);
            JavaObject = constructor.Invoke(ConvertArguments(constructor.GetParameters(), args));
        }

        internal AndroidJavaObject(object javaObject)
        {
            JavaObject = javaObject;
        }

        internal static AndroidJavaObject Wrap(object javaObject)
        {
            return javaObject == null ? null : new AndroidJavaObject(javaObject);
        }

        internal static object FromHandle(IntPtr handle)
        {
            lock (Handles) return Handles[handle.ToInt32()];
        }

        /// <summary>
        /// A small handle that stands for the object, zero for null.
        /// </summary>
        public IntPtr GetRawObject()
        {
            if (JavaObject == null) return IntPtr.Zero;
            lock (Handles)
            {
                var index = Handles.IndexOf(JavaObject);
                if (index < 0)
                {
                    Handles.Add(JavaObject);
                    index = Handles.Count - 1;
                }
                return new IntPtr(index);
            }
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(JavaObject.GetType(), JavaObject, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return ConvertResult<T>(Invoke(JavaObject.GetType(), JavaObject, methodName, args));
        }

        /// <summary>
        /// Releases the reference: the wrapper stands for null from now on.
        /// </summary>
        public void Dispose()
        {
            JavaObject = null;
        }

        /// <summary>
        /// Calls the public method whose name equals the Java name ignoring case and whose
        /// parameter count matches; the target's own exceptions reach the caller unwrapped.
        /// </summary>
        internal static object Invoke(Type type, object target, string methodName, object[] args)
        {
            var flags = BindingFlags.Public | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            var method = type.GetMethods(flags).FirstOrDefault(m =>
                string.Equals(m.Name, methodName, StringComparison.OrdinalIgnoreCase) && m.GetParameters().Length == args.Length);
            if (method == null) throw new MissingMethodException(type.FullName, methodName);
            try
            {
                return method.Invoke(target, ConvertArguments(method.GetParameters(), args));
            }
            catch (TargetInvocationException e)
            {
                // Unity matches the exact, case-sensitive name and a signature built from the
                // argument types, and raises Java exceptions as AndroidJavaException. Here the C#
                // exception itself is rethrown, keeping its stack.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        private static object[] ConvertArguments(ParameterInfo[] parameters, object[] args)
        {
            var result = new object[args.Length];
            for (var i = 0; i < args.Length; i++)
            {
                var type = parameters[i].ParameterType;
                var array = args[i] as AndroidJavaObject[];
                var obj = args[i] as AndroidJavaObject;
                if (array != null)
                {
                    var converted = Array.CreateInstance(type.GetElementType(), array.Length);
                    for (var j = 0; j < array.Length; j++)
                        converted.SetValue(array[j] == null ? null : array[j].JavaObject, j);
                    result[i] = converted;
                }
                else if (obj != null)
                    result[i] = obj.JavaObject;
                else if (args[i] is IConvertible && type.IsPrimitive)
                    result[i] = Convert.ChangeType(args[i], type, CultureInfo.InvariantCulture);
                else
                    result[i] = args[i];
            }
            return result;
        }

        internal static T ConvertResult<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T) (object) Wrap(value);
            if (value == null || value is T) return (T) value;
            return (T) Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A Java class; as an argument it passes the class itself.
    /// </summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base((object) Find(className))
        {
        }

        internal static Type Find(string className)
        {
            var type = typeof(AndroidJavaClass).Assembly.GetType(className);
            if (type == null) throw new TypeLoadException("No Java class " + className);
            return type;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke((Type) JavaObject, null, methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return ConvertResult<T>(Invoke((Type) JavaObject, null, methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            var field = ((Type) JavaObject).GetField(fieldName, BindingFlags.Public | BindingFlags.Static | BindingFlags.IgnoreCase);
            return ConvertResult<T>(field.GetValue(null));
        }
    }

    /// <summary>
    /// Implements a Java interface in C#: the Java side calls back through Invoke.
    /// </summary>
    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        public virtual AndroidJavaObject Invoke(string methodName, AndroidJavaObject[] javaArgs)
        {
            // The base calls nothing and returns null, unlike Unity, whose proxy finds the
            // subclass's C# method of that name by reflection; here a subclass gets callbacks only
            // by overriding this method.
            return null;
        }

        public AndroidJavaObject Invoke(string methodName, params object[] args)
        {
            return Invoke(methodName, args.Select(AndroidJavaObject.Wrap).ToArray());
        }
    }
}
