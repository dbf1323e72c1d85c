namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    using Android.App;
    using Android.OS;
    using Android.Widget;
    using System;
    using System.Globalization;
    using global::TALRIVIA.Droid.TALRIVIA.AppCommonData;
    using static Android.App.DatePickerDialog;

    /// <summary>
    /// Date picker dialog. Arguments are optional: IS_MINVALUE_SELECTED with DATE (in
    /// Constants.DATE_FORMAT) makes that date the earliest one that can be picked, as for the end
    /// of a search range; "isStartDate" forbids dates after today.
    /// </summary>
    public class DatePickerFragment : DialogFragment, IOnDateSetListener
    {
        private System.Action<DateTime> _dateSelectedHandler = delegate { };

        public static DatePickerFragment NewInstance(System.Action<DateTime> onDateSelected)
        {
            var frag = new DatePickerFragment();
            frag._dateSelectedHandler = onDateSelected;
            return frag;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            DateTime currently = DateTime.Now;
            // The month index of the picker starts at 0.
            var dialog = new DatePickerDialog(Activity, this, currently.Year, currently.Month - 1, currently.Day);
            if (Arguments != null)
            {
                string minDate = Arguments.GetString(AppConstants.DATE);
                if (Arguments.GetBoolean(AppConstants.IS_MINVALUE_SELECTED) && !string.IsNullOrEmpty(minDate))
                {
                    dialog.DatePicker.MinDate = ToMilliseconds(minDate.GetOnlyDateFromString());
                }
                if (Arguments.GetBoolean("isStartDate"))
                {
                    dialog.DatePicker.MaxDate = ToMilliseconds(currently);
                }
            }
            return dialog;
        }

        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            _dateSelectedHandler(new DateTime(year, monthOfYear + 1, dayOfMonth));
        }

        static long ToMilliseconds(DateTime date)
        {
            return (long)(date.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }

        public static readonly string TAG = "X:" + typeof(DatePickerFragment).Name.ToUpper();
    }
}
