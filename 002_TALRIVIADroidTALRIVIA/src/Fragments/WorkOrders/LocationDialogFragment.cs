/*
 * Lets the user narrow a location by campus, building, floor and room, then hands the location id,
 * its description and the room note to the fragment that opened it. The constructor fixes the corp
 * id, the starting location id and the room note. SetValues fills each level from the stored
 * details, or with NONE and zero ids. Each level field opens a single-selection dropdown that
 * carries the current ids. Its choice returns through updateResult, which resets the lower levels,
 * asks SettingManager.GetLocations for a match and takes the first result.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using Java.Lang;
using Object = Java.Lang.Object;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders
{
    public class LocationDialogFragment : DialogFragment, SendDataFromDialogListener, IYesAlertNoListener
    {
        private ImageView btncancel;
        private ImageView btnSaveLocation;
        private ImageView btnRoom;
        private TextView editRoomlbl;
        private EditText campustext, txtbuilding, txtfloor, txtroom, txtlocation, editRoom;
        private VMCreateWorkOrderDetails vmCreateWO;
        private Spinner location, building, room, floor, campus;
        private ArrayAdapter array_location;
        /// <summary>
        /// strDropDownField holds the level name that was tapped; updateResult gets the same name
        /// back as strField.
        /// </summary>
        private string strDropDownField = string.Empty;
        private string location_name, RoomDetail;

        private string strSelection = string.Empty;
        /// <summary>
        /// Corp_id is fixed by the constructor and sent with every GetLocations call and every
        /// dropdown request.
        /// </summary>
        int Corp_id, Corp_ids, LocationId;
        string dayofweek_init = "Monday";
        /// <summary>
        /// Ids of the picked levels: 0 means none is picked, and SendMessage sets RoomID to -1.
        /// </summary>
        int CampusID, BuildingID, FloorID, RoomID;

        /// <summary>
        /// A non-empty roomdetail makes the free-text room box visible and filled once InitView
        /// runs.
        /// </summary>
        public LocationDialogFragment(int id, int locationId,string roomdetail)
        {
            this.Corp_id = id;
            this.LocationId = locationId;
            this.RoomDetail = roomdetail;
          
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ((MainActivity)this.Activity).HideSoftKeyboard();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            
            View view = inflater.Inflate(Resource.Layout.Location_DialogFragment, container, false);
            InitView(view);
            // SetValues needs the views found by InitView, and both run before Clickevnts wires
            // the level fields.
            SetValues();
            Clickevnts();
            return view;
        }
        /// <summary>
        /// All four fields ask for single selection and differ only in the level name they send.
        /// </summary>
        private void Clickevnts()
        {
            campustext.Click += (a, c) =>
            {
                strDropDownField = "Campus";
                strSelection = AppConstants.SINGLE;
                CallFragmentForSingleSelection();
            };
            txtbuilding.Click += (a, c) =>
            {
                strDropDownField = "Building";
                strSelection = AppConstants.SINGLE;
                CallFragmentForSingleSelection();
            };
            txtfloor.Click += (a, c) =>
            {
                strDropDownField = "Floor";
                strSelection = AppConstants.SINGLE;
                CallFragmentForSingleSelection();
            };
            txtroom.Click += (a, c) =>
            {
                strDropDownField = "Room";
                strSelection = AppConstants.SINGLE;
                CallFragmentForSingleSelection();
            };
        }
        private void SetValues()
        {
            SettingManager SettingMgrObj = new SettingManager();
            // Only the first row is used. An empty list sets every level to NONE and every id to
            // 0, LocationId included.
            List<LocationDetails> LocDetailsResult = SettingMgrObj.GetLocationDetail(this.LocationId);
            if(LocDetailsResult.Count!=0)
            {
                txtlocation.Text = LocDetailsResult[0].LocationDescription;
                campustext.Text = LocDetailsResult[0].campus_descr;
                this.CampusID = LocDetailsResult[0].CampusId;
                txtbuilding.Text = LocDetailsResult[0].building_descr;
                this.BuildingID = LocDetailsResult[0].BuildingId;
                txtfloor.Text = LocDetailsResult[0].floor_descr;
                this.FloorID = LocDetailsResult[0].FloorId;
                txtroom.Text = LocDetailsResult[0].room_descr;
                this.RoomID = LocDetailsResult[0].RoomId;
            }
            else
            {
                txtlocation.Text = "NONE";
                LocationId = 0;
                campustext.Text = "NONE";
                this.CampusID = 0;
                txtbuilding.Text = "NONE";
                this.BuildingID = 0;
                txtfloor.Text = "NONE";
                this.FloorID = 0;
                txtroom.Text = "NONE";
                this.RoomID = 0;
            }

        }
        private void InitView(View view)
        {

            campustext = view.FindViewById<EditText>(Resource.Id.campustext);

            txtbuilding = view.FindViewById<EditText>(Resource.Id.txtbuilding);

            txtfloor = view.FindViewById<EditText>(Resource.Id.txtfloor);

            txtroom = view.FindViewById<EditText>(Resource.Id.txtroom);

            txtlocation = view.FindViewById<EditText>(Resource.Id.txtlocation);
          
            editRoom = view.FindViewById<EditText>(Resource.Id.editRoom);
            // Done on the keyboard runs the lookup for a typed room, marks the action handled so
            // the default Done handling is skipped, and hides the keyboard.
            editRoom.EditorAction += delegate (object sender, TextView.EditorActionEventArgs args) {
                if (args.ActionId == Android.Views.InputMethods.ImeAction.Done)
                {
                    SendMessage();
                    args.Handled = true;
                    MainActivity.HideKeyboard(view);
                }
            };

            btncancel = view.FindViewById<ImageView>(Resource.Id.btncancel);

            btnSaveLocation = view.FindViewById<ImageView>(Resource.Id.btnSaveLocation);
            btnRoom = view.FindViewById<ImageView>(Resource.Id.btnRoom);
            editRoomlbl = view.FindViewById<TextView>(Resource.Id.editRoomlbl);
            btncancel.Click += BtnCancel_Click;
            btnSaveLocation.Click += BtnSaveLocation_Click;
            btnRoom.Click += BtnRoom_Click;
            // The location field only shows lookup results and cannot be typed into.
            txtlocation.Enabled = false;
            // The room box starts visible only when the caller passed room text.
            if (string.IsNullOrEmpty(RoomDetail))
            {
                editRoom.Visibility = ViewStates.Gone;
                editRoomlbl.Visibility = ViewStates.Gone;
            }
            else
            {
                editRoom.Visibility = ViewStates.Visible;
                editRoomlbl.Visibility = ViewStates.Visible;
                editRoom.Enabled = true;
                editRoom.Text = RoomDetail;
            }


        }

        private void SendMessage()
        {
            // The picked room is dropped and RoomID becomes -1, so the lookup runs with the corp,
            // campus, building and floor plus -1. The typed room text is not passed to
            // GetLocations.
            txtroom.Text = string.Empty;
            RoomID = -1;
            SettingManager settingMgrObj = new SettingManager();
            try
            {
           List<Location> LocationIDResult= settingMgrObj.GetLocations(this.Corp_id, this.CampusID, this.BuildingID, this.FloorID, this.RoomID);
            // Only the first result is used; an empty result shows a popup.
            txtlocation.Text = LocationIDResult[0].LocationDescription;
            this.LocationId = LocationIDResult[0].LocationId;
            }
            catch (System.Exception)
            {
                // Any exception, including an empty result failing on [0], shows the alert. The
                // previous location text and id stay, while the room field and RoomID keep the
                // values set above.
                ShowPopUP("Unable to find location", AppConstants.NONE_ACTION);
            }
        }

        private void BtnRoom_Click(object sender, EventArgs e)
        {
            // The button toggles the room box. Hiding it clears the typed room and repeats the
            // lookup at floor level with room 0, but RoomID itself is not changed.
            if (editRoom.Visibility == ViewStates.Gone)
            {
                editRoom.Visibility = ViewStates.Visible;
                editRoomlbl.Visibility = ViewStates.Visible;
                editRoom.Enabled = true;
            }
            else
            {
                editRoom.Visibility = ViewStates.Gone;
                editRoomlbl.Visibility = ViewStates.Gone;
                editRoom.Text = string.Empty;
                try
                {
                    SettingManager settingMgrObj = new SettingManager();
                    List<Location> LocationIDResult = settingMgrObj.GetLocations(this.Corp_id, this.CampusID, this.BuildingID,this.FloorID,0);
                    txtlocation.Text = LocationIDResult[0].LocationDescription;
                    this.LocationId = LocationIDResult[0].LocationId;
                }
                catch (System.Exception)
                {
                    ShowPopUP("Unable to find location", AppConstants.NONE_ACTION);

                }
          
            }
        }
        private void BtnSaveLocation_Click(object sender, EventArgs e)
        {
            // Hiding the box through BtnRoom_Click has already emptied this text.
            string strEditRoomValue = editRoom.Text;
            // The opener must set itself as the target fragment and implement
            // SendDataFromDialogLocation, or this line or the call fails.
            SendDataFromDialogLocation dialogListener = (SendDataFromDialogLocation)this.TargetFragment;
            // LocationId and the description come from the latest successful lookup or from
            // SetValues.
            dialogListener.UpdateLocation(LocationId, txtlocation.Text, strEditRoomValue);
            this.Dismiss();
        }
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.Dismiss();
        }

        /// <summary>
        /// Calls fragment for single selection.
        /// </summary>
        private void CallFragmentForSingleSelection()
        {
            Bundle bundle = new Bundle();
            bundle.PutString(AppConstants.FIELD, strDropDownField);
            bundle.PutString(AppConstants.FRAGMENT, AppConstants.LOCATION_DROPDOWN);
            bundle.PutString(AppConstants.KEY_SELECTION, strSelection);
            // The current corp and level ids travel with every request, whichever level was
            // tapped.
            bundle.PutInt("Corp_id", this.Corp_id);
            bundle.PutInt("CampusID", this.CampusID);
            bundle.PutInt("BuildingID", this.BuildingID);
            bundle.PutInt("RoomID", this.RoomID);
            bundle.PutInt("FloorID", this.FloorID);
            FragmentTransaction transaction = FragmentManager.BeginTransaction();
            DropdownSelectionDialogFragment prevDialogFragment = new DropdownSelectionDialogFragment
            {
                Arguments = bundle,

            };
            // Its choice is expected back at updateResult below.
            prevDialogFragment.SetTargetFragment(this, 1);
            prevDialogFragment.Show(transaction, "dialog_fragment");

        }

        /// <summary>
        /// Each branch sets its level, resets the levels below and looks up the location for the
        /// ids so far. For example, picking floor 7 with campus 2 and building 5 calls
        /// GetLocations(Corp_id, 2, 5, 7, 0). The floor branch clears the room text but leaves
        /// RoomID as it is.
        /// </summary>
        public void updateResult(string data, int id, string strField)
        {
            try
            {
                SettingManager settingMgrObj = new SettingManager();
                if (strField == "Campus")
                {
                    // The text and ids of the lower levels are cleared, so later dropdown
                    // requests fit the new campus.
                    campustext.Text = data;
                    this.CampusID = id;
                    this.BuildingID = 0;
                    this.FloorID = 0;
                    this.RoomID = 0;
                    txtbuilding.Text = string.Empty;
                    txtfloor.Text = string.Empty;
                    txtroom.Text = string.Empty;
                    txtlocation.Text = string.Empty;
                    List<Location> LocationIDResult = settingMgrObj.GetLocations(this.Corp_id, this.CampusID, 0, 0, 0);
                    txtlocation.Text = LocationIDResult[0].LocationDescription;
                    this.LocationId = LocationIDResult[0].LocationId;
                }
                // The branches are not linked by else, but strField holds a single name, so at
                // most one of them matches.
                if (strField == "Building")
                {
                    txtbuilding.Text = data;
                    // Floor and room reset to 0 so the lookup below works at building level.
                    this.BuildingID = id;
                    this.FloorID = 0;
                    this.RoomID = 0;
                    txtfloor.Text = string.Empty;
                    txtroom.Text = string.Empty;
                    List<Location> LocationIDResult = settingMgrObj.GetLocations(this.Corp_id, this.CampusID, this.BuildingID, 0, 0);
                    txtlocation.Text = LocationIDResult[0].LocationDescription;
                    this.LocationId = LocationIDResult[0].LocationId;

                }
                if (strField == "Floor")
                {
                    txtfloor.Text = data;
                    this.FloorID = id;
                    txtroom.Text = string.Empty;
                    List<Location> LocationIDResult = settingMgrObj.GetLocations(this.Corp_id, this.CampusID, this.BuildingID, this.FloorID, 0);
                    txtlocation.Text = LocationIDResult[0].LocationDescription;
                    this.LocationId = LocationIDResult[0].LocationId;

                }
                if (strField == "Room")
                {
                    txtroom.Text = data;
                    // Only this branch passes a nonzero room to GetLocations.
                    this.RoomID = id;
                    List<Location> LocationIDResult = settingMgrObj.GetLocations(this.Corp_id, this.CampusID, this.BuildingID, this.FloorID, this.RoomID);
                    txtlocation.Text = LocationIDResult[0].LocationDescription;
                    this.LocationId = LocationIDResult[0].LocationId;
                }
            }
            catch (System.Exception)
            {
                // Fields and ids set before a failed lookup keep their new values, while
                // LocationId keeps its old one.
                ShowPopUP("Unable to find location", AppConstants.NONE_ACTION);
            }
        }

        private void ShowPopUP(string name, string action)
        {
            // RunOnUiThread runs the dialog work on the UI thread, whichever thread ShowPopUP is
            // called from.
            this.Activity.RunOnUiThread(() => 
            {
                Bundle bundle = new Bundle();
                bundle.PutString(AppConstants.ALERT_TITLE, name);
                bundle.PutString(AppConstants.ACTION, action);
                bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
                bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, false);

                FragmentTransaction transaction = FragmentManager.BeginTransaction();
                CustomAlertDialogFragment prevDialogFragment = new CustomAlertDialogFragment
                {
                    Arguments = bundle,

                };
                // This fragment is the alert's target; its onYes and onNo below reset the location
                // or close this dialog.
                prevDialogFragment.SetTargetFragment(this, 1);
                prevDialogFragment.Cancelable = false;
                prevDialogFragment.Show(transaction, "custom_dilog_fragment");
            });
        }

        public void onYes(string action, string subAction, int pos)
        {
            // Resets only the location text and id; the level fields and their ids stay as they
            // are.
            txtlocation.Text = "NONE";
            LocationId = 0;
        }

        public void onNo(string action, string subAction)
        {
            // Closes this dialog without calling UpdateLocation on the target.
            this.Dismiss();
        }
    }
}
