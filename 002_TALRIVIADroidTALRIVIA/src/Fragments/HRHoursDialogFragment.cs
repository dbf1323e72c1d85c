/*
 * Shows a title-less dialog that lists hour configurations for one employee and one weekday. Both
 * keys are read from AppPreferences: the employee id and the stored "dayofweek" string. The list
 * comes from WorkOrderManager. OnCreateView inflates the layout, binds the views through InitView,
 * then fills the RecyclerView through ShowPopUp. The only control of its own is a cancel button
 * that dismisses the dialog. The adapter also receives this fragment, so rows can call back into
 * it.
 */
namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    using Android.App;
    using Android.Graphics;
    using Android.OS;
    using Android.Runtime;
    using Android.Support.V7.Widget;
    using Android.Views;
    using Android.Widget;
    using global::TALRIVIA.BL;
    using global::TALRIVIA.Droid.TALRIVIA.AppCommonData;
    using global::TALRIVIA.Droid.TALRIVIA.Classes;
    using global::TALRIVIA.Droid.TALRIVIA.Interfaces;
    using global::TALRIVIA.Models;
    using global::TALRIVIA.Droid.TALRIVIA.Adapters;
    using System.Collections.Generic;
    using global::TALRIVIA.ViewModel;
    using System;
    using static global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants;

    public class HRHoursDialogFragment : DialogFragment
    {
        public int EmpId { get; private set; }
        List<VMHoursConfiguration> HoursConfigurationsList;
        private RecyclerView recyclerViewHrHour;
        HRHourAdapter hRHourAdapter;
        string dayofweek;
        ImageButton btnCancle;
        Dialog dialog;

        /// <summary>
        /// The host activity is cast to MainActivity here, so this dialog can only be shown from
        /// that activity. The soft keyboard is hidden before the dialog appears.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ((MainActivity)Activity).HideSoftKeyboard();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_hr_hours_recyclerview, container, false);
            InitView(view);
            // This must follow InitView, because ShowPopUp uses recyclerViewHrHour and would find
            // it null otherwise.
            ShowPopUp();
            btnCancle.Click += BtnCancle_Click;
            return view;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Keeps the base dialog in a field and removes its title bar before any content is
            // set. RequestFeature has to be called before the window's content is added.
            dialog = base.OnCreateDialog(savedInstanceState);
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            return dialog;
        }

        /// <summary>
        /// Reads the employee id and weekday, loads the matching configurations, and attaches a
        /// vertical list with the default animator. A null or empty result leaves the RecyclerView
        /// without an adapter, so the dialog shows an empty list.
        /// </summary>
        private void ShowPopUp()
        {
            EmpId = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
            dayofweek = AppPreferences.getInstance().getString("dayofweek");
            HoursConfigurationsList = new WorkOrderManager().GetHoursConfigList(EmpId, dayofweek);
            if (HoursConfigurationsList != null && HoursConfigurationsList.Count != 0)
              {
                hRHourAdapter = new HRHourAdapter(HoursConfigurationsList, Activity, this);
                recyclerViewHrHour.SetLayoutManager(new LinearLayoutManager(recyclerViewHrHour.Context));
                recyclerViewHrHour.SetItemAnimator(new DefaultItemAnimator());
                recyclerViewHrHour.SetAdapter(hRHourAdapter);
            }
        }

        private void InitView(View view)
        {
            recyclerViewHrHour = view.FindViewById<RecyclerView>(Resource.Id.rvHrHoursRecyclerview);
            btnCancle = view.FindViewById<ImageButton>(Resource.Id.btncancel);
        }

        private void BtnCancle_Click(object sender, System.EventArgs e)
        {
            Dismiss();
        }
    }
}
