// Stand-in for the Unity engine: the Android bridge (AndroidJavaObject, AndroidJavaClass,
// AndroidJavaProxy). Java classes are .NET types registered with UnityStandIn.Java.Register by
// the phone stand-in; calls dispatch to them by method name and argument count.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityStandIn;

namespace UnityEngine
{
    /// <summary>
    /// Calls reach the registered .NET types by reflection: the first constructor or method whose
    /// name and argument count match and whose arguments fit is taken, AndroidJavaObject arguments
    /// are unwrapped to their targets, and results come back through Convert. Unlike Unity's
    /// AndroidJavaObject, this class is not IDisposable.
    /// </summary>
    public class AndroidJavaObject
    {
        internal readonly object target; // null for a class
        internal readonly Type type;

        public AndroidJavaObject(string className, params object[] args)
        {
            type = Java.Resolve(className);
            target = Java.Invoke(type, null, ".ctor", args);
        }

        internal AndroidJavaObject(Type type, object target) { this.type = type; this.target = target; }

        public void Call(string methodName, params object[] args) { Java.Invoke(target.GetType(), target, methodName, args); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return Java.Convert<ReturnType>(Java.Invoke(target.GetType(), target, methodName, args));
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return Java.Convert<ReturnType>(Java.Invoke(type, null, methodName, args));
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            const BindingFlags all = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            var f = type.GetField(fieldName, all);
            if (f != null) return Java.Convert<FieldType>(f.GetValue(null));
            var p = type.GetProperty(fieldName, all);
            if (p != null) return Java.Convert<FieldType>(p.GetValue(null));
            throw new Exception("AndroidJavaException: java.lang.NoSuchFieldError: " + fieldName);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(Java.Resolve(className), null) { }
    }

    /// <summary>A C# object the Java side calls back. The default Invoke calls the proxy's own
    /// method of that name and argument count, or throws, as Unity does, when it has none.</summary>
    public class AndroidJavaProxy
    {
        internal readonly string javaInterfaceName;

        public AndroidJavaProxy(string javaInterface) { javaInterfaceName = javaInterface; }

        public virtual AndroidJavaObject Invoke(string methodName, object[] args)
        {
            if (methodName == "Invoke") return null;
            if (Java.FindMethod(GetType(), methodName, args ?? new object[0], false) == null) throw new Exception("No such proxy method: " + GetType() + "." + methodName);
            return Java.Convert<AndroidJavaObject>(Java.Invoke(GetType(), this, methodName, args));
        }
    }
}

namespace UnityStandIn
{
    /// <summary>The Android bridge hook: the phone stand-in registers its classes here.</summary>
    public static class Java
    {
        static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>();

        public static void Register(string javaClassName, Type type) { classes[javaClassName] = type; }

        internal static Type Resolve(string name)
        {
            if (name != null && classes.TryGetValue(name, out var t)) return t;
            // This and the other failed look-ups throw a plain Exception whose message starts with
            // AndroidJavaException, where Unity throws an AndroidJavaException, so a catch on that
            // type misses them.
            throw new Exception("AndroidJavaException: class not found: " + name);
        }

        internal static MethodBase FindMethod(Type type, string name, object[] args, bool isStatic)
        {
            var flags = BindingFlags.Public | BindingFlags.NonPublic | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            IEnumerable<MethodBase> candidates = name == ".ctor" ? (IEnumerable<MethodBase>)type.GetConstructors(flags | BindingFlags.Instance) : type.GetMethods(flags);
            foreach (var m in candidates)
            {
                if (name != ".ctor" && m.Name != name) continue;
                var ps = m.GetParameters();
                if (ps.Length != args.Length) continue;
                bool ok = true;
                for (int i = 0; i < ps.Length && ok; i++)
                    ok = args[i] == null ? !ps[i].ParameterType.IsValueType : Fits(args[i], ps[i].ParameterType);
                if (ok) return m;
            }
            return null;
        }

        static bool Fits(object arg, Type p)
        {
            return p.IsInstanceOfType(arg) || (p.IsPrimitive && arg is IConvertible && !(arg is string));
        }

        /// <summary>Calls the method; exceptions of the target come out unwrapped.</summary>
        internal static object Invoke(Type type, object target, string name, object[] args)
        {
            args = args ?? new object[0];
            var pass = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
                pass[i] = args[i] is AndroidJavaObject j && !(args[i] is AndroidJavaClass) ? j.target : args[i];
            var m = FindMethod(type, name, pass, target == null);
            if (m == null) throw new Exception("AndroidJavaException: java.lang.NoSuchMethodError: " + type.Name + "." + name);
            var ps = m.GetParameters();
            for (int i = 0; i < pass.Length; i++)
                if (pass[i] != null && !ps[i].ParameterType.IsInstanceOfType(pass[i]))
                    pass[i] = System.Convert.ChangeType(pass[i], ps[i].ParameterType);
            try { return m is ConstructorInfo c ? c.Invoke(pass) : m.Invoke(target, pass); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                // The target's own exception type reaches the game, where Unity would raise a Java
                // exception as an AndroidJavaException.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>Primitives and strings as they are; other values wrapped in an AndroidJavaObject.</summary>
        internal static T Convert<T>(object value)
        {
            if (value == null) return default(T);
            if (typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)(value as AndroidJavaObject ?? new AndroidJavaObject(value.GetType(), value));
            if (value is T t) return t;
            return (T)System.Convert.ChangeType(value, typeof(T));
        }
    }
}
