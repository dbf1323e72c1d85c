/*
 * Builds an alert dialog from its fragment arguments, showing a message, an optional password
 * field and Cancel and/or OK buttons, and reports the choice to the target fragment through
 * IYesAlertNoListenerAccept. OnCreateDialog first copies the arguments into fields through
 * GetIntentValue, then wires button handlers that read those fields when pressed. The text, action
 * and flag fields are static, so every instance shares the values last read by any instance, while
 * the ids and EOC belong to each instance.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Runtime;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using DialogFragment = Android.App.DialogFragment;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders
{
    class CustomAlertAcceptDialogFragment : DialogFragment
    {
        /// <summary>
        /// Static: overwritten each time any instance reads its arguments, so it always holds the
        /// most recent dialog's value.
        /// </summary>
        static string Alerttitle = string.Empty;

        static string Action = string.Empty;

        static string Sub_Action = string.Empty;

        static string SettingPassword = string.Empty;

        static bool IsEditTextUsed = false;

        static bool IsOkButtonSelected = false;

        static bool IsCancleButtonSelected = false;

        /// <summary>
        /// Passed unchanged to onYes together with groupId and EOC; they stay 0 and false when the
        /// arguments lack them.
        /// </summary>
        int empId;

        int groupId;

        Boolean EOC;

        /// <summary>
        /// Stays null unless IsEditTextUsed inflates the password layout.
        /// </summary>
        EditText password = null;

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
            // Must run before the dialog is built so the message, flags and buttons come from this
            // dialog's arguments; with null Arguments the static fields keep the previous dialog's
            // values.
            GetIntentValue();

            var builder = new AlertDialog.Builder(Activity);

            AlertDialog alert = builder.Create();
            alert.SetTitle(AppConstants.TALRIVIA);

            alert.SetMessage(Alerttitle);

            if (IsEditTextUsed)
            {
                View dialogView = LayoutInflater.From(Activity).Inflate(Resource.Layout.testPopUp, null);
                password = (EditText)dialogView.FindViewById(Resource.Id.et_password);

                alert.SetView(dialogView);
            }

            if (IsCancleButtonSelected)
            {
                // The cast needs a target fragment that implements IYesAlertNoListenerAccept, so
                // callers must call SetTargetFragment before showing this dialog.
                alert.SetButton("CANCEL", (c, ev) =>
                {
                    IYesAlertNoListenerAccept customListener = (IYesAlertNoListenerAccept)TargetFragment;
                    customListener.onNo(Action, Sub_Action);

                    alert.Dismiss();
                });
            }

            if (IsOkButtonSelected)
            {
                // SetButton2 fills a separate button slot, so OK and Cancel can both appear
                // without one replacing the other.
                alert.SetButton2("OK", (c, ev) =>
                {
                    // With the password field shown, the typed text replaces Sub_Action, so onYes
                    // gets the entered text instead of the SUB_ACTION argument.
                    if (IsEditTextUsed)
                    {
                        SettingPassword = password.Text.ToString();
                        Sub_Action = SettingPassword;
                    }

                    IYesAlertNoListenerAccept customListener = (IYesAlertNoListenerAccept)TargetFragment;
                    customListener.onYes(Action, Sub_Action,empId,groupId,EOC);
                    alert.Dismiss();
                });
            }

            return alert;
        }

        /// <summary>
        /// Missing keys give null strings, 0 for the ints and false for the flags, so a flag absent
        /// from the bundle hides its button.
        /// </summary>
        public void GetIntentValue()
        {
            Bundle arguments = Arguments;
            if (arguments != null)
            {
                Alerttitle = Arguments.GetString(AppConstants.ALERT_TITLE);
                Action = Arguments.GetString(AppConstants.ACTION);
                Sub_Action = Arguments.GetString(AppConstants.SUB_ACTION);

                IsEditTextUsed = Arguments.GetBoolean(AppConstants.ISEDITTEXT_SELECTED);
                IsOkButtonSelected = Arguments.GetBoolean(AppConstants.IS_OK_BUTTON_SELECTED);
                IsCancleButtonSelected = Arguments.GetBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED);
                empId = Arguments.GetInt(AppConstants.EMPLOYEE_ID);
                groupId = Arguments.GetInt(AppConstants.Group_ID);
                EOC = Arguments.GetBoolean(AppConstants.EOC);
            }
        }
    }
}
