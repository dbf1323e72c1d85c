/*
 * Builds an alert dialog from its Arguments bundle and reports OK or CANCEL to the hosting
 * activity through IYesAlertNoListenerForActivity. OnAttach casts the context to that interface,
 * and the button handlers cast Activity again before calling back. GetIntentValue fills static
 * fields from the bundle, and OnCreateDialog reads them to set the title, message and buttons. The
 * action, barcode and barcode tag go back to the activity unchanged.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using System;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    public class CustomAlertDialogFragmentForActivity : DialogFragment
    {
        /// <summary>
        /// Static, so all instances share them. Each OnCreateDialog overwrites them from its own
        /// bundle, and a dialog without a bundle reuses the last dialog's values.
        /// </summary>
        private static string Alerttitle = string.Empty;
        private static string strAction = string.Empty;
        private static string Barcode = string.Empty;
        private static string MainTitle = string.Empty;
        private static bool IsEditTextUsed = false;
        private static bool IsOkButtonSelected = false;
        private static bool IsCancleButtonSelected = false;
        private static int Barcode_Tag = 0;

        IYesAlertNoListenerForActivity yesAlertNoListener;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
            // The cast throws if the host activity does not implement the interface, so only
            // implementing activities can show this dialog.
            yesAlertNoListener = (IYesAlertNoListenerForActivity)context;
        }



        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            GetIntentValue();
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            AlertDialog alert = builder.Create();
            // Only the exact trimmed text "TALRIVIA Synchronize Call" is shown as the title; any
            // other value, or null, shows the app name.
            if (MainTitle != null)
            {
                if (MainTitle.Trim().Equals("TALRIVIA Synchronize Call"))
                    alert.SetTitle("TALRIVIA Synchronize Call");
                else
                    alert.SetTitle(AppCommonData.AppConstants.TALRIVIA);
            }
            else
            {
                alert.SetTitle(AppCommonData.AppConstants.TALRIVIA);
            }
            
            alert.SetMessage(Alerttitle);
            if (IsEditTextUsed)
            {
                var view = LayoutInflater.From(Activity).Inflate(Resource.Layout.custom_alert_edittext, null);
                TextView lablePassword = view.FindViewById<TextView>(Resource.Id.lblPassword);
                EditText password = view.FindViewById<EditText>(Resource.Id.etPassword);
            }
            // Each button is added only when its flag is true, so a bundle with both flags false
            // yields a dialog with no buttons.
            if (IsCancleButtonSelected)
            {
                alert.SetButton("CANCEL", (c, ev) =>
                {
                    yesAlertNoListener = (IYesAlertNoListenerForActivity)Activity;
                    yesAlertNoListener.onNo(strAction, Barcode, Barcode_Tag);
                    alert.Dismiss();
                });
            }
            if (IsOkButtonSelected)
            {
                alert.SetButton2("OK", (c, ev) =>
                {
                    yesAlertNoListener = (IYesAlertNoListenerForActivity)Activity;
                    // Passes back the values read from this dialog's bundle, or null and 0 for
                    // keys the bundle lacked.
                    yesAlertNoListener.onYes(strAction,Barcode,Barcode_Tag);
                    alert.Dismiss();
                });
            }
            return alert;
        }


        /// <summary>
        /// Missing string keys read as null, booleans as false and BARCODE_TAG as 0.
        /// </summary>
        void GetIntentValue()
        {
            var bundle = this.Arguments;
            if (bundle != null)
            {
                MainTitle = Arguments.GetString(AppCommonData.AppConstants.MAIN_TITLE);
                Alerttitle = Arguments.GetString(AppCommonData.AppConstants.ALERT_TITLE);
                strAction = Arguments.GetString(AppCommonData.AppConstants.ACTION);
                Barcode = Arguments.GetString(AppCommonData.AppConstants.BARCODE_ACTION);
                IsEditTextUsed = Arguments.GetBoolean(AppCommonData.AppConstants.ISEDITTEXT_SELECTED);
                Barcode_Tag = Arguments.GetInt(AppCommonData.AppConstants.BARCODE_TAG);
                IsOkButtonSelected = Arguments.GetBoolean(AppCommonData.AppConstants.IS_OK_BUTTON_SELECTED);
                IsCancleButtonSelected = Arguments.GetBoolean(AppCommonData.AppConstants.IS_CANCLE_BUTTON_SELECTED);
            }
        }
    }
}
