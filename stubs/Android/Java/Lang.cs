// Stand-in for Java.Lang: the Java object base, strings, runnables and threads the app uses.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IJavaObject, IDisposable
    {
        static int lastHandle;
        public Object() { Handle = (IntPtr)System.Threading.Interlocked.Increment(ref lastHandle); }
        public Object(IntPtr handle, JniHandleOwnership transfer) { Handle = handle == IntPtr.Zero ? (IntPtr)System.Threading.Interlocked.Increment(ref lastHandle) : handle; }
        public IntPtr Handle { get; private set; }
        public bool IsDisposed { get; private set; }
        public void Dispose() { if (IsDisposed) return; IsDisposed = true; Dispose(true); }
        protected virtual void Dispose(bool disposing) { }
        public virtual Class Class => new Class(GetType());
        /// <summary>
        /// Returns the .NET type's full name, where a bound Java object's toString gives the Java
        /// class name followed by @ and a hash code.
        /// </summary>
        public override string ToString() => base.ToString();
        public static implicit operator Object(string s) => s == null ? null : new String(s);
        public static implicit operator Object(bool value) => new Boolean(value);
        public static implicit operator Object(int value) => new Boxed(value);
        public static implicit operator Object(long value) => new Boxed(value);
        public static implicit operator Object(double value) => new Boxed(value);
        public static explicit operator string(Object o) => o?.ToString();
        public static explicit operator int(Object o) => Convert.ToInt32(((Boxed)o).Value);
    }

    public interface ICharSequence : IJavaObject, IEnumerable<char>
    {
        int Length();
        char CharAt(int index);
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;
        public String(string value) { this.value = value ?? ""; }
        public int Length() => value.Length;
        public char CharAt(int index) => value[index];
        public IEnumerator<char> GetEnumerator() => value.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        public override string ToString() => value;
        public override bool Equals(object obj) => obj is String s && s.value == value;
        public override int GetHashCode() => value.GetHashCode();
    }

    /// <summary>A .NET type seen through Java reflection.</summary>
    public class Class : Object
    {
        const System.Reflection.BindingFlags Declared = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
        public Class(Type type) { Type = type; }
        public Type Type { get; }
        public string Name => Type.FullName;
        public static Class ForName(string className)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                if (assembly.GetType(className) is Type type) return new Class(type);
            throw new ClassNotFoundException(className);
        }
        public Reflect.Field[] GetDeclaredFields() => Array.ConvertAll(Type.GetFields(Declared), f => new Reflect.Field(f));
        public Reflect.Method GetMethod(string name, params Class[] parameterTypes)
        {
            var types = Array.ConvertAll(parameterTypes ?? new Class[0], c => c.Type);
            // Unlike Java's getMethod, which finds only public methods, this lookup also finds
            // non-public ones. When the exact name is missing, it retries with the first letter
            // upper-cased, so a Java-style name such as run can match a .NET method Run.
            var method = Type.GetMethod(name, Declared & ~System.Reflection.BindingFlags.DeclaredOnly, null, types, null)
                ?? Type.GetMethod(char.ToUpperInvariant(name[0]) + name.Substring(1), Declared & ~System.Reflection.BindingFlags.DeclaredOnly, null, types, null);
            return method != null ? new Reflect.Method(method) : throw new NoSuchMethodException(name);
        }
    }

    public sealed class Boolean : Object
    {
        public Boolean(bool value) { Value = value; }
        public bool Value { get; }
        public static Class Type => new Class(typeof(bool));
        public override string ToString() => Value ? "true" : "false";
    }

    public class Runtime : Object
    {
        public static Runtime GetRuntime() => new Runtime();
        /// <summary>
        /// Reports the memory the .NET garbage collector may use, not the Java heap limit that
        /// Android returns.
        /// </summary>
        public long MaxMemory() => GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
    }

    public interface IRunnable : IJavaObject { void Run(); }

    public class Runnable : Object, IRunnable
    {
        readonly Action action;
        public Runnable(Action action) { this.action = action; }
        public virtual void Run() => action?.Invoke();
    }

    public class Exception : System.Exception
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class Thread : Object
    {
        public static void Sleep(long millis) => System.Threading.Thread.Sleep((int)millis);
    }
}

namespace Java.Lang
{
    /// <summary>A plain value handed over where Java code would see a boxed object.</summary>
    public sealed class Boxed : Object
    {
        public Boxed(object value) { Value = value; }
        public object Value { get; }
        public static Object Wrap(object value) => value == null ? null : value as Object ?? (value is string s ? new String(s) : new Boxed(value));
        public override string ToString() => Convert.ToString(Value, System.Globalization.CultureInfo.InvariantCulture);
    }
}

namespace Java.Lang
{
    public class IllegalArgumentException : RuntimeException { public IllegalArgumentException(string message) : base(message) { } }
    public class ClassNotFoundException : Exception { public ClassNotFoundException(string message) : base(message) { } }
    public class NoSuchMethodException : Exception { public NoSuchMethodException(string message) : base(message) { } }
    public class IllegalStateException : RuntimeException { public IllegalStateException(string message) : base(message) { } }
    public class RuntimeException : Exception { public RuntimeException() { } public RuntimeException(string message) : base(message) { } }
}

namespace Java.Lang.Reflect
{
    public class Field : Object
    {
        readonly System.Reflection.FieldInfo info;
        internal Field(System.Reflection.FieldInfo info) { this.info = info; }
        public string Name => info.Name;
        public bool Accessible { get; set; }
        /// <summary>
        /// Accessible is never checked, so a private field is read whether or not it was set; Java
        /// throws IllegalAccessException for an inaccessible field.
        /// </summary>
        public Object Get(Object obj) => Boxed.Wrap(info.GetValue(obj));
    }

    public class Method : Object
    {
        readonly System.Reflection.MethodInfo method;
        internal Method(System.Reflection.MethodInfo method) { this.method = method; }
        public string Name => method.Name;
        public Object Invoke(Object obj, params Object[] args) =>
            Boxed.Wrap(method.Invoke(obj, Array.ConvertAll(args ?? new Object[0], a => a is Boxed b ? b.Value : a is Boolean z ? z.Value : a is String s ? s.ToString() : (object)a)));
    }
}
