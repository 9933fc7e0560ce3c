// Stand-in for Mono.Android's Java.Lang types: plain .NET objects, no Java VM behind them.
using System;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public Object() { }
        /// <summary>
        /// Dispose does nothing here, since no Java object stands behind this one, while in Xamarin
        /// it releases the Java peer.
        /// </summary>
        public virtual void Dispose() { }

        // Xamarin wraps .NET values in Java objects; here the wrapper keeps the value
        public static Object FromValue(object value) => value as Object ?? (value == null ? null : new Boxed(value));
        public static implicit operator Object(int value) => new Boxed(value);
        public static implicit operator Object(long value) => new Boxed(value);
        public static implicit operator Object(double value) => new Boxed(value);
        public static implicit operator Object(float value) => new Boxed(value);
        public static implicit operator Object(bool value) => new Boxed(value);
        public static implicit operator Object(string value) => value == null ? null : new Boxed(value);
        public static explicit operator int(Object value) => Convert.ToInt32(((Boxed)value).Value);
        public static explicit operator long(Object value) => Convert.ToInt64(((Boxed)value).Value);
        public static explicit operator bool(Object value) => (bool)((Boxed)value).Value;
        public static explicit operator string(Object value) => value?.ToString();
    }

    internal sealed class Boxed : Object
    {
        public readonly object Value;
        public Boxed(object value) { Value = value; }
        public override string ToString() => Value?.ToString();
        public override bool Equals(object obj) => obj is Boxed b && Equals(Value, b.Value);
        public override int GetHashCode() => Value?.GetHashCode() ?? 0;
    }

    public class Exception : System.Exception
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class String : Object
    {
        readonly string value;
        public String(string value) { this.value = value; }
        public override string ToString() => value;
    }

    public class Integer : Object
    {
        readonly int value;
        public Integer(int value) { this.value = value; }
        public int IntValue() => value;
        public static Integer ValueOf(int i) => new Integer(i);
        public override string ToString() => value.ToString();
    }

    public class Boolean : Object
    {
        public static readonly Boolean True = new Boolean(true), False = new Boolean(false);
        readonly bool value;
        public Boolean(bool value) { this.value = value; }
    }

    public static class Math { public static float Abs(float a) => System.Math.Abs(a); }

    public static class Thread { public static void Sleep(long millis) => System.Threading.Thread.Sleep((int)millis); }

}
