/*
 * Lets the user refine an equipment list by service area, search text, control-or-serial pattern,
 * manufacturer and equipment type in a dialog without a title bar. OnCreateView finds the views,
 * fills them from the arguments, builds the service-area spinner and wires the buttons, in that
 * order because each step uses what the one before it set. Searching packs the current values into
 * a Bundle for a new EquipmentsListFragment, loads it and closes the dialog; cancelling just
 * closes it.
 */
using Android.App;
using Android.OS;
using Android.Views;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using TALRIVIA.Models;

using System;
using System.Collections.Generic;
using System.Linq;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.BL;


namespace TALRIVIA.Droid.TALRIVIA.Fragments.Equipment
{
    class EquipmentListSearchControlsDialogFragment : DialogFragment
    {
        List<Areas> lstAreas;
        Android.Widget.EditText txtSearch;
        Android.Widget.EditText manufacturer;
        Android.Widget.EditText eqType;
        /// <summary>
        /// Id of the chosen service area, 0 for the ALL entry; the spinner handler keeps it
        /// current.
        /// </summary>
        public int serviceAreaId;
        public int radioSelection;
        /// <summary>
        /// Pattern codes are 1 for control and 2 for serial; radioSelection is what the search
        /// sends, and currentPatternSelection is what arrived in the arguments.
        /// </summary>
        public int currentPatternSelection;
        string searchKey = string.Empty;
        string currentRadioSelection = string.Empty;
        string manufacturerKey = string.Empty;
        string eqTypeKey = string.Empty;
        Android.Widget.RadioButton control;
        Android.Widget.RadioButton serial;
        Android.Widget.ImageButton btnSearch;
        Android.Widget.ImageButton btnSearchCancel;
        Android.Widget.Spinner spinnerServiceAreas;
        bool isSelectedDefault;
        SettingManager settingsManager;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_controls_filter, container, false);
            InitView(view);
            GetIntentValue();
            GetServiceArea();
            FnClickEvents();
            return view;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            Dialog dialog = base.OnCreateDialog(savedInstanceState);
            // Drops the dialog title bar so only the inflated layout shows.
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            return dialog;
        }

        /// <summary>
        /// Builds the spinner list with an ALL entry of Id 0 ahead of the areas from
        /// SettingManager, flags the entry whose Id matches serviceAreaId and selects it. For
        /// example, serviceAreaId 5 with areas of Ids 3 and 5 gives [ALL, 3, 5], so index 2 is
        /// selected; an Id matching no area leaves nothing flagged and makes no SetSelection call.
        /// </summary>
        private void GetServiceArea()
        {
            lstAreas = new List<Areas>();
            settingsManager = new SettingManager();
            Areas areaTemp = new Areas();

            areaTemp.AreaName = "ALL";
            areaTemp.Id = 0;
            areaTemp.DefaultServiceArea = 0;
            if (serviceAreaId == 0)
            {
                areaTemp.IsSelected = isSelectedDefault == false ? true : false;
            }

            List<Areas> listOfAreas = settingsManager.GetAreas();
            lstAreas.Add(areaTemp);
            if (listOfAreas != null)
            {
                lstAreas.AddRange(listOfAreas);
            }

            foreach (Areas areaModel in lstAreas)
            {
                if (areaModel.IsSelected == true)
                {
                    areaModel.IsSelected = false;
                }
                if (areaModel.Id == serviceAreaId)
                {
                    areaModel.IsSelected = true;
                }
            }
            ServiceAreaListAdapter listAdapter = new ServiceAreaListAdapter(Activity, Resource.Layout.spinner_digital_service_area_item, lstAreas);
            spinnerServiceAreas.Adapter = listAdapter;
            spinnerServiceAreas.ItemSelected += SpinnerServiceAreas_ItemSelected;
            // If several entries are flagged, the last one wins, since SetSelection is called for
            // each of them.
            for (int i = 0; i < lstAreas.Count; i++)
            {
                if (lstAreas[i].IsSelected)
                {
                    spinnerServiceAreas.SetSelection(i);
                }
            }
        }

        /// <summary>
        /// Moves the flag to the picked position and stores its Id in serviceAreaId, which the
        /// search sends on.
        /// </summary>
        private void SpinnerServiceAreas_ItemSelected(object sender, Android.Widget.AdapterView.ItemSelectedEventArgs e)
        {
            foreach (Areas areaModel in lstAreas)
            {
                if (areaModel.IsSelected == true)
                {
                    areaModel.IsSelected = false;
                }
                if (areaModel.Id == serviceAreaId)
                {
                    areaModel.IsSelected = true;
                }
            }
            lstAreas[e.Position].IsSelected = true;
            serviceAreaId = lstAreas.ElementAt(e.Position).Id;
        }

        /// <summary>
        /// Restores the previous filter into the views. Pattern 1 checks the control radio, 2
        /// checks the serial radio, and other values leave the radios as the layout sets them;
        /// serviceAreaId defaults to 0, the ALL entry.
        /// </summary>
        private void GetIntentValue()
        {
            var bundle = Arguments;
            if (bundle != null)
            {
                serviceAreaId = bundle.GetInt(AppConstants.SERVICE_AREA_KEY, 0);
                searchKey = bundle.GetString(AppConstants.SEARCH_KEY);
                currentPatternSelection = Arguments.GetInt(AppConstants.PATTERN_SELECTION);
                manufacturerKey = Arguments.GetString(AppConstants.MANUFACTURER_SELECTION);
                eqTypeKey = Arguments.GetString(AppConstants.EQTYPE_SELECTION);
                txtSearch.Text = searchKey;
                manufacturer.Text = manufacturerKey;
                eqType.Text = eqTypeKey;
                if (currentPatternSelection == 1)
                {
                    control.Checked = true;
                }
                else if (currentPatternSelection == 2)
                {
                    serial.Checked = true;
                }
            }
        }

        private void InitView(View view)
        {
            spinnerServiceAreas = view.FindViewById<Android.Widget.Spinner>(Resource.Id.spinnerServiceArea);
            txtSearch = view.FindViewById<Android.Widget.EditText>(Resource.Id.etSearch);
            btnSearch = view.FindViewById<Android.Widget.ImageButton>(Resource.Id.btnSearch);
            btnSearchCancel = view.FindViewById<Android.Widget.ImageButton>(Resource.Id.btnSearchCancel);
            control = view.FindViewById<Android.Widget.RadioButton>(Resource.Id.radioControl);
            serial = view.FindViewById<Android.Widget.RadioButton>(Resource.Id.radioSerial);
            manufacturer = view.FindViewById<Android.Widget.EditText>(Resource.Id.etManufacturer);
            eqType = view.FindViewById<Android.Widget.EditText>(Resource.Id.etEquipType);
        }

        private void FnClickEvents()
        {
            btnSearch.Click += BtnSearch_Click;
            btnSearchCancel.Click += BtnSearchCancel_Click;
        }

        private void BtnSearchCancel_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        /// <summary>
        /// If neither radio is checked, radioSelection keeps its earlier value, 0 unless a previous
        /// search set it. Manufacturer and type text are trimmed, but the search text is sent as
        /// typed.
        /// </summary>
        private void BtnSearch_Click(object sender, EventArgs e)
        {
            if (control.Checked)
            {
                radioSelection = 1;
            }
            else if (serial.Checked)
            {
                radioSelection = 2;
            }
            searchKey = txtSearch.Text.ToString();
            manufacturerKey = manufacturer.Text.ToString().Trim();
            eqTypeKey = eqType.Text.ToString().Trim();

            Fragment EquipmentsListFragment = new EquipmentsListFragment();
            Bundle b = new Bundle();
            // Uses the same keys that GetIntentValue reads, so passing these values back to this
            // dialog restores the same filter.
            b.PutString("fragment", AppConstants.SEARCH_WORK_ORDER_EQUIPMENT);
            b.PutString(AppConstants.SEARCH_KEY, searchKey);
            b.PutInt(AppConstants.SERVICE_AREA_KEY, serviceAreaId);
            b.PutInt(AppConstants.PATTERN_SELECTION, radioSelection);
            b.PutString(AppConstants.MANUFACTURER_SELECTION, manufacturerKey);
            b.PutString(AppConstants.EQTYPE_SELECTION, eqTypeKey);
            EquipmentsListFragment.Arguments = b;

            ((MainActivity)Activity).LoadFragmentManager(EquipmentsListFragment, true);
            Dismiss();
        }
    }
}
