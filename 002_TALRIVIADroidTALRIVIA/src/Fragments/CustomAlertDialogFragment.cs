/*
 * Builds an alert dialog from its Arguments bundle and reports the pressed button to its target
 * fragment. GetIntentValue copies the bundle into static fields, and OnCreateDialog reads them to
 * set the title, message, optional password field and buttons. The button handlers cast
 * TargetFragment to IYesAlertNoListener, so the caller has to set a target fragment that
 * implements it. The sync-work-order question gets NO and YES labels, and those handlers also
 * reset the AssignempID preference to 0.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using System;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    public class CustomAlertDialogFragment : DialogFragment
    {
        /// <summary>
        /// Static, so every instance shares these values. Each OnCreateDialog overwrites them from
        /// its own bundle, and when there is no bundle the previous dialog's values stay.
        /// </summary>
        private static string Alerttitle = string.Empty;
        private static string Action = string.Empty;
        private static string Sub_Action = string.Empty;
        private static string SettingPassword = string.Empty;
        private static string title = string.Empty;
        private static bool IsEditTextUsed = false;
        private static bool IsOkButtonSelected = false;
        private static bool IsCancleButtonSelected = false;
        /// <summary>
        /// Position read from the Pos key and passed back unchanged in onYes.
        /// </summary>
        int pos;
        private EditText password;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override void OnAttach(Context context)
        {
            base.OnAttach(context);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            GetIntentValue();
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            AlertDialog alert = builder.Create();
            // An empty or null MAIN_TITLE falls back to the app title constant.
            if (title != string.Empty && title != null)
            {
                alert.SetTitle(title);
            }
            else
            {
                alert.SetTitle(AppCommonData.AppConstants.TALRIVIA);
            }
            alert.SetMessage(Alerttitle);
            // The password layout is inflated only when requested. Its field is read only when OK
            // or YES is pressed, so password stays null in every other case.
            if (IsEditTextUsed)
            {
                var view = LayoutInflater.From(Activity).Inflate(Resource.Layout.custom_alert_edittext, null);
                password = view.FindViewById<EditText>(Resource.Id.etPassword);
                alert.SetView(view);
            }
            if (IsCancleButtonSelected)
            {
                // The message is compared exactly; only this text gets the NO label and the
                // AssignempID reset on the cancel side.
                if (Alerttitle == "Do you want to sync work order")
                {
                    alert.SetButton("NO", (c, ev) =>
                    {
                        IYesAlertNoListener yesAlertNoListener = (IYesAlertNoListener)TargetFragment;
                        yesAlertNoListener.onNo(Action, Sub_Action);
                        AppPreferences.getInstance().putInt("AssignempID", 0);
                        alert.Dismiss();
                    });
                }
                else
                {
                    alert.SetButton("CANCEL", (c, ev) =>
                    {
                        IYesAlertNoListener yesAlertNoListener = (IYesAlertNoListener)TargetFragment;
                        yesAlertNoListener.onNo(Action, Sub_Action);
                        AppPreferences.getInstance().putInt("AssignempID", 0);
                        alert.Dismiss();
                    });
                }

            }
            if (IsOkButtonSelected)
            {
                if (Alerttitle == "Do you want to sync work order")
                {
                    alert.SetButton2("YES", (c, ev) =>
                    {
                        if (IsEditTextUsed)
                        {
                            // When the text field is shown, the typed text replaces Sub_Action and
                            // is passed to onYes; otherwise the SUB_ACTION from the bundle is
                            // passed.
                            SettingPassword = password.Text.ToString();
                            Sub_Action = SettingPassword;
                        }
                        IYesAlertNoListener yesAlertNoListener = (IYesAlertNoListener)TargetFragment;
                        yesAlertNoListener.onYes(Action, Sub_Action, pos);
                        AppPreferences.getInstance().putInt("AssignempID", 0);
                        alert.Dismiss();
                    });
                }
                else
                {
                    // Unlike YES, the OK button leaves the AssignempID preference unchanged.
                    alert.SetButton2("OK", (c, ev) =>
                    {
                        if (IsEditTextUsed)
                        {
                            SettingPassword = password.Text.ToString();
                            Sub_Action = SettingPassword;
                        }
                        IYesAlertNoListener yesAlertNoListener = (IYesAlertNoListener)TargetFragment;
                        yesAlertNoListener.onYes(Action, Sub_Action, pos);
                        alert.Dismiss();
                    });
                }
            }
            return alert;
        }


        /// <summary>
        /// Copies the bundle into the fields. Missing string keys read as null, booleans as false
        /// and Pos as 0, so a bundle without IS_OK_BUTTON_SELECTED shows no OK button.
        /// </summary>
        public void GetIntentValue()
        {
            var bundle = this.Arguments;
            if (bundle != null)
            {
                title = Arguments.GetString(AppCommonData.AppConstants.MAIN_TITLE);
                Alerttitle = Arguments.GetString(AppCommonData.AppConstants.ALERT_TITLE);
                Action = Arguments.GetString(AppCommonData.AppConstants.ACTION);
                Sub_Action = Arguments.GetString(AppCommonData.AppConstants.SUB_ACTION);
                IsEditTextUsed = Arguments.GetBoolean(AppCommonData.AppConstants.ISEDITTEXT_SELECTED);
                IsOkButtonSelected = Arguments.GetBoolean(AppCommonData.AppConstants.IS_OK_BUTTON_SELECTED);
                IsCancleButtonSelected = Arguments.GetBoolean(AppCommonData.AppConstants.IS_CANCLE_BUTTON_SELECTED);
                pos = Arguments.GetInt("Pos");
            }
        }
    }
}
