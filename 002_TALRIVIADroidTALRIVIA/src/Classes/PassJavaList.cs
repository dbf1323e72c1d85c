/*
 * Carries a JavaList of KeyValData items in a single property.
 */
using Android.Runtime;

namespace TALRIVIA.Droid.TALRIVIA.Classes

{
    public class PassJavaList
    {

        public JavaList<AppCommonData.KeyValData> javalist { get; set; }

    }
}
