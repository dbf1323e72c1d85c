/*
 * Wraps a TimePickerDialog in a DialogFragment and hands the chosen time to a callback. The
 * callback is passed to NewInstance. The picker opens at the current hour and minute in 12-hour
 * mode. OnTimeSet turns the pick into a DateTime that carries only the time of day.
 */
namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using System;
    using static Android.App.TimePickerDialog;

    public class TimePickerDialogFragment : DialogFragment, IOnTimeSetListener
    {
        /// <summary>
        /// Starts as an empty delegate, so a fragment created without NewInstance does nothing when
        /// a time is set.
        /// </summary>
        private System.Action<DateTime> _timeSelectedHandler = delegate { };

        public static TimePickerDialogFragment NewInstance(System.Action<DateTime> onTimeSelected)
        {
            var frag = new TimePickerDialogFragment();
            frag._timeSelectedHandler = onTimeSelected;
            return frag;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override Dialog OnCreateDialog(Bundle savedState)
        {
            DateTime currentTime = DateTime.Now;
            bool is24HourFormat = false;
            IOnTimeSetListener listener = this;
            TimePickerDialog dialog = new TimePickerDialog(Activity, listener, currentTime.Hour, currentTime.Minute, is24HourFormat);
            return dialog;
        }

        /// <summary>
        /// The time is added to the date of DateTime.MinValue, so only the hour and minute matter.
        /// Picking 14:30 gives 01/01/0001 14:30:00.
        /// </summary>
        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {
            DateTime hour = DateTime.MinValue;
            TimeSpan tsSelectedTime = new TimeSpan(hourOfDay, minute, 0);
            hour = hour.Date + tsSelectedTime;
            _timeSelectedHandler(hour);
        }
        /// <summary>
        /// Evaluates to "X:TIMEPICKERDIALOGFRAGMENT".
        /// </summary>
        public static readonly string TAG = "X:" + typeof(TimePickerDialogFragment).Name.ToUpper();
    }
}
