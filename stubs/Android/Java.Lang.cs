// Stands in for Mono.Android's Java.Lang and Java.Interop namespaces: the Java object base class
// that app types derive from, boxed values, exceptions, Runnable and the [ExportField] attribute.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public interface ICharSequence : IJavaObject
    {
        int Length();
        char CharAt(int index);
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    /// <summary>The base of every Java-side object; a value converted from .NET is kept in Value, and
    /// a boxed number converts back through System.Convert (as Java.Lang.Integer does).</summary>
    public class Object : IJavaObject, IDisposable, IConvertible
    {
        internal object Value;
        public Object() { }
        public Object(IntPtr handle, JniHandleOwnership transfer) { }
        internal static Object Box(object value) => value == null ? null : value as Object ?? (value is string s ? new String(s) : new Object { Value = value });
        public IntPtr Handle => IntPtr.Zero;
        public Class Class => new Class(GetType());
        public void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { }
        public override string ToString() => Value != null ? Value.ToString() : GetType().FullName;
        public override bool Equals(object obj) => Value != null ? obj is Object o && Equals(Value, o.Value) : ReferenceEquals(this, obj);
        public override int GetHashCode() => Value != null ? Value.GetHashCode() : base.GetHashCode();
        public static implicit operator Object(string value) => Box(value);
        public static implicit operator Object(int value) => Box(value);
        public static implicit operator Object(long value) => Box(value);
        public static implicit operator Object(bool value) => Box(value);
        public static implicit operator Object(double value) => Box(value);
        public static explicit operator string(Object value) => value?.ToString();
        public static explicit operator int(Object value) => Convert.ToInt32(value.Value);
        public static explicit operator long(Object value) => Convert.ToInt64(value.Value);
        public static explicit operator bool(Object value) => Convert.ToBoolean(value.Value);
        public static explicit operator double(Object value) => Convert.ToDouble(value.Value);
        TypeCode IConvertible.GetTypeCode() => Convert.GetTypeCode(Value);
        bool IConvertible.ToBoolean(IFormatProvider p) => Convert.ToBoolean(Value, p);
        byte IConvertible.ToByte(IFormatProvider p) => Convert.ToByte(Value, p);
        char IConvertible.ToChar(IFormatProvider p) => Convert.ToChar(Value, p);
        DateTime IConvertible.ToDateTime(IFormatProvider p) => Convert.ToDateTime(Value, p);
        decimal IConvertible.ToDecimal(IFormatProvider p) => Convert.ToDecimal(Value, p);
        double IConvertible.ToDouble(IFormatProvider p) => Convert.ToDouble(Value, p);
        short IConvertible.ToInt16(IFormatProvider p) => Convert.ToInt16(Value, p);
        int IConvertible.ToInt32(IFormatProvider p) => Convert.ToInt32(Value, p);
        long IConvertible.ToInt64(IFormatProvider p) => Convert.ToInt64(Value, p);
        sbyte IConvertible.ToSByte(IFormatProvider p) => Convert.ToSByte(Value, p);
        float IConvertible.ToSingle(IFormatProvider p) => Convert.ToSingle(Value, p);
        string IConvertible.ToString(IFormatProvider p) => Convert.ToString(Value, p);
        object IConvertible.ToType(Type t, IFormatProvider p) => Convert.ChangeType(Value, t, p);
        ushort IConvertible.ToUInt16(IFormatProvider p) => Convert.ToUInt16(Value, p);
        uint IConvertible.ToUInt32(IFormatProvider p) => Convert.ToUInt32(Value, p);
        ulong IConvertible.ToUInt64(IFormatProvider p) => Convert.ToUInt64(Value, p);
    }

    public sealed class String : Object, ICharSequence
    {
        public String(string value) { Value = value ?? string.Empty; }
        public int Length() => ((string)Value).Length;
        public char CharAt(int index) => ((string)Value)[index];
    }

    public sealed class Class : Object
    {
        readonly Type type;
        public Class(Type type) { this.type = type; }
        public string Name => type.FullName;
        public string SimpleName => type.Name;
        public Java.Lang.Reflect.Field GetDeclaredField(string name) => throw new NoSuchFieldException(name);
    }

    public class Runnable : Object, IRunnable
    {
        readonly Action action;
        public Runnable(Action action) { this.action = action; }
        public virtual void Run() => action?.Invoke();
    }

    public class Throwable : System.Exception, IJavaObject
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception inner) : base(message, inner) { }
        public IntPtr Handle => IntPtr.Zero;
        public void PrintStackTrace() => Console.Error.WriteLine(this);
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class ReflectiveOperationException : Exception
    {
        public ReflectiveOperationException(string message) : base(message) { }
    }

    public class NoSuchFieldException : ReflectiveOperationException
    {
        public NoSuchFieldException(string message) : base(message) { }
    }
}

namespace Java.Interop
{
    /// <summary>Exposes a static method as a Java field (the Parcelable CREATOR); nothing reads it here.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportFieldAttribute : Attribute
    {
        public ExportFieldAttribute(string name) { Name = name; }
        public string Name { get; }
    }
}
