/*
 * Shows a dialog with a title and up to four tappable options, then reports the tapped option to a
 * listener. OnCreateDialog first calls GetIntentValue, which copies the fragment arguments into
 * static fields. It then builds an AlertDialog around an inflated layout, applies the texts and
 * visibilities, and attaches one click handler per option. Each handler sends Action and
 * Current_Position to either the host Activity or the TargetFragment, then dismisses the dialog.
 * Because the configuration is static, it is shared by every instance, and the most recent
 * GetIntentValue call decides what any instance shows and reports.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using System;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    public class CustomAlertDialogFragmentForMultiSelect : DialogFragment
    {
        Android.App.AlertDialog alert;
        /// <summary>
        /// These static values outlive the fragment instance, so if Arguments is null, the values
        /// from an earlier dialog are reused.
        /// </summary>
        private static string Alerttitle = string.Empty;
        private static string Action = string.Empty;
        private static bool IsEditTextUsed = false;
        private static bool IsOptionThreeUsed = false;
        private static bool IsOptionFourUsed = false;
        private static bool isFromActivity = false;
        private static int Current_Position;
        private static string tvOptOne = string.Empty;
        private static string tvOptTwo = string.Empty;
        private static string tvOptThree = string.Empty;
        private static string tvOptFour = string.Empty;
        TextView opt_one;
        TextView opt_two;
        TextView opt_three;
        TextView title;
        TextView opt_four;
        private static string SettingPassword = string.Empty;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            GetIntentValue();
            Android.App.AlertDialog.Builder builder = new Android.App.AlertDialog.Builder(this.Activity);

            alert = builder.Create();
            // When IsEditTextUsed is false, the dialog's own title bar shows the text. When it is
            // true, the in-layout title view shows it instead.
            if (!IsEditTextUsed)
            { alert.SetTitle(Alerttitle); }

            View view = LayoutInflater.From(this.Activity).Inflate(Resource.Layout.alert_dialog_layout, null);

            title = view.FindViewById<TextView>(Resource.Id.alert_title);
            title.Text = Alerttitle;

            opt_one = view.FindViewById<TextView>(Resource.Id.opt_one);
            opt_two = view.FindViewById<TextView>(Resource.Id.opt_two);
            opt_three = view.FindViewById<TextView>(Resource.Id.opt_three);
            opt_four = view.FindViewById<TextView>(Resource.Id.opt_four);
            alert.SetView(view);

            // Only the layout title and the third and fourth options can be hidden; options one
            // and two stay visible.
            title.Visibility = IsEditTextUsed ? ViewStates.Visible : ViewStates.Gone;
            opt_three.Visibility = IsEditTextUsed ? ViewStates.Visible : ViewStates.Gone;
            opt_four.Visibility = (IsOptionFourUsed ? ViewStates.Visible : ViewStates.Gone);
            // This assignment replaces the one two lines above, so opt_three's final visibility
            // depends only on IsOptionThreeUsed.
            opt_three.Visibility = (IsOptionThreeUsed ? ViewStates.Visible : ViewStates.Gone);
            opt_one.Text = tvOptOne;
            opt_two.Text = tvOptTwo;
            opt_three.Text = tvOptThree;
            opt_four.Text = tvOptFour;
            // The views are freshly inflated on each OnCreateDialog call, so each view gets
            // exactly one handler per dialog.
            opt_one.Click += Opt_one_Click;
            opt_two.Click += Opt_two_Click;
            opt_three.Click += Opt_three_Click;
            opt_four.Click += Opt_four_Click;


            return alert;

        }

        /// <summary>
        /// Returns the base result, so the visible content comes entirely from the dialog built in
        /// OnCreateDialog.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        private void Opt_four_Click(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if the chosen host does not implement
            // IMultiSelectAlertListner. If TargetFragment is null, the call that follows throws
            // instead.
            if (isFromActivity)
            {
                var activity = (IMultiSelectAlertListner)(Activity);
                activity.onEdtSelectFour(Action, Current_Position);
            }
            else
            {
                var activity = (IMultiSelectAlertListner)(TargetFragment);
                activity.onEdtSelectFour(Action, Current_Position);
            }
            // The dialog closes only after the listener call returns. If that call throws, the
            // dialog stays open.
            alert.Dismiss();
        }

        /// <summary>
        /// Same pattern as the fourth option, but it reports through onEdtSelectThird.
        /// </summary>
        private void Opt_three_Click(object sender, EventArgs e)
        {
            if (isFromActivity)
            {
                var activity = (IMultiSelectAlertListner)(Activity);
                activity.onEdtSelectThird(Action, Current_Position);
            }
            else
            {
                var activity = (IMultiSelectAlertListner)(TargetFragment);
                activity.onEdtSelectThird(Action, Current_Position);
            }
            alert.Dismiss();
        }

        /// <summary>
        /// Same pattern, but it reports through onEdtSelectSecond.
        /// </summary>
        private void Opt_two_Click(object sender, EventArgs e)
        {
            if (isFromActivity)
            {
                var activity = (IMultiSelectAlertListner)(Activity);
                activity.onEdtSelectSecond(Action, Current_Position);
            }
            else
            {
                var activity = (IMultiSelectAlertListner)(TargetFragment);
                activity.onEdtSelectSecond(Action, Current_Position);
            }
            alert.Dismiss();
        }

        /// <summary>
        /// Same pattern, but it reports through onEdtSelectFirst.
        /// </summary>
        private void Opt_one_Click(object sender, EventArgs e)
        {
            if (isFromActivity)
            {
                var activity = (IMultiSelectAlertListner)(Activity);
                activity.onEdtSelectFirst(Action, Current_Position);
            }
            else
            {
                var activity = (IMultiSelectAlertListner)(TargetFragment);
                activity.onEdtSelectFirst(Action, Current_Position);
            }
            alert.Dismiss();
        }

        /// <summary>
        /// Must run before any view is configured, because OnCreateDialog reads the static fields
        /// straight after this call. Missing keys fall back to the Bundle defaults: null for
        /// strings, false for booleans and 0 for the position. For example, a bundle without
        /// ISFROMACTIVITY routes clicks to the TargetFragment.
        /// </summary>
        private void GetIntentValue()
        {
            var bundle = this.Arguments;
            if (bundle != null)
            {
                Alerttitle = Arguments.GetString(AppConstants.ALERT_TITLE);
                Action = Arguments.GetString(AppConstants.ACTION);
                IsEditTextUsed = Arguments.GetBoolean(AppConstants.ISEDITTEXT_SELECTED);
                IsOptionThreeUsed = Arguments.GetBoolean(AppConstants.OPTION_THREE_SELECTED);
                IsOptionFourUsed = Arguments.GetBoolean(AppConstants.OPTION_FOUR_SELECTED);
                Current_Position = Arguments.GetInt(AppConstants.CURRENT_POSITION);
                tvOptOne = Arguments.GetString(AppConstants.OPTION_ONE);
                tvOptTwo = Arguments.GetString(AppConstants.OPTION_TWO);
                tvOptThree = Arguments.GetString(AppConstants.OPTION_THREE);
                tvOptFour = Arguments.GetString(AppConstants.OPTION_FOUR);
                isFromActivity = Arguments.GetBoolean(AppConstants.ISFROMACTIVITY);
            }
        }
    }
}
