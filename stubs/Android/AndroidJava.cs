// Stand-in for Unity's Android Java bridge (no Java VM here): AndroidJavaClass and AndroidJavaObject dispatch by Java class name (the [JavaClass] attribute on a C# stand-in in stubs/Android/) and method name, arguments matched by type as a Java signature is (an int is not a long).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // Names the Java class a C# stand-in stands for.
    [AttributeUsage(AttributeTargets.Class)]
    public class JavaClassAttribute : Attribute
    {
        public readonly string Name;
        public JavaClassAttribute(string name) { Name = name; }
    }

    public delegate void AndroidJavaRunnable();

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<string, Type> classes = typeof(JavaClassAttribute).Assembly.GetTypes()
            .Where(t => t.IsDefined(typeof(JavaClassAttribute), false))
            .ToDictionary(t => t.GetCustomAttribute<JavaClassAttribute>().Name);
        readonly Type type;
        readonly object obj;

        internal AndroidJavaObject(Type type, object obj) { this.type = type; this.obj = obj; }

        public AndroidJavaObject(string className, params object[] args) : this(Find(className), null)
        {
            obj = Run(type.GetConstructors(), "<init>", null, args);
        }

        internal static Type Find(string className)
        {
            Type t;
            if (!classes.TryGetValue(className, out t)) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
            return t;
        }

        public void Call(string methodName, params object[] args) { Invoke(methodName, false, args); }
        public T Call<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(methodName, false, args)); }
        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, true, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Wrap<T>(Invoke(methodName, true, args)); }

        public T GetStatic<T>(string fieldName)
        {
            const BindingFlags f = BindingFlags.Public | BindingFlags.Static;
            FieldInfo field = type.GetField(fieldName, f);
            PropertyInfo prop = type.GetProperty(fieldName, f);
            if (field == null && prop == null) throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName);
            return Wrap<T>(field != null ? field.GetValue(null) : prop.GetValue(null));
        }

        // Nothing to release; a disposed reference keeps working, as the project keeps one in a static field.
        public void Dispose() { }

        object Invoke(string name, bool isStatic, object[] args)
        {
            var flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            return Run(type.GetMethods(flags).Where(m => m.Name == name), name, isStatic ? null : obj, args);
        }

        object Run(IEnumerable<MethodBase> candidates, string name, object target, object[] args)
        {
            object[] a = (args ?? new object[0]).Select(x => x is AndroidJavaObject j ? j.obj : x).ToArray();
            MethodBase m = candidates.FirstOrDefault(c => c.GetParameters().Length == a.Length && c.GetParameters().Select((p, i) =>
                a[i] == null ? !p.ParameterType.IsValueType : p.ParameterType.IsInstanceOfType(a[i])).All(ok => ok));
            if (m == null)
                throw new AndroidJavaException("java.lang.NoSuchMethodError: " + name + "(" + string.Join(", ", a.Select(x => x == null ? "null" : x.GetType().Name)) + ") in " + type.Name);
            const BindingFlags f = BindingFlags.DoNotWrapExceptions;
            return m is ConstructorInfo c ? c.Invoke(f, null, a, null) : m.Invoke(target, f, null, a, null);
        }

        static T Wrap<T>(object r)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)(r == null ? null : new AndroidJavaObject(r.GetType(), r));
            return (T)r;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(Find(className), null) { }
    }
}
