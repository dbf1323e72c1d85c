/*
 * Pairs an EditText with its caption and a required-entry flag.
 */
using Android.Widget;

namespace TALRIVIA.Droid.TALRIVIA.Classes
{
    public class VMMandatoryFields
    {
        public bool IsMandatory { get; set; }
        public string Caption { get; set; }
        public EditText TextField { get; set; }
    }
}
