namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.Graphics;
    using Android.OS;
    using Android.Support.Design.Widget;
    using Android.Util;
    using Android.Views;
    using Android.Views.Animations;
    using Android.Widget;
    using Com.Tooltip;
    using global::TALRIVIA.BL;
    using global::TALRIVIA.Common;
    using global::TALRIVIA.Droid.TALRIVIA.AppCommonData;
    using global::TALRIVIA.Droid.TALRIVIA.Classes;
    using global::TALRIVIA.Droid.TALRIVIA.Interfaces;
    using global::TALRIVIA.Models;
    using global::TALRIVIA.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using static Android.Views.View;
    using static global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants;

    public class ProfileFragment : Android.App.Fragment, IYesAlertNoListener, IOnLongClickListener
    {
        AlphaAnimation outAnimation;
        AlphaAnimation inAnimation;
        private BottomNavigationView bottomNavigationView;
        private TextView tvCopyRight, tvVersionInfo, txtTitleToolbar, tvFirstName, tvLastName, tvEmail, username1;
        private ImageButton btnSaveProfile;
        private FrameLayout progressBarHolder;
        bool IsShowingDialog;
        EditText etLastname, etFirstname, etEmail;
        private string strFirstName = string.Empty, strLastName = string.Empty, strEmail = string.Empty;
        private ProfileManager profileManager;
        private EmployeeInfo objEmpInfo;

        #region //Method to create the fragment view
        /// <summary>
        /// SetHasOptionsMenu makes the framework call OnCreateOptionsMenu for this fragment.
        /// RetainInstance keeps this instance, and its fields, across configuration changes.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetHasOptionsMenu(true);
            RetainInstance = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The order below matters. InitView must bind every view before the label, version,
            // click and profile steps write to them.
            View view = inflater.Inflate(Resource.Layout.profile_info_fragment, container, false);
            InitView(view);
            SetDynamicLabels();
            GetVersionCode();
            ClickEvents();
            txtTitleToolbar.Text = AppConstants.MY_PROFILE;
            GetProfileDetails();
            return view;
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            // The menu is cleared first so items added by the previously shown fragment are not
            // doubled when menu_main is inflated again.
            menu.Clear();
            inflater.Inflate(Resource.Menu.menu_main, menu);

            base.OnCreateOptionsMenu(menu, inflater);
        }

        /// <summary>
        /// Returns true for the three handled items to mark the selection as consumed. Any other id
        /// returns false and is left to other handlers.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.menuSettings:
                    var addFragment = new SettingsFragment();
                    ((MainActivity)Activity).LoadFragmentManager(addFragment, false);
                    return true;

                case Resource.Id.sync:
                    ((MainActivity)Activity).HomeSync("Profile");
                    return true;

                case Resource.Id.logout:
                    ((MainActivity)Activity).LogoutUser();
                    return true;

                default:
                    return false;
            }
        }
        #endregion

        #region //Methods to handle OnResume, BtnSaveProfile_Click and GetVersionCode
        public override void OnResume()
        {
            base.OnResume();
            // The bottom navigation belongs to the activity layout, not this fragment's view, so
            // it is looked up on each resume and clicked programmatically.
            bottomNavigationView = Activity.FindViewById<BottomNavigationView>(Resource.Id.bottom_navigation);
            bottomNavigationView.PerformClick();
        }

        /// <summary>
        /// Trims the current text of all three fields before validating. Leading or trailing spaces
        /// never reach ProfileManager, and a field holding only spaces counts as empty.
        /// </summary>
        private void BtnSaveProfile_Click(object sender, EventArgs e)
        {
            strFirstName = etFirstname.Text.Trim();
            strLastName = etLastname.Text.Trim();
            strEmail = etEmail.Text.Trim();

            if (Validate())
            {
                profileManager = new ProfileManager();
                profileManager.SetProfileDetails(strFirstName, strLastName, strEmail);
                // The success alert follows SetProfileDetails directly, without checking any
                // result from it.
                ShowAlertMessage("Profile updated successfully.");
            }
        }

        private void GetVersionCode()
        {
            // Uses the application context, so this works even though the version fields belong to
            // the fragment's view.
            Context context = Android.App.Application.Context;

            var versionNumber = context.PackageManager.GetPackageInfo(context.PackageName, PackageInfoFlags.MetaData).VersionName;
            var versionCode = context.PackageManager.GetPackageInfo(context.PackageName, PackageInfoFlags.MetaData).VersionCode.ToString();
            tvVersionInfo.Text = "Version : " + versionNumber;
            tvCopyRight.Text = Constants.GetCopyrightText();
        }
        #endregion

        #region //Methods to handle ShowProgressBar, SetDynamicLabels, InsertDynamicLabel and GetProfileDetails
        /// <summary>
        /// Marshals onto the UI thread so it can be called from background work. Showing fades
        /// progressBarHolder in over 100 ms and sets NotTouchable on the activity window, which
        /// blocks all touches. Hiding fades it out and clears the flag. IsShowingDialog mirrors the
        /// current state.
        /// </summary>
        public void ShowProgressBar(bool show)
        {
            try
            {
                Activity.RunOnUiThread(() =>
                {
                    if (show == true)
                    {
                        IsShowingDialog = true;
                        inAnimation = new AlphaAnimation(0f, 1f);
                        inAnimation.Duration = 100;
                        progressBarHolder.Animation = inAnimation;
                        progressBarHolder.Visibility = Android.Views.ViewStates.Visible;
                        Activity.Window.SetFlags(WindowManagerFlags.NotTouchable, WindowManagerFlags.NotTouchable);
                    }
                    else
                    {
                        IsShowingDialog = false;
                        outAnimation = new AlphaAnimation(1f, 0f);
                        outAnimation.Duration = 100;
                        progressBarHolder.Animation = outAnimation;
                        progressBarHolder.Visibility = Android.Views.ViewStates.Gone;
                        Activity.Window.ClearFlags(WindowManagerFlags.NotTouchable);
                    }
                });
            }
#pragma warning disable RECS0022 // A catch clause that catches System.Exception and has an empty body
            catch (Exception)
#pragma warning restore RECS0022 // A catch clause that catches System.Exception and has an empty body
            {

            }
        }

        /// <summary>
        /// Applies server-defined captions to the three field labels. Keys are matched exactly
        /// against "First Name", "Last Name" and "Email", and any other key is skipped. A null or
        /// empty list leaves the layout's own captions unchanged.
        /// </summary>
        private void SetDynamicLabels()
        {
            var settingsManager = new SettingManager();
            List<DynamicLabelTordatix> items = settingsManager.GetDynamicLabels();

            if (items != null)
            {
                if (items.Count > 0)
                {
                    for (int i = 0; i < items.Count; i++)
                    {
                        DynamicLabelTordatix item = items[i];
                        switch (item.DynamicLabelKey)
                        {
                            case "First Name":
                                InsertDynamicLabel(item, tvFirstName, "First Name");
                                break;
                            case "Last Name":
                                InsertDynamicLabel(item, tvLastName, "Last Name");
                                break;
                            case "Email":
                                InsertDynamicLabel(item, tvEmail, "Email");
                                break;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// A label whose DynamicLabelValue is null falls back to defName. For example, an item with
        /// key "Email" and a null value sets tvEmail to "Email".
        /// </summary>
        private void InsertDynamicLabel(DynamicLabelTordatix item, TextView label, string defName)
        {
            if (item != null)
            {
                label.Text = item.DynamicLabelValue != null ? item.DynamicLabelValue : defName;
            }
        }

        /// <summary>
        /// AppConstants.GetProfileDetails supplies the stored employee record. When it returns null
        /// the fields keep whatever the layout gave them.
        /// </summary>
        private void GetProfileDetails()
        {
            objEmpInfo = AppConstants.GetProfileDetails();
            if (objEmpInfo != null)
            {
                etFirstname.Text = objEmpInfo.FirstName;
                etLastname.Text = objEmpInfo.LastName;
                etEmail.Text = objEmpInfo.Email;
            }
        }
        #endregion

        #region //Methods to handle ClickEvents, InitView, Validate and ShowAlertMessage
        private void ClickEvents()
        {
            btnSaveProfile.Click += BtnSaveProfile_Click;
        }

        /// <summary>
        /// The toolbar title and username1 come from the activity, because they live outside this
        /// fragment's layout. username1 is hidden while the profile is shown.
        /// </summary>
        private void InitView(View view)
        {
            txtTitleToolbar = Activity.FindViewById<TextView>(Resource.Id.toolbar_title);
            username1 = Activity.FindViewById<TextView>(Resource.Id.username1);
            username1.Visibility = ViewStates.Gone;
            etFirstname = view.FindViewById<EditText>(Resource.Id.etfirstname);
            etLastname = view.FindViewById<EditText>(Resource.Id.etlastname);
            progressBarHolder = view.FindViewById<FrameLayout>(Resource.Id.progressBarHolder);
            etEmail = view.FindViewById<EditText>(Resource.Id.et_email);
            btnSaveProfile = view.FindViewById<ImageButton>(Resource.Id.btn_Save_profile);
            tvCopyRight = view.FindViewById<TextView>(Resource.Id.tv_copyright);
            tvVersionInfo = view.FindViewById<TextView>(Resource.Id.tv_version_info);
            tvFirstName = view.FindViewById<TextView>(Resource.Id.tvFirstName);
            tvLastName = view.FindViewById<TextView>(Resource.Id.tvLastName);
            tvEmail = view.FindViewById<TextView>(Resource.Id.tvEmail);

            // The long-click listener is this fragment (see OnLongClick); the normal click is
            // wired separately in ClickEvents.
            btnSaveProfile.SetOnLongClickListener(this);

            // All three fields are disabled, so the save button submits the values loaded by
            // GetProfileDetails unless something else changes them.
            etFirstname.Enabled = false;
            etLastname.Enabled = false;
            etEmail.Enabled = false;
        }

        /// <summary>
        /// First name and email are mandatory; last name is not checked. With first name "Ann" and
        /// an empty email, the mandatory-fields alert appears and false is returned. With both
        /// filled, the email must match Android's Patterns.EmailAddress or FILL_VALID_EMAIL is
        /// shown.
        /// </summary>
        private bool Validate()
        {
            if (strFirstName != string.Empty && strEmail != string.Empty)
            {
                if (Patterns.EmailAddress.Matcher(strEmail).Matches() == false)
                {
                    ShowAlertMessage(FILL_VALID_EMAIL);
                    return false;
                }
                return true;
            }
            else
            {
                ShowAlertMessage("Please fill all the mandatory fields.");
                return false;
            }
        }

        /// <summary>
        /// Builds the alert arguments with only the OK button enabled. Cancelable is false, so the
        /// user must press OK to close it. SetTargetFragment with request code 1 makes the alert
        /// report back to this fragment's onYes and onNo.
        /// </summary>
        private void ShowAlertMessage(string msg)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(ALERT_TITLE, msg);
            bundle.PutString(ACTION, CHANGE_SA_ACTION);
            bundle.PutBoolean(IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(IS_CANCLE_BUTTON_SELECTED, false);
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            CustomAlertDialogFragment newFragment = new CustomAlertDialogFragment();
            newFragment.Arguments = bundle;
            newFragment.Cancelable = false;
            newFragment.SetTargetFragment(this, 1);
            
            newFragment.Show(ft, "custom_dilog_fragment");
        }

        #endregion

        #region //Methods to handle tooltip for the save profile button
        /// <summary>
        /// Returns true for every view so the long press is consumed and no normal click follows
        /// it. Only the save button shows a tooltip.
        /// </summary>
        public bool OnLongClick(View v)
        {
            switch (v.Id)
            {
                case Resource.Id.btn_Save_profile:
                    ShowToolTip(v, Android.Views.GravityFlags.Top, "Save");
                    break;
            }
            return true;
        }

        /// <summary>
        /// async void lets the tooltip stay up for 2000 ms without blocking the UI thread, after
        /// which it is dismissed. The caller does not wait for this, and a tap dismisses it sooner
        /// because SetDismissOnClick is true.
        /// </summary>
        private async void ShowToolTip(View v, GravityFlags top, string text)
        {
            ImageButton imgBtn = (ImageButton)v;
            Tooltip toolTip = new Tooltip.Builder(imgBtn)
                            .SetText(text)
                            .SetDismissOnClick(true)
                            .SetCornerRadius(8)
                            .SetGravity((int)top)
                            .SetCancelable(true).SetBackgroundColor(Color.ParseColor("#009D7F"))
                            .SetTextColor(Color.ParseColor("#FFFFFF"))
                            .Show();
            await Task.Delay(2000);
            toolTip.Dismiss();
        }
        #endregion

        #region //Methods to handle user selection from the alert dialog
        /// <summary>
        /// Neither alert callback takes any action, so closing an alert from this fragment leaves
        /// the screen as it was.
        /// </summary>
        public void onYes(string action, string subAction, int pos)
        {
        }

        public void onNo(string action, string subAction)
        {
        }
        #endregion
    }
}
