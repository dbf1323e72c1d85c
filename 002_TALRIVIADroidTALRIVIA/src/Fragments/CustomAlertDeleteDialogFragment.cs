/*
 * Builds a confirmation alert from its arguments and reports the choice to the target fragment
 * through IYesAlertNoListenerDelete. OK passes the action, sub-action, position and EQID; CANCEL
 * passes only the action and sub-action. GetIntentValue runs first in OnCreateDialog because the
 * fields it fills decide the message and which buttons exist.
 */
using Android.App;
using Android.OS;
using TALRIVIA.Droid.TALRIVIA.Interfaces;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    /// <summary>
    /// Confirmation dialog that answers through IYesAlertNoListenerDelete on TargetFragment,
    /// handing back the "Pos" and EQID arguments with the action, so the caller knows which
    /// row or record the answer is for.
    /// </summary>
    public class CustomAlertDeleteDialogFragment : DialogFragment
    {
        private string alertTitle = string.Empty;
        private string action = string.Empty;
        private string subAction = string.Empty;
        private bool isOkButtonSelected;
        private bool isCancleButtonSelected;
        private int pos;
        private int id;

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            GetIntentValue();
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            AlertDialog alert = builder.Create();
            alert.SetTitle(AppCommonData.AppConstants.TALRIVIA);
            alert.SetMessage(alertTitle);
            // Each button is added only when its flag is set. With neither set, the alert has no
            // buttons, and closing it reports nothing to the target.
            if (isCancleButtonSelected)
            {
                // SetButton with text alone fills the positive slot and SetButton2 the negative
                // one, so CANCEL sits in the positive slot and OK in the negative.
                alert.SetButton("CANCEL", (c, ev) =>
                {
                    // The target fragment must be set and must implement IYesAlertNoListenerDelete
                    // before a button is tapped, because it is looked up at click time.
                    IYesAlertNoListenerDelete listener = (IYesAlertNoListenerDelete)TargetFragment;
                    listener.onNo(action, subAction);
                    alert.Dismiss();
                });
            }
            if (isOkButtonSelected)
            {
                alert.SetButton2("OK", (c, ev) =>
                {
                    IYesAlertNoListenerDelete listener = (IYesAlertNoListenerDelete)TargetFragment;
                    listener.onYes(action, subAction, pos, id);
                    alert.Dismiss();
                });
            }
            return alert;
        }

        void GetIntentValue()
        {
            // Without arguments the fields keep their defaults: empty texts, no buttons, and pos
            // and id of 0.
            if (Arguments != null)
            {
                // A missing key gives null for the texts here, not the empty defaults, and 0 or
                // false for the numbers and flags.
                alertTitle = Arguments.GetString(AppCommonData.AppConstants.ALERT_TITLE);
                action = Arguments.GetString(AppCommonData.AppConstants.ACTION);
                subAction = Arguments.GetString(AppCommonData.AppConstants.SUB_ACTION);
                isOkButtonSelected = Arguments.GetBoolean(AppCommonData.AppConstants.IS_OK_BUTTON_SELECTED);
                isCancleButtonSelected = Arguments.GetBoolean(AppCommonData.AppConstants.IS_CANCLE_BUTTON_SELECTED);
                pos = Arguments.GetInt("Pos");
                id = Arguments.GetInt(AppCommonData.AppConstants.EQID);
            }
        }
    }
}
