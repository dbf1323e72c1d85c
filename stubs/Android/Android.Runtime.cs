// Stands in for Mono.Android's Android.Runtime namespace: binding attributes, the resource id
// updater, Java list wrappers and JavaCast.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime
{
    public interface IJavaObject { }

    public enum JniHandleOwnership { }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute { }

    /// <summary>Library resource ids are merged into the app's Resource class at build time here, so there is nothing to update.</summary>
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }

    public static class Extensions
    {
        /// <summary>
        /// A plain managed cast that throws InvalidCastException when the object's own type lacks
        /// T. Xamarin's JavaCast checks the Java type and may return a new wrapper.
        /// </summary>
        public static T JavaCast<T>(this IJavaObject instance) where T : class, IJavaObject => (T)instance;
    }

    public class JavaList : Java.Lang.Object, IList
    {
        protected readonly List<object> items = new List<object>();
        public int Count => items.Count;
        public int Size() => items.Count;
        public void Clear() => items.Clear();
        public void Remove(object item) => items.Remove(item);
        public void RemoveAt(int index) => items.RemoveAt(index);
        public bool Contains(object item) => items.Contains(item);
        public int IndexOf(object item) => items.IndexOf(item);
        int IList.Add(object value) { items.Add(value); return items.Count - 1; }
        void IList.Insert(int index, object value) => items.Insert(index, value);
        object IList.this[int index] { get => items[index]; set => items[index] = value; }
        bool IList.IsReadOnly => false;
        bool IList.IsFixedSize => false;
        void ICollection.CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);
        object ICollection.SyncRoot => items;
        bool ICollection.IsSynchronized => false;
        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }

    public class JavaList<T> : JavaList, IList<T>
    {
        public T this[int index] { get => (T)items[index]; set => items[index] = value; }
        public void Add(T item) => items.Add(item);
        public void Insert(int index, T item) => items.Insert(index, item);
        public bool Contains(T item) => items.Contains(item);
        public int IndexOf(T item) => items.IndexOf(item);
        public bool Remove(T item) => items.Remove(item);
        public void CopyTo(T[] array, int index) { foreach (var i in items) array[index++] = (T)i; }
        bool ICollection<T>.IsReadOnly => false;
        public IEnumerator<T> GetEnumerator() { foreach (var i in items) yield return (T)i; }
    }
}
