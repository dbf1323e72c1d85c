// Stands in for Mono.Android's Java.Lang and Java.Interop namespaces: the Java object base class
// that app types derive from, boxed values, strings, classes, exceptions and the [ExportField]
// attribute.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public interface ICharSequence : IJavaObject { }

    /// <summary>The base of every Java-side object; a value converted from .NET is kept in Value.</summary>
    public class Object : IJavaObject, IDisposable
    {
        internal object Value;
        public Object() { }
        internal static Object Box(object value) => value == null ? null : value as Object ?? (value is string s ? new String(s) : new Number { Value = value });
        public Class Class => new Class(GetType());
        public void Dispose() { Dispose(true); }
        /// <summary>
        /// Dispose releases nothing here, unlike Mono.Android, where it frees the object's Java
        /// peer.
        /// </summary>
        protected virtual void Dispose(bool disposing) { }
        /// <summary>
        /// Without a Value this gives only the .NET type name, whereas Java's toString appends "@"
        /// and the hash code in hex.
        /// </summary>
        public override string ToString() => Value != null ? Value.ToString() : GetType().FullName;
        public override bool Equals(object obj) => Value != null ? obj is Object o && Equals(Value, o.Value) : ReferenceEquals(this, obj);
        public override int GetHashCode() => Value != null ? Value.GetHashCode() : base.GetHashCode();
        public static implicit operator Object(string value) => Box(value);
        public static implicit operator Object(int value) => Box(value);
        public static implicit operator Object(long value) => Box(value);
        public static explicit operator int(Object value) => Convert.ToInt32(value?.Value);
    }

    /// <summary>A boxed int, long, double or bool; like Mono.Android's Integer, Long, Double and Boolean,
    /// it converts through IConvertible (Convert.ToInt32(view.Tag)).</summary>
    public sealed class Number : Object, IConvertible
    {
        IConvertible V => (IConvertible)Value;
        public TypeCode GetTypeCode() => V.GetTypeCode();
        public bool ToBoolean(IFormatProvider provider) => V.ToBoolean(provider);
        public byte ToByte(IFormatProvider provider) => V.ToByte(provider);
        public char ToChar(IFormatProvider provider) => V.ToChar(provider);
        public DateTime ToDateTime(IFormatProvider provider) => V.ToDateTime(provider);
        public decimal ToDecimal(IFormatProvider provider) => V.ToDecimal(provider);
        public double ToDouble(IFormatProvider provider) => V.ToDouble(provider);
        public short ToInt16(IFormatProvider provider) => V.ToInt16(provider);
        public int ToInt32(IFormatProvider provider) => V.ToInt32(provider);
        public long ToInt64(IFormatProvider provider) => V.ToInt64(provider);
        public sbyte ToSByte(IFormatProvider provider) => V.ToSByte(provider);
        public float ToSingle(IFormatProvider provider) => V.ToSingle(provider);
        public string ToString(IFormatProvider provider) => V.ToString(provider);
        public object ToType(Type conversionType, IFormatProvider provider) => V.ToType(conversionType, provider);
        public ushort ToUInt16(IFormatProvider provider) => V.ToUInt16(provider);
        public uint ToUInt32(IFormatProvider provider) => V.ToUInt32(provider);
        public ulong ToUInt64(IFormatProvider provider) => V.ToUInt64(provider);
    }

    public sealed class String : Object, ICharSequence
    {
        public String(string value) { Value = value ?? string.Empty; }
    }

    public sealed class Class : Object
    {
        readonly Type type;
        public Class(Type type) { this.type = type; }
        public string Name => type.FullName;
        public string SimpleName => type.Name;
        /// <summary>
        /// This always throws here, even for a declared field, whereas Java returns the Field.
        /// </summary>
        public Java.Lang.Reflect.Field GetDeclaredField(string name) => throw new NoSuchFieldException(name);
    }

    public class Throwable : System.Exception, IJavaObject
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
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
