// Stand-in for Java.Lang.Reflect (Mono.Android): a Field that sets a field of a stand-in object
// through .NET reflection.
using System.Reflection;

namespace Java.Lang.Reflect
{
    public class AccessibleObject : Java.Lang.Object
    {
        public bool Accessible { get; set; }
    }

    public sealed class Field : AccessibleObject
    {
        readonly FieldInfo field;

        internal Field(FieldInfo field)
        {
            this.field = field;
        }

        public void SetBoolean(Java.Lang.Object obj, bool z)
        {
            if (!Accessible && !field.IsPublic)
            {
                throw new System.FieldAccessException(field.Name);
            }
            field.SetValue(obj, z);
        }
    }

    public class InvocationTargetException : Java.Lang.Exception
    {
    }
}
