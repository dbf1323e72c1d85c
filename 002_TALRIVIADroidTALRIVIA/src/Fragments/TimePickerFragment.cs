namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    using Android.App;
    using Android.OS;
    using Android.Widget;
    using System;
    using static Android.App.TimePickerDialog;

    /// <summary>
    /// Time picker dialog used by the equipment screens; the picked time comes back on the date
    /// of DateTime.MinValue.
    /// </summary>
    public class TimePickerFragment : DialogFragment, IOnTimeSetListener
    {
        private System.Action<DateTime> _timeSelectedHandler = delegate { };

        public static TimePickerFragment NewInstance(System.Action<DateTime> onTimeSelected)
        {
            var frag = new TimePickerFragment();
            frag._timeSelectedHandler = onTimeSelected;
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedState)
        {
            DateTime currentTime = DateTime.Now;
            return new TimePickerDialog(Activity, this, currentTime.Hour, currentTime.Minute, false);
        }

        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {
            _timeSelectedHandler(DateTime.MinValue.Date + new TimeSpan(hourOfDay, minute, 0));
        }
    }
}
