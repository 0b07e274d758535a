// Stand-in for UnityEngine's AndroidJavaObject (the engine and Android are not here): it hands the
// Java class it names to a C# stand-in of that class. A stand-in is a class marked
// [EngineStandIn.JavaClass("com.example.Name")] in any loaded assembly; `new AndroidJavaObject(name,
// args...)` makes one with the constructor that takes those args, and Call calls its method
// of that name (public or not) with the args. With no stand-in for the class, Call does nothing and
// returns default, printing one line to stderr.
using System;
using System.Reflection;
using EngineStandIn;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;
        private readonly object standIn;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Type type = JavaClassAttribute.Find(className);
            if (type == null)
            {
                Console.Error.WriteLine("[java] no stand-in for " + className);
                return;
            }
            standIn = Activator.CreateInstance(type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args ?? new object[0], null);
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args);
        }

        public void Dispose()
        {
        }

        private object Invoke(string methodName, object[] args)
        {
            args = args ?? new object[0];
            if (standIn == null)
            {
                Console.Error.WriteLine("[java] " + className + "." + methodName + " not called: no stand-in");
                return null;
            }
            MethodInfo method = null;
            foreach (MethodInfo candidate in standIn.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (candidate.Name == methodName && candidate.GetParameters().Length == args.Length)
                {
                    method = candidate;
                    break;
                }
            }
            if (method == null)
            {
                Console.Error.WriteLine("[java] " + className + " has no method " + methodName + " with " + args.Length + " arguments");
                return null;
            }
            try
            {
                return method.Invoke(standIn, args);
            }
            catch (TargetInvocationException e)
            {
                throw new Exception("Java exception in " + className + "." + methodName, e.InnerException);
            }
        }
    }
}

namespace EngineStandIn
{
    /// <summary>Marks a class as the C# stand-in of the Java class of that name (see AndroidJavaObject).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class JavaClassAttribute : Attribute
    {
        public JavaClassAttribute(string className)
        {
            ClassName = className;
        }

        public string ClassName { get; }

        internal static Type Find(string className)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                string name = assembly.GetName().Name;
                if (assembly.IsDynamic || name.StartsWith("System", StringComparison.Ordinal) || name.StartsWith("Microsoft", StringComparison.Ordinal))
                {
                    continue;
                }
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type type in types)
                {
                    if (type != null && type.GetCustomAttribute<JavaClassAttribute>()?.ClassName == className)
                    {
                        return type;
                    }
                }
            }
            return null;
        }
    }
}
