/*
 * Shows a full-screen, searchable pick list for one form field and hands the chosen row or rows
 * back to the target fragment. OnCreateView reads the field, host screen and selection mode from
 * Arguments and starts GetDropDownData on a background thread. That method sets one Is*Selected
 * flag, fetches a first page into a temp list and maps it into lstkeyValPair. GetDropdownCallback
 * then binds that list to a single- or multi-selection adapter and a scroll listener whose
 * load-more event starts a paging thread. Search text restarts paging, and the retained instance
 * keeps all of this state across rotation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.Text;
using AppConstants = TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants;
using WorkOrderManager = TALRIVIA.BL.WorkOrderManager;
using EquipmentManager = TALRIVIA.BL.EquipmentManager;
using PartRequestManager = TALRIVIA.BL.PartRequestManager;
using SettingManager = TALRIVIA.BL.SettingManager;
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using AlertDialog = Android.App.AlertDialog;
using SearchView = Android.Widget.SearchView;
using Android.Views.Animations;
using Android.Runtime;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Models;
using Newtonsoft.Json;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    /// <summary>
    /// Callers pass everything through Arguments: the field, the host screen, the selection mode,
    /// preselected ids and location ids. They must also set a target fragment, because both result
    /// paths cast TargetFragment to a listener interface before calling it.
    /// </summary>
    [Obsolete]
    public class DropdownSelectionDialogFragment : DialogFragment
    {
        /// <summary>
        /// strField names the dropdown field, strFragment the host screen and strSelection the
        /// mode. GetDropDownData matches the first two against AppConstants to decide what to load,
        /// and strSelection picks between the single and multi adapters. All three are read again
        /// from Arguments every time a view is created.
        /// </summary>
        private string strField = string.Empty, strFragment = string.Empty, strSelection = string.Empty;
        /// <summary>
        /// Page number for the paging fetches. Each Get*Data loader increments it before fetching,
        /// so the first load-more asks for page 2. Every search text change sets it back to 1.
        /// </summary>
        private int currentIndex = 1;
        /// <summary>
        /// Each field has a temp list that holds every entity fetched so far: the first page, then
        /// each loaded page in order. CloseRecyclerItemLoaderCallback indexes into these lists
        /// starting at startCount, so their positions must line up with the rows already shown. A
        /// search clears the matching list before refetching, so indexes start again at 0.
        /// </summary>
        List<Parts> tempPartList = new List<Parts>();
        List<EquipmentInventory> tempControlNo = new List<EquipmentInventory> ();
        List<EquipmentInventory> tempAssetNo = new List<EquipmentInventory>();
        List<WOType> tempWOType = new List<WOType>();
        List<Procedure> tempProcedure = new List<Procedure>();
        List<Employee> tempRequester = new List<Employee>();
        List<Category> tempCategory = new List<Category>();
        List<Specific> tempSpecific = new List<Specific>();
        List<PartRequestType> tempPartRequesterType = new List<PartRequestType>();
        List<Department> tempDepartment = new List<Department>();
        List<Location> tempLocation = new List<Location>();
        List<WOPriority> tempPriorities = new List<WOPriority>();
        List<Employee> tempAssigEng = new List<Employee>();
        List<OwnerShip> tempOnwerShip = new List<OwnerShip>();
        List<MTSpecial> tempSpecialities = new List<MTSpecial>();
        List<Subcodes> tempFailureOrSubCodes = new List<Subcodes>();
        List<WOStatus> tempStatus = new List<WOStatus>();
        List<Component> tempComponent = new List<Component>();
        List<PO> tempPO = new List<PO>();
        List<WOCodes> tempWOCode = new List<WOCodes>();
        List<BillingCodes> tempBillingCode = new List<BillingCodes>();
        List<Location> tempStorageLocation = new List<Location>();
        List<EquipmentModel> tempEQModel = new List<EquipmentModel>();
        List<EquipmentType> tempEQType = new List<EquipmentType>();
        List<Vendors> tempManufacturer = new List<Vendors>();
        List<EqDeviceInclusion> tempDeviceInclusion = new List<EqDeviceInclusion>();
        List<FdaDPC> tempDPC = new List<FdaDPC>();
        List<DownWO> tempDownTime = new List<DownWO>();
        List<EquipmentInventory> tempTesterControl = new List<EquipmentInventory>();
        /// <summary>
        /// These fields split the multi-select rows. lstPreList collects rows whose id is in
        /// intArraySelected, and lstPostList holds the rest. GetTesterControlInitial assigns new
        /// lists to these fields. GetDPCInitial and the later helper builders declare locals with
        /// the same names instead.
        /// </summary>
        List<KeyValData> lstPreList = new List<KeyValData>();
        List<KeyValData> lstPostList = new List<KeyValData>();

        /// <summary>
        /// Location hierarchy lists for the LOCATION_DROPDOWN screen. Each level's builder adds to
        /// its list and then rebuilds lstkeyValPair from the whole list. GetDropDownData clears the
        /// list just before calling the builder.
        /// </summary>
        private List<Campus> campuses = new List<Campus>();
        private List<Building> ListBuilding = new List<Building>();
        private List<Floor> ListFloor = new List<Floor>();
        private List<Room> ListRoom = new List<Room>();
        private List<Location> ListLocation = new List<Location>();
        /// <summary>
        /// Rows already chosen in multi mode, shown in the upper multiSelectRecyclerview through
        /// MultiSelectionDisplay. It starts empty. The builders may replace it with the preselected
        /// list from Arguments or with copies of rows matched against intArraySelected. BtnOk_Click
        /// appends its rows to the result.
        /// </summary>
        JavaList<KeyValData> SelectedlstkeyValPair = new JavaList<KeyValData>();
        /// <summary>
        /// Index, in the field's temp list, of the last row appended to the displayed list. It
        /// starts at 99, which fits a first page of 100 rows at indexes 0 to 99. The single-mode
        /// load-more handler asks for a page only when lstkeyValPair already holds offset + 1 rows.
        /// The next page then starts at offset + 1.
        /// </summary>
        int offset = 99;
        /// <summary>
        /// Amount added to startCount to get endCount. If a loaded page leaves the temp list
        /// shorter than endCount, that page came back short. Example: startCount 100 gives endCount
        /// 200, and a temp list of 180 rows after the fetch sets lazyloading.
        /// </summary>
        private int maxDisplayCount = 100;
        /// <summary>
        /// Filter text sent with every fetch. It takes the search box text only once the text has
        /// at least (int)eSearchByChar.ThreeChars characters. Shorter text resets it to empty, so
        /// the unfiltered list is fetched again.
        /// </summary>
        string searchKey = string.Empty;
        SingleSelectionAdapter recyclerAdapter;
        /// <summary>
        /// Category id from Arguments. Only the Specific fetches pass it, so the Specific rows,
        /// first page and later pages alike, are narrowed to that category.
        /// </summary>
        int category_id;
        /// <summary>
        /// Ids the caller already selected. The tester-control, DPC and downtime builders set
        /// isSelect = 1 on rows whose Id appears here and keep those rows apart from the unselected
        /// ones. When the caller sends no array this is null, the loops are skipped and no row is
        /// marked.
        /// </summary>
        private int[] intArraySelected;
        /// <summary>
        /// Tells GetDropdownCallback to build the upper list of chosen rows. The tester and DPC
        /// builders set it when SelectedlstkeyValPair is non-null, and the tester and DPC paging
        /// loaders set it before each fetch.
        /// </summary>
        public bool IsSelectedMultiItem;
        /// <summary>
        /// GetDropDownData sets the flag that matches the chosen field. The search handler, the
        /// load-more handler and CloseRecyclerItemLoaderCallback all test these flags in if/else
        /// chains. The first flag found set in each chain decides which temp list is cleared,
        /// refetched or paged.
        /// </summary>
        private bool IspartSearchSelected, IsControlNoSelected, IsAssetNoSelected, IsWOTypeSelected, 
            IsProcedureSelected,IsRequesterSelected,IsCategotySelected,IsSpecificSelected,IsPartRequestTypeSelected,IsDepartmentSelected,IsLocationSelected,
            IsPrioritiesSelected, IsAssigEngSelected, IsOwnerShipSelected, IsSpecialitiesSelected,IsFailureOrSubCodesSelected, IsStatusSelected,
            IsComponentSelected, IsPOSelected,IsWOCodeSelected, IsBillingCodeSelected, IsStorageLocationSelected, IsEQModelSelected, IsEQTypeSelected,
            IsManufacturerSelected, IsDeviceInclusionSelected,IsDPCSelected,IsDownTimeSelected, IsTesterControlSelected,IsCampus;
        /// <summary>
        /// Adapter for the main list in multi mode. GetDropdownCallback builds it over
        /// lstkeyValPair, and the multi builders and the multi merge callback push refreshed rows
        /// into it through AddToList.
        /// </summary>
        private MultiSelectionAdapter recyclerAdapterMultiSelect;
        /// <summary>
        /// Adapter for the upper list of chosen rows. It is created only when GetDropdownCallback
        /// runs with IsSelectedMultiItem set, which is why the multi merge callback checks it for
        /// null before use.
        /// </summary>
        private MultiSelectionDisplay MultiSelectionDisplay;
        string strVal;        
        /// <summary>
        /// id and strVal hold the last single-mode pick before it is sent to the target. The other
        /// ids come from Arguments and narrow the location hierarchy fetches. Each level down adds
        /// one more of these ids to its SettingManager call.
        /// </summary>
        int id, corp_id, campus_id, building_id, room_id, floor_id;
        /// <summary>
        /// IsNotifyDataSetChange switches the Initial builders from only filling lstkeyValPair, for
        /// a later bind, to also pushing it into the live adapter. It becomes true once the search
        /// text length reaches (int)eRecordStatus.Actived, and nothing in this class sets it back
        /// to false. IsSearchSelected records whether a filter key is active.
        /// </summary>
        public bool IsSearchSelected, IsNotifyDataSetChange;
        /// <summary>
        /// Preselected rows that arrive as JSON in Arguments. PreTesterControl is for tester
        /// controls, PreDCP for DPC codes and PreDownTime for downtime. PostDpc is read from
        /// ListUnSelectedDCP, and only when the view is recreated from saved state.
        /// </summary>
        JavaList<KeyValData> PreDCP, PreTesterControl, PreDownTime, PostDpc;
        /// <summary>
        /// The rows bound to the main list. Builders fill it, adapters are created over it, the
        /// search handler clears it in place and the loaders append to it. Some builders assign a
        /// new list instead, and after a search those rows reach the live adapter only through
        /// AddToList.
        /// </summary>
        JavaList<KeyValData> lstkeyValPair;
        /// <summary>
        /// Result list built by BtnOk_Click. It is the same object as lstkeyValPair, not a copy, so
        /// the flags it sets and the rows it appends also change the displayed list.
        /// </summary>
        JavaList<KeyValData> lstUpdated;
        JavaList<KeyValData> lstLstValue;
        EquipmentManager equipmentManager;
        /// <summary>
        /// Rows whose selection state comes in through ShowColorList. BtnOk_Click copies isSelect =
        /// 1 from these rows onto main-list rows with the same Id. GetDropdownCallback also hands
        /// this list to the multi adapter when it creates it.
        /// </summary>
        JavaList<KeyValData> tempSelected;
        RecyclerView recyclerView;
        RecyclerView multiSelectRecyclerview;
        LinearLayout llDropdown;
        /// <summary>
        /// isShowingDialog mirrors whether the progress overlay is visible. OnSaveInstanceState
        /// stores it, and OnCreateView shows the overlay again after recreation. This class's own
        /// lazyloading is set by the merge callbacks when a page comes back short. It is separate
        /// from the static flag on SingleSelectionAdapter.
        /// </summary>
        bool isShowingDialog, lazyloading;
        /// <summary>
        /// startCount is the first temp-list index the next page should add, always offset + 1.
        /// endCount is startCount + maxDisplayCount. The load-more handler sets both on the UI
        /// thread before starting the loader, and the merge callback reads them afterwards.
        /// </summary>
        int startCount, endCount;
        /// <summary>
        /// Both fields hold the hosting Activity captured in OnCreateView. The background loaders
        /// use activity to post their merge step back to the UI thread.
        /// </summary>
        Android.Content.Context mContext;
        Activity activity;

        /// <summary>
        /// Overlay shown while data loads. ShowProgressBar fades it in and out with the two alpha
        /// animations.
        /// </summary>
        private FrameLayout progressBarHolder;
        private AlphaAnimation inAnimation, outAnimation;
        LinearLayoutManager layoutManager;
        /// <summary>
        /// Recreated with each view, over that view's layoutManager. GetDropdownCallback subscribes
        /// the load-more handler to it and attaches it to recyclerView.
        /// </summary>
        private RecyclerViewOnScrollListener onScrollListener;
        /// <summary>
        /// True when the view was rebuilt from saved state. It is passed to MultiSelectionAdapter
        /// when that adapter is created, and BtnOk_Click clears it.
        /// </summary>
        private bool isOrientationChange;
        SearchView searchview;        
        /// <summary>
        /// loadThread runs GetDropDownData, and thread holds the most recent load-more loader.
        /// OnDestroy aborts each one that was set.
        /// </summary>
        public ThreadStart loadThreadDelegate;
        public ThreadStart threadStart;
        public Thread loadThread;
        public Thread thread;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Retaining the instance keeps every list, flag and page counter across a
            // configuration change. The recreate branch of OnCreateView can then rebind the data
            // already loaded instead of fetching it again.
            RetainInstance = true;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Both checks only test whether a thread was ever started. Abort is then called
            // whether or not that thread has already finished, and the delegate field is dropped
            // with it.
            if (null != loadThread)
            {
                loadThread.Abort();
                loadThreadDelegate = null;
            }
            if (thread != null)
            {
                thread.Abort();
                threadStart = null;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            RetainInstance = true;
            mContext = Activity;
            activity = Activity;
            View dialogView = inflater.Inflate(Resource.Layout.fda_dialog_dropdown, container, false);
            // Clears the static lazyloading flag shared by every SingleSelectionAdapter, so each
            // new view starts with it off whatever an earlier dialog left behind.
            SingleSelectionAdapter.lazyloading = false;
            searchview = dialogView.FindViewById<SearchView>(Resource.Id.searchview);
            TextView btnok = dialogView.FindViewById<TextView>(Resource.Id.btnok);
            TextView btncancel = dialogView.FindViewById<TextView>(Resource.Id.btncancel);
            recyclerView = dialogView.FindViewById<RecyclerView>(Resource.Id.recycler_view);
            multiSelectRecyclerview = dialogView.FindViewById<RecyclerView>(Resource.Id.recycler_view_MultiSelect);
            searchview.Visibility = ViewStates.Visible;
            llDropdown = dialogView.FindViewById<LinearLayout>(Resource.Id.ll_Dropdown);
            progressBarHolder = dialogView.FindViewById<FrameLayout>(Resource.Id.progressBarHolder);
            // The handlers attach to the widgets just inflated. A rebuilt view therefore gets its
            // own subscriptions, while the old widgets are discarded with their view.
            ClickEvents(searchview, btnok, btncancel);
            
            layoutManager = new LinearLayoutManager(mContext);
            // The main recycler uses this layout manager and scroll listener. They are recreated
            // with every view, while the data fields survive because the instance is retained.
            onScrollListener = new RecyclerViewOnScrollListener(layoutManager);

            // Null saved state means a first creation: read Arguments and start loading. A
            // non-null bundle means the view is being rebuilt around the retained instance, whose
            // lists were already loaded.
            if (null == savedInstanceState)
            {                
                strField = Arguments.GetString(AppConstants.FIELD, string.Empty);
                strFragment = Arguments.GetString(AppConstants.FRAGMENT, string.Empty);
                strSelection = Arguments.GetString(AppConstants.KEY_SELECTION, string.Empty);
                intArraySelected = Arguments.GetIntArray(AppConstants.ARRAY_INT_SELECTED);
                category_id = Arguments.GetInt(AppConstants.CAT_KEY);
                corp_id = Arguments.GetInt("Corp_id");
                campus_id = Arguments.GetInt("CampusID");
                building_id = Arguments.GetInt("BuildingID");
                room_id = Arguments.GetInt("RoomID"); 
                floor_id = Arguments.GetInt("FloorID"); 
                // Preselected lists arrive as JSON text and are deserialized into
                // JavaList<KeyValData>. When the argument is missing or empty, the matching Pre*
                // field stays null, and the builders test for that before using it.
                string ListSelectedTester = Arguments.GetString("ListSelectedTester", string.Empty);
                if (ListSelectedTester != null && ListSelectedTester != string.Empty)
                {
                    PreTesterControl = new JavaList<KeyValData>();
                    PreTesterControl = JsonConvert.DeserializeObject<JavaList<KeyValData>>(ListSelectedTester);
                }
                string ListSelectedDCP = Arguments.GetString("ListSelectedDCP", string.Empty);
                if (ListSelectedDCP != null && ListSelectedDCP != string.Empty)
                {
                    PreDCP = new JavaList<KeyValData>();
                    PreDCP = JsonConvert.DeserializeObject<JavaList<KeyValData>>(ListSelectedDCP);
                }

                string ListSelectedDownTime = Arguments.GetString("ListSelectedDownTime", string.Empty);
                if (ListSelectedDownTime != null && ListSelectedDownTime != string.Empty)
                {
                    PreDownTime = new JavaList<KeyValData>();
                    PreDownTime = JsonConvert.DeserializeObject<JavaList<KeyValData>>(ListSelectedDownTime);
                }
                // Unless the overlay is already up, it is shown before the load thread starts.
                // This blocks touches on the host window while the first page is fetched.
                if (!(isShowingDialog))
                {
                    ShowProgressBar(true);
                }
                // GetDropDownData runs off the UI thread because the manager calls return their
                // lists directly and block until the data is fetched. When it finishes it posts
                // the adapter binding back to the UI thread.
                loadThreadDelegate = new ThreadStart(GetDropDownData);
                loadThread = new Thread(loadThreadDelegate);
                loadThread.Start();
                
            }
            else
            {
                // The rebind comes first: GetDropdownCallback builds new adapters over the
                // retained lstkeyValPair for the new views. isOrientationChange is set just
                // before, so the multi adapter is created with true.
                isOrientationChange = true;
                GetDropdownCallback();
                strField = Arguments.GetString(AppConstants.FIELD, string.Empty);
                strFragment = Arguments.GetString(AppConstants.FRAGMENT, string.Empty);
                strSelection = Arguments.GetString(AppConstants.KEY_SELECTION, string.Empty);
                intArraySelected = Arguments.GetIntArray(AppConstants.ARRAY_INT_SELECTED);
                string ListSelectedTester = Arguments.GetString("ListSelectedTester", string.Empty);
                string ListSelectedDCP = Arguments.GetString("ListSelectedDCP", string.Empty);
                string ListSelectedDownTime = Arguments.GetString("ListSelectedDownTime", string.Empty);

                // ListUnSelectedDCP is read only on this recreate path. When it is present, its
                // rows become lstkeyValPair.
                string ListUnSelectedDCP = Arguments.GetString("ListUnSelectedDCP", string.Empty);
                if (ListUnSelectedDCP != null && ListUnSelectedDCP != string.Empty)
                {
                    PostDpc = new JavaList<KeyValData>();
                    PostDpc = JsonConvert.DeserializeObject<JavaList<KeyValData>>(ListUnSelectedDCP);
                    lstkeyValPair = PostDpc;
                }

                if (ListSelectedTester != null && ListSelectedTester != string.Empty)
                {
                    PreTesterControl = new JavaList<KeyValData>();
                    PreTesterControl = JsonConvert.DeserializeObject<JavaList<KeyValData>>(ListSelectedTester);
                }
                if (ListSelectedDCP != null && ListSelectedDCP != string.Empty)
                {
                    PreDCP = new JavaList<KeyValData>();
                    PreDCP = JsonConvert.DeserializeObject<JavaList<KeyValData>>(ListSelectedDCP);
                }
                if (ListSelectedDownTime != null && ListSelectedDownTime != string.Empty)
                {
                    PreDownTime = new JavaList<KeyValData>();
                    PreDownTime = JsonConvert.DeserializeObject<JavaList<KeyValData>>(ListSelectedDownTime);
                }
                // If the overlay was visible when state was saved, it is shown again on the new
                // view. The flag is the only value restored from the bundle.
                isShowingDialog = savedInstanceState.GetBoolean("IS_SHOWING_DIALOG", false);
                if (isShowingDialog)
                {
                    ShowProgressBar(true);
                }
            }

            // Single mode has no OK or Cancel. Its result path is GetSelectedListItem, which sends
            // the pick and dismisses the dialog in one step.
            if (strSelection == AppConstants.SINGLE)
            {
                btnok.Visibility = ViewStates.Gone;
                btncancel.Visibility = ViewStates.Gone;
            }

            return dialogView;
        }
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // This container is match-parent in both directions and aligned to the parent's
            // bottom. It is set as the dialog's content after the title is removed.
            var container = new RelativeLayout(Activity);
            var containerLayoutParams = new RelativeLayout.LayoutParams(
                                LinearLayout.LayoutParams.MatchParent,
                                LinearLayout.LayoutParams.MatchParent);
            containerLayoutParams.AddRule(LayoutRules.AlignParentBottom);


            container.LayoutParameters = containerLayoutParams;

            var dialog = base.OnCreateDialog(savedInstanceState);
            // The no-title feature has to be requested before SetContentView; Android rejects a
            // feature request once content has been set.
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            dialog.SetContentView(container);
            return dialog;
        }

        public override void OnDestroyView()
        {
            Dialog dialog = Dialog;// Gets the dialog if there is one
            if (dialog != null && RetainInstance)// Check if the dialog is there and should be retained
            {
                // Clearing the dismiss message stops the retained dialog from being dismissed when
                // its view is torn down during a configuration change, so it reappears with the
                // new view.
                dialog.SetDismissMessage(null);// Work around the Support library bug
            }
            base.OnDestroyView(); // Call super onDestroyView() to maintain default behavior
        }

        public override void OnStart()
        {
            base.OnStart();
            // Get existing Dialog or set new Dialog
            Dialog dialog = Dialog;
            // Dialog is null when the fragment is not being shown as a dialog, and then there is
            // no window to size.
            if (null != dialog)
            {
                // Set width and height to match_parent
                int width = ViewGroup.LayoutParams.MatchParent;
                int height = ViewGroup.LayoutParams.MatchParent;
                // Matching the parent in both directions makes the dialog fill the screen. OnStart
                // runs on every start, including after rotation, so the size is applied again each
                // time.
                dialog.Window.SetLayout(width, height);
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            // Only the overlay flag goes into the bundle. The lists and flags survive in the
            // retained instance instead.
            outState.PutBoolean("IS_SHOWING_DIALOG", isShowingDialog);
        }


        void ClickEvents(SearchView searchview,TextView btnOk, TextView btnCancel)
        {
            searchview.QueryTextChange += Sv_QueryTextChange;
            btnOk.Click += BtnOk_Click;
            btnCancel.Click += BtnCancel_Click;
            searchview.Click += Searchview_Click;
        }

        void Searchview_Click(object sender, EventArgs e)
        {
            // Clicking the search box keeps it expanded as a text field instead of collapsing back
            // to an icon.
            searchview.SetIconifiedByDefault(false);
        }

        void BtnCancel_Click(object sender, EventArgs e)
        {
            // Cancel turns off every row in the main list that is flagged Actived, then dismisses.
            // This undoes the selections made on these row objects, and nothing is sent to the
            // target.
            foreach (KeyValData objCoKeyvalue in lstkeyValPair)
            {
                if (objCoKeyvalue.isSelect == (int)eRecordStatus.Actived)
                    objCoKeyvalue.isSelect = (int)eRecordStatus.InActive;
            }
            Dismiss();
        }

        void BtnOk_Click(object sender, EventArgs e)
        {
            isOrientationChange = false;
            lstUpdated = lstkeyValPair;
            lstLstValue = SelectedlstkeyValPair;

            // Merges selections reported through ShowColorList. Each tempSelected row with
            // isSelect 1 sets isSelect 1 on every main-list row with the same Id. Example: if
            // tempSelected holds Id 7 with isSelect 1, main row 7 becomes selected. No row is ever
            // deselected here.
            if (tempSelected != null)
            {
                foreach (KeyValData objCoKeyvalue in tempSelected)
                {
                    foreach (KeyValData objupdated in lstUpdated)
                    {
                        if(objCoKeyvalue.Id == objupdated.Id && objCoKeyvalue.isSelect == 1)
                        {
                            objupdated.isSelect = 1;
                        }
                    }
                }
            }

            // Rows from the upper chosen list are appended after the main rows, so the result
            // carries both the rows picked in the main list and the ones chosen earlier.
            if (SelectedlstkeyValPair != null)
            {
                foreach (KeyValData objCoKeyvalue in SelectedlstkeyValPair)
                {
                    lstUpdated.Add(objCoKeyvalue);
                }
            }
            // Only tester-control and DPC fields send a multi result. Any other field just
            // dismisses.
            if (strField == AppConstants.TESTER_CONTROL)
            {
                SelectedMultipleItems(lstUpdated, strField);
            }
            else if (strField == AppConstants.DPC_CODE)
            {
                SelectedMultipleItems(lstUpdated, strField);
            }
           
            Dismiss();
        }

        void Sv_QueryTextChange(object sender, SearchView.QueryTextChangeEventArgs e)
        {           
            // Once the text length reaches (int)eRecordStatus.Actived this flag turns on. The
            // builders called below then push their rows straight into the live adapter instead of
            // waiting for a bind.
            if (e.NewText.Length >= (int)eRecordStatus.Actived)
            {
                IsNotifyDataSetChange = true; //filter
            }
            // Multi mode reacts only for DPC, downtime and tester-control fields. Each clears its
            // temp list and both split lists, then rebuilds from the first page with the new key.
            if (strSelection == AppConstants.MULTI)
            {               
                // With at least (int)eSearchByChar.ThreeChars characters the text becomes the
                // filter. Shorter text, including an empty box, drops the filter so the unfiltered
                // list loads. Both branches clear lstkeyValPair in place and restart at page 1.
                if (e.NewText.Length >= (int)eSearchByChar.ThreeChars)
                {
                    IsSearchSelected = true;
                    currentIndex = 1;
                    searchKey = e.NewText;
                    lstkeyValPair.Clear();
                    // offset is reset to 99 only in this branch. The branch that drops the filter
                    // leaves offset where the last paging run put it.
                    offset = 99;
                }
                else
                {
                    IsSearchSelected = false;
                    currentIndex = 1;
                    searchKey = string.Empty;
                    lstkeyValPair.Clear();
                   
                }
                if (IsDPCSelected)
                { 
                    tempDPC.Clear();
                    lstPreList.Clear();
                    lstPostList.Clear();
                    // This fetch runs on the thread that raised the text-change event, not on a
                    // loader thread, so it blocks until the manager returns.
                    GetDPCInitial(new WorkOrderManager());
                }
                else if (IsDownTimeSelected)
                {
                    tempDownTime.Clear();
                    lstPreList.Clear();
                    lstPostList.Clear();
                    GetDownTimeInitial(new WorkOrderManager());
                }
                else if (IsTesterControlSelected)
                {
                    tempTesterControl.Clear();
                    lstPreList.Clear();
                    lstPostList.Clear();
                    GetTesterControlInitial(new WorkOrderManager());
                }
            }
            else
            {
                if (e.NewText.Length >= (int)eRecordStatus.Actived)
                {
                    IsNotifyDataSetChange = true; //filter
                }
                // Single mode repeats the same threshold checks. In both branches it also clears
                // the static lazyloading flag on SingleSelectionAdapter.
                if (e.NewText.Length >= (int)eSearchByChar.ThreeChars)
                {
                    IsSearchSelected = true;
                    currentIndex = 1;
                    searchKey = e.NewText;
                    lstkeyValPair.Clear();
                    SingleSelectionAdapter.lazyloading = false;
                    offset = 99;
                }
                else
                {
                    IsSearchSelected = false;
                    currentIndex = 1;
                    SingleSelectionAdapter.lazyloading = false;
                    searchKey = string.Empty;
                    lstkeyValPair.Clear();
                   
                }

                // The first flag found set picks the list. Its temp list is cleared so paging
                // indexes start again at 0, and its Initial builder refetches with the current
                // searchKey, pushing the rows to the adapter.
                if (IspartSearchSelected)
                {
                    tempPartList.Clear();
                    GetPartsInitial(new WorkOrderManager());
                }
                else if (IsControlNoSelected)
                {
                    tempControlNo.Clear();
                    GetControlNoInitial(new WorkOrderManager());
                }
                else if (IsWOTypeSelected)
                {
                    tempWOType.Clear();
                    GetWOTypeInitial(new WorkOrderManager());
                }
                else if (IsProcedureSelected)
                {
                    tempProcedure.Clear();
                    GetProcedureInitial(new WorkOrderManager());
                }
                else if (IsRequesterSelected)
                {
                    tempRequester.Clear();
                    GetRequesterInitial(new WorkOrderManager());
                }
                else if (IsDepartmentSelected)
                {
                    tempDepartment.Clear();
                    GetDepartmentInitial(new WorkOrderManager());
                }
                else if (IsLocationSelected)
                {
                    tempLocation.Clear();
                    GetLocationInitial(new WorkOrderManager());
                }
                else if(IsPrioritiesSelected)
                {
                    tempPriorities.Clear();
                    GetPrioritiesInitial(new WorkOrderManager());
                }
                else if (IsAssigEngSelected)
                {
                    tempAssigEng.Clear();
                    GetAssigEngInitial(new WorkOrderManager());
                }
                else if (IsSpecialitiesSelected)
                {
                    tempSpecialities.Clear();
                    GetSpecialitiesInitial(new WorkOrderManager());
                }
                else if (IsFailureOrSubCodesSelected)
                {
                    tempFailureOrSubCodes.Clear();
                    GetFailureOrSubCodesInitial(new WorkOrderManager());
                }
                else if (IsStatusSelected)
                {
                    tempStatus.Clear();
                    GetStatusInitial(new WorkOrderManager());
                }
                else if (IsComponentSelected)
                {
                    tempComponent.Clear();
                    GetComponentInitial(new WorkOrderManager());
                }
                else if (IsPOSelected)
                {
                    tempPO.Clear();
                    GetPOInitial(new WorkOrderManager());
                }
                else if (IsWOCodeSelected)
                {
                    tempWOCode.Clear();
                    GetWOCodeInitial(new WorkOrderManager());
                }
                else if (IsBillingCodeSelected)
                {
                    tempBillingCode.Clear();
                    GetBillingCodeInitial(new WorkOrderManager());
                }
                else if (IsStorageLocationSelected)
                {
                    tempStorageLocation.Clear();
                    GetStorageLocationInitial(new WorkOrderManager());
                }
                else if (IsEQModelSelected)
                {
                    tempEQModel.Clear();
                    GetEQModelInitial(new EquipmentManager());
                }
                else if (IsEQTypeSelected)
                {
                    tempEQType.Clear();
                    GetEQTypeInitial(new EquipmentManager());
                }
                else if (IsManufacturerSelected)
                {
                    tempManufacturer.Clear();
                    // The equipment fields reuse the equipmentManager created in GetDropDownData.
                    // It is created only for the CREATE_WO_DETAILS, ADD_EQUIP_SEATCH and
                    // ADD_EQUIPMENT screens, which are the screens that load manufacturer, device
                    // inclusion and ownership.
                    GetManufacturerInitial(equipmentManager);
                }
                else if (IsDeviceInclusionSelected)
                {
                    tempDeviceInclusion.Clear();
                    GetDeviceInclusionInitial(equipmentManager);
                }
                else if (IsOwnerShipSelected)
                {
                    tempOnwerShip.Clear();
                    GetOwnerShipInitial(equipmentManager);
                }
                else if (IsCategotySelected)
                {
                    tempCategory.Clear();
                    GetCategoryInitial(new WorkOrderManager());
                }
                else if (IsSpecificSelected)
                {
                    tempSpecific.Clear();
                    GetSpecificInitial(new WorkOrderManager());
                }
            }
        }

        /*This method is used to update the data, through an interface.Simply this updated data will be passed to parent Activity or Fragment.
         * Based tag will update the UI of the Parent Activity or Fragment  */
        void SelectedMultipleItems(JavaList<KeyValData> lstUpdated, string strField)
        {            
            // The direct cast throws InvalidCastException if TargetFragment does not implement
            // SendMultipleListFromFragListener. The list passed on is the live lstkeyValPair
            // object, not a copy.
            var listenet = (SendMultipleListFromFragListener)TargetFragment;
            listenet.updateResultForMultipleSelection(lstUpdated, strField);
        }
        /// <summary>
        /// Single-mode result path. It stores the row's Id and Value and sends them, together with
        /// strField, to the target fragment. Then it hides the keyboard through the search box and
        /// dismisses. The target must implement SendDataFromDialogListener, or the cast throws.
        /// </summary>
        internal void GetSelectedListItem(KeyValData objKeyVal)
        {
            id = objKeyVal.Id;
            strVal = objKeyVal.Value;
            var listenr = (SendDataFromDialogListener)TargetFragment; //Sync above and below lines for chronological execuiton. 
            listenr.updateResult(strVal, id, strField);//Chnaged to parent as activity/Fragment 
            MainActivity.HideKeyboard(searchview);
            Dismiss();
        }
        internal void ShowColorList(JavaList<KeyValData> tempColorSelectionList)
        {            
            // tempSelected ends up referencing the list passed in, not a copy. Flag changes made
            // on that list afterwards are therefore seen when BtnOk_Click merges it.
            if (tempSelected == null)
            {
                tempSelected = new JavaList<KeyValData>();              
            }
             tempSelected = tempColorSelectionList;            
        }
        public void ShowProgressBar(bool show)
        {
            // Safe to call from the loader threads because the work is posted to the UI thread.
            // Any exception is swallowed, for example the NullReferenceException when Activity is
            // null after detaching. In that case the overlay state does not change.
            try
            {                
                // load progress bar in ui thread
                Activity.RunOnUiThread(() =>
                {
                    if (show)
                    {
                        isShowingDialog = true;
                        inAnimation = new Android.Views.Animations.AlphaAnimation(0f, 1f)
                        {
                            Duration = 100
                        };
                        progressBarHolder.Animation = inAnimation;
                        progressBarHolder.Visibility = ViewStates.Visible;
                        // Showing sets NotTouchable on the host Activity's window, not on the
                        // dialog window, which blocks touches there until the hide branch clears
                        // the flag again.
                        activity.Window.SetFlags(WindowManagerFlags.NotTouchable, WindowManagerFlags.NotTouchable);
                    }
                    else
                    {
                        isShowingDialog = false;
                        outAnimation = new Android.Views.Animations.AlphaAnimation(1f, 0f)
                        {
                            Duration = 100
                        };
                        progressBarHolder.Animation = outAnimation;
                        progressBarHolder.Visibility = ViewStates.Gone;
                        activity.Window.ClearFlags(WindowManagerFlags.NotTouchable);
                    }
                });
            }
            catch (Exception)
            {
            }
            
        }
        /// <summary>
        /// Runs on loadThread. The screen and field choose a flag, reset lstkeyValPair and the
        /// matching temp list, and call one Initial builder to fetch and map the first page.
        /// IsNotifyDataSetChange is normally still false here, so the builders only fill lists, and
        /// binding waits for GetDropdownCallback.
        /// </summary>
        void GetDropDownData()
        {
            try
            {
                var orderManager = new WorkOrderManager();
                if (strFragment == AppConstants.LOCATION_SCANNER
                    && strField == AppConstants.LOCATION)
                {
                    IsLocationSelected = true;
                    lstkeyValPair = new JavaList<KeyValData>();
                    tempLocation.Clear();
                    GetLocationInitial(orderManager);

                }
                // Scanner screens open the list for a single fixed field each: location above,
                // control number here.
                if (strFragment == AppConstants.CONTROL_SCANNER)
                {
                    if (strField == AppConstants.CONTROL)
                    {
                        //Control No 
                        IsControlNoSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempControlNo.Clear();
                        GetControlNoInitial(orderManager);
                    }
                }
                else if (strFragment == AppConstants.CREATE_WO)
                {
                    if (strField == AppConstants.CONTROL)
                    {
                        //Control No 
                        IsControlNoSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempControlNo.Clear();
                        GetControlNoInitial(orderManager);
                    }
                    else if (strField == AppConstants.WOTYPE)
                    {
                        //WO Maintaince                        
                        IsWOTypeSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempWOType.Clear();
                        GetWOTypeInitial(orderManager);
                    }
                    else if (strField == AppConstants.PROC)
                    {
                        //WO Procedure                    
                        IsProcedureSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempProcedure.Clear();
                        GetProcedureInitial(orderManager);
                    }
                }
                else if (strFragment == AppConstants.CREATE_WO_DETAILS)
                {
                    if (strField == AppConstants.REQUESTER)
                    {
                        IsRequesterSelected = true;
                        //Requester                                           
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempRequester.Clear();
                        GetRequesterInitial(orderManager);
                    }
                    else if (strField == AppConstants.CATEGORY)
                    {
                        IsCategotySelected = true;
                        //Category                     
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempCategory.Clear();
                        GetCategoryInitial(orderManager);
                    }
                    else if (strField == AppConstants.SPCECIFIC)
                    {
                        IsSpecificSelected = true;
                        //WO Specific                        
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempSpecific.Clear();
                        GetSpecificInitial(orderManager);
                    }
                    else if (strField == AppConstants.DEPARTMENT)
                    {
                        IsDepartmentSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempDepartment.Clear();
                        GetDepartmentInitial(orderManager);
                    }
                    else if (strField == AppConstants.LOCATION)
                    {
                        IsLocationSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempLocation.Clear();
                        GetLocationInitial(orderManager);
                    }
                    else if (strField == AppConstants.PRIORITY)
                    {
                        IsPrioritiesSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempPriorities.Clear();
                        GetPrioritiesInitial(orderManager);
                    }
                    else if (strField == AppConstants.WOTYPE)
                    {
                        //WO Maintaince                        
                        IsWOTypeSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempWOType.Clear();
                        GetWOTypeInitial(orderManager);
                    }
                    else if (strField == AppConstants.PROC)
                    {
                        //WO Procedure                    
                        IsProcedureSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempProcedure.Clear();
                        GetProcedureInitial(orderManager);
                    }
                    else if (strField == AppConstants.CONTROL)
                    {
                        //Control No 
                        IsControlNoSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempControlNo.Clear();
                        GetControlNoInitial(orderManager);
                    }
                    else if (strField == AppConstants.ASSNG_ENG)
                    {
                        IsAssigEngSelected = true;
                        //Assigned Engineer                      
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempAssigEng.Clear();
                        GetAssigEngInitial(orderManager);
                    }
                    else if (strField == AppConstants.SPECIALITY)
                    {
                        //Specialities                       
                        IsSpecialitiesSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempSpecialities.Clear();
                        GetSpecialitiesInitial(orderManager);
                    }
                    else if (strField == AppConstants.FAILURE)
                    {
                        //Failure                        
                        IsFailureOrSubCodesSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempFailureOrSubCodes.Clear();
                        GetFailureOrSubCodesInitial(orderManager);
                    }
                    else if (strField == AppConstants.STATUS)
                    {
                        IsStatusSelected = true;
                        // WO Status                       
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempStatus.Clear();
                        GetStatusInitial(orderManager);
                    }
                    else if (strField == AppConstants.INITIALS)
                    {
                        // INITIALS loads the same employee list through the same flag and temp
                        // list as ASSNG_ENG, so search and paging treat it exactly like the
                        // assigned-engineer list.
                        IsAssigEngSelected = true;
                        //Assigned Engineer                      
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempAssigEng.Clear();
                        GetAssigEngInitial(orderManager);
                    }
                    else if (strField == AppConstants.COMPONENT)
                    {
                        IsComponentSelected = true;
                        //Component                        
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempComponent.Clear();
                        GetComponentInitial(orderManager);
                    }
                    else if (strField == AppConstants.PO)
                    {
                        IsPOSelected = true;
                        //PO                       
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempPO.Clear();
                        GetPOInitial(orderManager);
                    }
                    else if (strField == AppConstants.PART)
                    {
                        IspartSearchSelected = true;
                        //Parts                      
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempPartList.Clear();
                        GetPartsInitial(orderManager);
                    }
                    else if (strField == AppConstants.TESTER_CONTROL)
                    {
                        IsTesterControlSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempTesterControl.Clear();
                        GetTesterControlInitial(orderManager);
                    }
                    else if (strField == AppConstants.WO_CODE)
                    {
                        IsWOCodeSelected = true;
                        //WO Code                       
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempWOCode.Clear();
                        GetWOCodeInitial(orderManager);
                    }
                    else if (strField == AppConstants.BILLING_CODE)
                    {
                        IsBillingCodeSelected = true;
                        //Billing Code                       
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempBillingCode.Clear();
                        GetBillingCodeInitial(orderManager);
                    }
                    else if (strField == AppConstants.STORAGE_LOCATION)
                    {
                        //Storage Location                  
                        IsStorageLocationSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempStorageLocation.Clear();
                        GetStorageLocationInitial(orderManager);
                    }
                    else if (strField == AppConstants.DPC_CODE)
                    {
                        IsDPCSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempDPC.Clear();
                        GetDPCInitial(orderManager);
                    }
                    else if (strField == AppConstants.DOWN_TIME)
                    {
                        IsDownTimeSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempDownTime.Clear();
                        GetDownTimeInitial(orderManager);
                    }

                    // A second chain follows the first one for the same screen. It adds the
                    // equipment fields (model, type, manufacturer, ownership) and creates the
                    // equipmentManager that the search handler reuses for manufacturer and
                    // ownership.
                    equipmentManager = new EquipmentManager();
                    if (strField == AppConstants.REQUESTER)
                    {
                        IsRequesterSelected = true;
                        //Requester 
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempRequester.Clear();
                        GetRequesterInitial(orderManager);
                    }
                    else if (strField == AppConstants.STATUS)
                    {
                        IsStatusSelected = true;
                        //Status 
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempRequester.Clear();
                        GetStatusInitial(orderManager);
                    }
                    else if (strField == AppConstants.MODEL)
                    {
                        IsEQModelSelected = true;
                        //DeviceModel
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempEQModel.Clear();
                        GetEQModelInitial(equipmentManager);
                    }
                    else if (strField == AppConstants.EQTYPE)
                    {
                        IsEQTypeSelected = true;
                        //Equipment Type
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempEQType.Clear();
                        GetEQTypeInitial(equipmentManager);
                    }
                    else if (strField == AppConstants.MANUFACTURER)
                    {
                        IsManufacturerSelected = true;
                        //Manufacturer
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempManufacturer.Clear();
                        GetManufacturerInitial(equipmentManager);
                    }
                    else if (strField == AppConstants.OWNERSHIP)
                    {
                        IsOwnerShipSelected = true;
                        //Ownership
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempOnwerShip.Clear();
                        GetOwnerShipInitial(equipmentManager);
                    }
                }
                else if (strFragment == AppConstants.ADD_EQUIP_SEATCH)
                {
                    // On this screen model, type and manufacturer go through EquipmentManager,
                    // while department still goes through WorkOrderManager.
                    equipmentManager = new EquipmentManager();
                    if (strField == AppConstants.MODEL)
                    {
                        IsEQModelSelected = true;
                        //DeviceModel
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempEQModel.Clear();
                        GetEQModelInitial(equipmentManager);
                    }
                    else if (strField == AppConstants.EQTYPE)
                    {
                        IsEQTypeSelected = true;
                        //Equipment Type
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempEQType.Clear();
                        GetEQTypeInitial(equipmentManager);
                    }
                    else if (strField == AppConstants.MANUFACTURER)
                    {
                        IsManufacturerSelected = true;
                        //Manufacturer
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempManufacturer.Clear();
                        GetManufacturerInitial(equipmentManager);
                    }
                    else if (strField == AppConstants.DEPARTMENT)
                    {
                        IsDepartmentSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempDepartment.Clear();
                        GetDepartmentInitial(orderManager);
                    }
                }
                else if (strFragment == AppConstants.ADD_EQUIPMENT)
                {
                    equipmentManager = new EquipmentManager();
                    if (strField == AppConstants.REQUESTER)
                    {
                        IsRequesterSelected = true;
                        //Requester 
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempRequester.Clear();
                        GetRequesterInitial(orderManager);
                    }
                    else if (strField == AppConstants.STATUS)
                    {
                        IsStatusSelected = true;
                        //Status 
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempRequester.Clear();
                        GetStatusInitial(orderManager);
                    }
                    else if (strField == AppConstants.MODEL)
                    {
                        IsEQModelSelected = true;
                        //DeviceModel
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempEQModel.Clear();
                        GetEQModelInitial(equipmentManager);
                    }
                    else if (strField == AppConstants.EQTYPE)
                    {
                        IsEQTypeSelected = true;
                        //Equipment Type
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempEQType.Clear();
                        GetEQTypeInitial(equipmentManager);
                    }
                    else if (strField == AppConstants.MANUFACTURER)
                    {
                        IsManufacturerSelected = true;
                        //Manufacturer
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempManufacturer.Clear();
                        GetManufacturerInitial(equipmentManager);
                    }
                    else if (strField == AppConstants.DEPARTMENT)
                    {
                        IsDepartmentSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempDepartment.Clear();
                        GetDepartmentInitial(orderManager);
                    }
                    else if (strField == AppConstants.SUPPLIER)
                    {
                        //Manufacturer / Supplier
                        IsManufacturerSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempManufacturer.Clear();
                        GetManufacturerInitial(equipmentManager);
                    }
                    else if (strField == AppConstants.DEVICE_INCLUSION)
                    {
                        //Device Inclusion
                        IsDeviceInclusionSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempDeviceInclusion.Clear();
                        GetDeviceInclusionInitial(equipmentManager);
                    }                                      
                    else if (strField == AppConstants.PO)
                    {
                        IsPOSelected = true;
                        //PO                       
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempPO.Clear();
                        GetPOInitial(orderManager);
                    }
                    else if (strField == AppConstants.LOCATION)
                    {
                        IsLocationSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempLocation.Clear();
                        GetLocationInitial(orderManager);
                    }
                    else if (strField == AppConstants.ASSNG_ENG)
                    {
                        IsAssigEngSelected = true;
                        //Assigned Engineer                      
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempAssigEng.Clear();
                        GetAssigEngInitial(orderManager);
                    }
                    else if (strField == AppConstants.OWNERSHIP)
                    {
                        //Ownership
                        IsOwnerShipSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempOnwerShip.Clear();
                        GetOwnerShipInitial(equipmentManager);
                    }
                }
                else if (strFragment == AppConstants.PART_REQUEST)
                {
                    if (strField == AppConstants.REQUESTER)
                    {
                        IsRequesterSelected = true;
                        //Requester                                           
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempRequester.Clear();
                        GetRequesterInitial(orderManager);
                    }
                    else if (strField == AppConstants.PART_REQUEST_TYPE)
                    {
                        // Request types are the only field loaded through PartRequestManager. The
                        // instance is created only in this branch.
                        var partRequestManager = new PartRequestManager();
                        //Request Type
                        IsPartRequestTypeSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempPartRequesterType.Clear();
                        GetPartRequestTypeInitial(partRequestManager);
                    }
                    else if (strField == AppConstants.DEPARTMENT)
                    {
                        IsDepartmentSelected = true;
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempDepartment.Clear();
                        GetDepartmentInitial(orderManager);
                    }
                    else if (strField == AppConstants.PART)
                    {
                        IspartSearchSelected = true;
                        //Parts                      
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempPartList.Clear();
                        GetPartsInitial(orderManager);
                    }
                }
                else if (strFragment == AppConstants.ADD_REQUEST)
                {
                    if (strField == AppConstants.PART)
                    {
                        IspartSearchSelected = true;
                        //Parts                      
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempPartList.Clear();
                        GetPartsInitial(orderManager);
                    }
                }
                else if (strFragment == AppConstants.UPDATE_WORK_ORDER)
                {
                    // lstkeyValPair is replaced once here for every branch on this screen, so most
                    // branches below do not create their own list.
                    lstkeyValPair = new JavaList<KeyValData>();
                    if (strField == AppConstants.COMPONENT)
                    {
                        IsComponentSelected = true;
                        //Component                        
                        tempComponent.Clear();
                        GetComponentInitial(orderManager);
                    }
                    else if (strField == AppConstants.CATEGORY)
                    {
                        IsCategotySelected = true;
                        //Category                     
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempCategory.Clear();
                        GetCategoryInitial(orderManager);
                    }
                    else if (strField == AppConstants.SPCECIFIC)
                    {
                        IsSpecificSelected = true;
                        //WO Specific                        
                        lstkeyValPair = new JavaList<KeyValData>();
                        tempSpecific.Clear();
                        GetSpecificInitial(orderManager);
                    }
                    else if (strField == AppConstants.PO)
                    {
                        IsPOSelected = true;
                        //PO     
                        tempPO.Clear();
                        GetPOInitial(orderManager);
                    }
                    else if (strField == AppConstants.WO_CODE)
                    {
                        IsWOCodeSelected = true;
                        //WO Code    
                        tempWOCode.Clear();
                        GetWOCodeInitial(orderManager);
                    }
                    else if (strField == AppConstants.WOTYPE)
                    {
                        IsWOTypeSelected = true;
                        //WO Code    
                        tempWOType.Clear();
                        GetWOTypeInitial(orderManager);
                    }
                    else if (strField == AppConstants.STATUS)
                    {
                        //Status                       
                        IsStatusSelected = true;
                        tempStatus.Clear();
                        GetStatusInitial(orderManager);
                    }
                    else if (strField == AppConstants.DOWN_TIME)
                    {
                        //DownTime ,                      
                        IsDownTimeSelected = true;
                        tempDownTime.Clear();
                        GetDownTimeInitial(orderManager);
                    }
                    else if (strField == AppConstants.BILLING_CODE)
                    {
                        //BILING Time        
                        IsBillingCodeSelected = true;
                        tempBillingCode.Clear();
                        GetBillingCodeInitial(orderManager);
                    }
                    else if (strField == AppConstants.STORAGE_LOCATION)
                    {
                        //Storage Location                  
                        IsStorageLocationSelected = true;
                        tempStorageLocation.Clear();
                        GetStorageLocationInitial(orderManager);
                    }
                    else if (strField == AppConstants.PART)
                    {
                        //Additional Cost                       
                        IspartSearchSelected = true;
                        tempPartList.Clear();
                        GetPartsInitial(orderManager);
                    }
                    else if (strField == AppConstants.DPC_CODE)
                    {
                        //DPC Code                        
                        IsDPCSelected = true;
                        tempDPC.Clear();
                        GetDPCInitial(orderManager);
                    }
                    else if (strField == AppConstants.TESTER_CONTROL)
                    {
                        // Tester controls on this screen go through GetTesterControls. That method
                        // sets no Is*Selected flag, so search and load-more have nothing to route
                        // for this list, and selected ids are placed first.
                        GetTesterControls(orderManager);
                    }
                    else if (strField == AppConstants.FAILURE)
                    {
                        //Failure              
                        IsFailureOrSubCodesSelected = true;
                        tempFailureOrSubCodes.Clear();
                        GetFailureOrSubCodesInitial(orderManager);
                    }
                    else if (strField == AppConstants.CONTROL)
                    {
                        //Control No              
                        IsControlNoSelected = true;
                        tempControlNo.Clear();
                        GetControlNoInitial(orderManager);
                    }


                }
                else if (strFragment == AppConstants.UPDATE_ADDITIONAL_FRAG)
                {
                    lstkeyValPair = new JavaList<KeyValData>();
                    if (strField == AppConstants.DEPARTMENT)
                    {
                        IsDepartmentSelected = true;
                        tempDepartment.Clear();
                        GetDepartmentInitial(orderManager);
                    }
                    else if (strField == AppConstants.LOCATION)
                    {
                        IsLocationSelected = true;
                        tempLocation.Clear();
                        GetLocationInitial(orderManager);
                    }
                    else if (strField == AppConstants.PRIORITY)
                    {
                        IsPrioritiesSelected = true;
                        tempPriorities.Clear();
                        GetPrioritiesInitial(orderManager);
                    }
                    else if (strField == AppConstants.WOTYPE)
                    {
                        IsWOTypeSelected = true;
                        tempWOType.Clear();
                        GetWOTypeInitial(orderManager);
                    }
                    else if (strField == AppConstants.SPECIALITY)
                    {
                        IsSpecialitiesSelected = true;
                        tempSpecialities.Clear();
                        GetSpecialitiesInitial(orderManager);
                    }
                    else if (strField == AppConstants.ASSNG_ENG)
                    {
                        IsAssigEngSelected = true;
                        tempAssigEng.Clear();
                        GetAssigEngInitial(orderManager);
                    }
                }
                else if (strFragment == AppConstants.LOCATION_DROPDOWN)
                {
                    if (strField == "Campus")
                    {
                        // Views may only be changed on the UI thread, so hiding the search box is
                        // posted there from this loader thread. The hierarchy levels offer no
                        // search, and none of the flags the scroll handler tests is set for them.
                        Activity.RunOnUiThread(() => searchview.Visibility = ViewStates.Gone);
                        IsCampus = true;
                        campuses.Clear();
                        GetCampusInitial(orderManager,corp_id);
                    }
                    else if (strField == "Building")
                    {
                        Activity.RunOnUiThread(() => searchview.Visibility = ViewStates.Gone);
                        ListBuilding.Clear();
                        GetBuildingInitial(orderManager);

                    }
                    else if (strField == "Floor")
                    {
                        Activity.RunOnUiThread(() => searchview.Visibility = ViewStates.Gone);
                        ListFloor.Clear();
                        GetFloorInitial(orderManager);
                    }
                    else if (strField == "Room")
                    {
                        Activity.RunOnUiThread(() => searchview.Visibility = ViewStates.Gone);
                        ListRoom.Clear();
                        GetRoomInitial(orderManager);
                    }
                    else
                    {
                        // Any other field on this screen loads locations narrowed by all five
                        // hierarchy ids. The search box stays visible.
                        ListLocation.Clear();
                        GetLocationInitials(orderManager);
                    }
                }

                // Binding is posted to the UI thread because it creates adapters and touches the
                // RecyclerViews. ShowProgressBar posts its own work next, so the bind and the
                // overlay hide run in that order on the UI thread.
                Activity.RunOnUiThread(() =>
                {
                    // Fire Callback 
                    GetDropdownCallback();
                });

                // Hide progress bar
                ShowProgressBar(false);
            }
            catch (Exception)
            {
                 // On any failure only the overlay is hidden. GetDropdownCallback is not called,
                 // so no adapter is bound and the list stays empty.
                 Activity.RunOnUiThread(() =>
                {
                    ShowProgressBar(false);
                });
            }
        }  

        private void GetLocationInitials(WorkOrderManager orderManager)
        {
            // Lowest level of the location hierarchy. SettingManager filters by corp, campus,
            // building, floor and room, and searchKey is not passed. ListLocation keeps growing
            // across calls, and lstkeyValPair is rebuilt from all of it, so the display holds
            // every location fetched so far.
            var objLocationList = new SettingManager().GetLocations(corp_id,campus_id,building_id,floor_id,room_id);
            ListLocation.AddRange(objLocationList);
            lstkeyValPair = new JavaList<KeyValData>();
            foreach (Location objLocation in ListLocation)
            {
                var objData = new KeyValData
                {
                    Id = objLocation.LocationId,
                    Value = objLocation.LocationDescription
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }


        }
        private void GetRoomInitial(WorkOrderManager orderManager)
        {
            
            // Rooms narrowed by corp, campus, building and floor, fetched through a new
            // SettingManager. Each room is mapped to its RoomId and RoomDescription.
            var objRoomList = new SettingManager().GetRooms(corp_id, campus_id, building_id, floor_id);
            ListRoom.AddRange(objRoomList);
            lstkeyValPair = new JavaList<KeyValData>();
            foreach (Room objRoom in ListRoom)
            {
                var objData = new KeyValData
                {
                    Id = objRoom.RoomId,
                    Value = objRoom.RoomDescription
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }


        }
        private void GetFloorInitial(WorkOrderManager orderManager)
        {
            
            // Floors narrowed by corp, campus and building. As at the other hierarchy levels, the
            // whole accumulated list is mapped to Id and description rows in a fresh
            // lstkeyValPair.
            var objFloorList = new SettingManager().GetFloors(corp_id, campus_id, building_id);
            ListFloor.AddRange(objFloorList);
            lstkeyValPair = new JavaList<KeyValData>();
            foreach (Floor objFloor in ListFloor)
            {
                var objData = new KeyValData
                {
                    Id = objFloor.FloorId,
                    Value = objFloor.FloorDescription
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }


        }
        private void GetBuildingInitial(WorkOrderManager orderManager)
        {
         
            // Buildings narrowed by corp and campus. Only the ids from Arguments filter them;
            // there is no text filter at this level.
            var objBuildList = new SettingManager().GetBuildings(corp_id, campus_id);
            ListBuilding.AddRange(objBuildList);
            lstkeyValPair = new JavaList<KeyValData>();
            foreach (Building objBuilding in ListBuilding)
            {
                var objData = new KeyValData
                {
                    Id = objBuilding.BuildingId,
                    Value = objBuilding.BuildingDescription
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }


        }
        private void GetCampusInitial(object orderManger,int corpid)
        {
            // Top of the hierarchy: campuses for the corp id passed in, which GetDropDownData
            // takes from the Corp_id argument.
            var objCampusList = new SettingManager().GetCampus(corpid);
            campuses.AddRange(objCampusList);
            lstkeyValPair = new JavaList<KeyValData>();
            foreach (Campus objCompssus in campuses)
            {
                var objData = new KeyValData
                {
                    Id = objCompssus.CampusId,
                    Value = objCompssus.CampusDescription
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }


        }
        private void GetPartRequestTypeInitial(PartRequestManager partRequestManager)
        {
            // Request types filtered by searchKey. lstkeyValPair is replaced with a new list, so
            // it holds only this fetch's rows, while the temp list keeps growing for paging.
            var objReqType = partRequestManager.GetRequestType((int)eEqIsActive.Active, searchKey);
            tempPartRequesterType.AddRange(objReqType);
            lstkeyValPair = new JavaList<KeyValData>();
            foreach (PartRequestType objPartReqType in objReqType)
            {
                var objData = new KeyValData
                {
                    Id = objPartReqType.ReqTypeId,
                    Value = objPartReqType.ReqType
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }


        }

        private void GetOwnerShipInitial(EquipmentManager equipmentManager)
        {
            // Appends to lstkeyValPair instead of replacing it, so the list must already be empty.
            // GetDropDownData creates a fresh one, and the search handler clears it before
            // calling.
            var objOwnerShip = equipmentManager.GetOwnerShipList((int)eEqIsActive.Active, searchKey);
            tempOnwerShip.AddRange(objOwnerShip);
            foreach (var objOn in objOwnerShip)
            {
                var objData = new KeyValData
                {
                    Id = objOn.OwnerShipId,
                    Value = objOn.OwnerShipDescription
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }


        }

        private void GetTesterControlInitial(WorkOrderManager orderManager)
        {
            // Builds the multi-mode main list for tester controls. Rows whose Id is in
            // intArraySelected get isSelect 1 and go to lstPreList, the rest to lstPostList. Only
            // the unselected rows are shown in the main list. Example: rows 4, 5 and 6 with
            // intArraySelected {5} give main rows 4 and 6 and a pre list holding 5.
            lstPostList = new List<KeyValData>();
            lstPreList = new List<KeyValData>();
            var objTesterControl = orderManager.GetTesterControlNumbers((int)eEqIsActive.Active, searchKey);
            tempTesterControl.AddRange(objTesterControl);

            if (PreTesterControl != null)
            {
                // The preselected rows from Arguments become the upper list as they are, the same
                // object, not copied.
                SelectedlstkeyValPair = PreTesterControl;

            }
            foreach (EquipmentInventory objEqInventory in objTesterControl)
            {
                var objData = new KeyValData
                {
                    Id = objEqInventory.EquipmentId,
                    Value = objEqInventory.ControlNumber
                };
                if (intArraySelected != null)
                {
                    for (var i = 0; i < intArraySelected.Length; i++)
                    {
                        if (objData.Id == intArraySelected[i])
                        {
                            objData.isSelect = 1;
                        }
                    }
                }
                if (objData.isSelect == 0)
                {
                    lstPostList.Add(objData);
                }
                else
                {
                    lstPreList.Add(objData);
                }


            }

            // When every fetched row is preselected, lstPostList is empty and lstkeyValPair keeps
            // the list it already had, which the callers emptied beforehand.
            if (lstPostList.Count != 0)
            {
                lstkeyValPair = new JavaList<KeyValData>();
                foreach (KeyValData objArr in lstPostList)
                {
                    var objData = new KeyValData
                    {
                        Id = objArr.Id,
                        Value = objArr.Value,
                        isSelect = objArr.isSelect
                    };
                    lstkeyValPair.Add(objData);
                }
            }
            if (SelectedlstkeyValPair != null)
            {
                IsSelectedMultiItem = true;
            }
            // On a search refresh, copies of the matched rows replace the upper list, and both
            // lists are pushed to their live adapters. On the first load this block is skipped,
            // and the upper list holds only what came from PreTesterControl.
            if (IsNotifyDataSetChange)
            {

                if (lstPreList.Count != 0)
                {
                    IsSelectedMultiItem = true;
                    SelectedlstkeyValPair = new JavaList<KeyValData>();
                    foreach (KeyValData objPreArr in lstPreList)
                    {
                        var objData = new KeyValData
                        {
                            Id = objPreArr.Id,
                            Value = objPreArr.Value,
                            isSelect = objPreArr.isSelect
                        };
                        SelectedlstkeyValPair.Add(objData);
                    }

                }
                if (IsSelectedMultiItem)
                {
                    MultiSelectionDisplay.AddToList(SelectedlstkeyValPair);
                }
                recyclerAdapterMultiSelect.AddToList(lstkeyValPair);
            }
        }

        private void GetDownTimeInitial(WorkOrderManager orderManager)
        {
            // Appends downtime rows to lstkeyValPair. On a refresh it is the one builder that
            // checks strSelection: in multi mode the rows go to the multi adapter, otherwise to
            // the single one.
            var objDownTime = orderManager.GetDownTimeList((int)eEqIsActive.Active, searchKey);
            tempDownTime.AddRange(objDownTime);
            foreach (DownWO objDown in objDownTime)
            {
                var objData = new KeyValData
                {
                    Id = objDown.DownCodeId,
                    Value = objDown.Description
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                if (strSelection == AppConstants.MULTI)
                    recyclerAdapterMultiSelect.AddToList(lstkeyValPair);
                else
                    recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetDPCInitial(WorkOrderManager orderManager)
        {
            // Same split as the tester-control builder, using PreDCP. These two lists are locals,
            // separate from the field lists that the search handler clears. Example: fetched ids
            // 1, 2 and 3 with intArraySelected {2, 9} give main rows 1 and 3 and a pre list
            // holding 2; id 9 matches no row.
            List<KeyValData> lstPreList = new List<KeyValData>();
            List<KeyValData> lstPostList = new List<KeyValData>();
            var objDPCDetails = orderManager.GetDPCodes((int)eEqIsActive.Active, searchKey);
            tempDPC.AddRange(objDPCDetails);

            if (PreDCP != null)
            {
                SelectedlstkeyValPair = PreDCP;

            }
            foreach (FdaDPC objDPC in objDPCDetails)
            {
                var objData = new KeyValData
                {
                    Id = objDPC.FdaDPCId,
                    Value = objDPC.Description.ToString()
                };
                if (intArraySelected != null)
                {
                    for (var i = 0; i < intArraySelected.Length; i++)
                    {
                        if (objData.Id == intArraySelected[i])
                        {
                            objData.isSelect = 1;
                        }
                    }
                }
                if (objData.isSelect == 0)
                {
                    lstPostList.Add(objData);
                }
                else
                {
                    lstPreList.Add(objData);
                }


            }

            if (lstPostList.Count != 0)
            {
                lstkeyValPair = new JavaList<KeyValData>();
                foreach (KeyValData objArr in lstPostList)
                {
                    var objData = new KeyValData
                    {
                        Id = objArr.Id,
                        Value = objArr.Value,
                        isSelect = objArr.isSelect
                    };
                    lstkeyValPair.Add(objData);
                }
            }
            if (SelectedlstkeyValPair != null)
            {
                IsSelectedMultiItem = true;
            }
            if (IsNotifyDataSetChange)
            {

                // Copies keep isSelect 1, so the rows moved into the upper list appear there as
                // selected.
                if (lstPreList.Count != 0)
                {
                    IsSelectedMultiItem = true;
                    SelectedlstkeyValPair = new JavaList<KeyValData>();
                    foreach (KeyValData objPreArr in lstPreList)
                    {
                        var objData = new KeyValData
                        {
                            Id = objPreArr.Id,
                            Value = objPreArr.Value,
                            isSelect = objPreArr.isSelect
                        };
                        SelectedlstkeyValPair.Add(objData);
                    }

                }
                if (IsSelectedMultiItem)
                {
                    MultiSelectionDisplay.AddToList(SelectedlstkeyValPair);
                }
                recyclerAdapterMultiSelect.AddToList(lstkeyValPair);
            }
        }

        private void GetDeviceInclusionInitial(EquipmentManager equipmentManager)
        {
            // Device inclusions filtered by searchKey are appended to lstkeyValPair and, on a
            // refresh, pushed to the single adapter.
            var objOwnerShip = equipmentManager.GetDeviceInclusionList((int)eEqIsActive.Active, searchKey);
            tempDeviceInclusion.AddRange(objOwnerShip);
            foreach (var objOn in objOwnerShip)
            {
                var objData = new KeyValData
                {
                    Id = objOn.EqDeviceInclusionId,
                    Value = objOn.EqDeviceInclusionIdDescription
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetManufacturerInitial(EquipmentManager equipmentManager)
        {
            // Vendors serve as the manufacturer rows and, through the SUPPLIER field, as
            // suppliers. VendorName is the display text and VendorsId the Id returned.
            var objManfacturer = equipmentManager.GetManufacturerList((int)eEqIsActive.Active, searchKey);
            tempManufacturer.AddRange(objManfacturer);
            foreach (var objOn in objManfacturer)
            {
                var objData = new KeyValData
                {
                    Id = objOn.VendorsId,
                    Value = objOn.VendorName
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetEQTypeInitial(EquipmentManager equipmentManager)
        {
            // Equipment types are mapped to EquipmentTypeId and Description. The rows are
            // appended, so the caller empties lstkeyValPair first.
            var objEQType = equipmentManager.GetEquipmentTypeList((int)eEqIsActive.Active, searchKey);
            tempEQType.AddRange(objEQType);
            foreach (var objOn in objEQType)
            {
                var objData = new KeyValData
                {
                    Id = objOn.EquipmentTypeId,
                    Value = objOn.Description
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetEQModelInitial(EquipmentManager equipmentManager)
        {
            // Equipment models filtered by searchKey are kept in tempEQModel, so later pages
            // continue from the same temp list.
            var objEQModel = equipmentManager.GetEQModelList((int)eEqIsActive.Active, searchKey);
            tempEQModel.AddRange(objEQModel);
            foreach (EquipmentModel objEQMod in objEQModel)
            {
                var objData = new KeyValData
                {
                    Id = objEQMod.EquipmentModelId,
                    Value = objEQMod.ModelNumber
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetStorageLocationInitial(WorkOrderManager workOrderManager)
        {
            // Storage locations use the same GetLocationsList call as GetLocationInitial, but they
            // keep their own temp list and flag, so paging for the two fields stays separate.
            var objLocation = workOrderManager.GetLocationsList((int)eEqIsActive.Active, searchKey);
            tempStorageLocation.AddRange(objLocation);
            foreach (Location objLoc in objLocation)
            {
                var objData = new KeyValData
                {
                    Id = objLoc.LocationId,
                    Value = objLoc.LocationDescription
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetBillingCodeInitial(WorkOrderManager workOrderManager)
        {
            // Billing codes are mapped to BillingCodesId and BillingCode and appended to the
            // existing list.
            var objBillingCode = workOrderManager.GetBillingCodesList((int)eEqIsActive.Active, searchKey);
            tempBillingCode.AddRange(objBillingCode);
            foreach (BillingCodes objbillCode in objBillingCode)
            {
                var objData = new KeyValData
                {
                    Id = objbillCode.BillingCodesId,
                    Value = objbillCode.BillingCode
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetWOCodeInitial(WorkOrderManager workOrderManager)
        {
            // Work-order codes filtered by searchKey. WOCodesName becomes the display text.
            var objWOCodes = workOrderManager.GetWoCodesList((int)eEqIsActive.Active, searchKey);
            tempWOCode.AddRange(objWOCodes);
            foreach (var objWOCode in objWOCodes)
            {
                var objData = new KeyValData
                {
                    Id = objWOCode.WOCodesId,
                    Value = objWOCode.WOCodesName
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetPOInitial(WorkOrderManager orderManager)
        {
            // Purchase orders are shown by PONumber and returned by POId.
            var objPOList = orderManager.GetPoNumbersList((int)eEqIsActive.Active, searchKey);
            tempPO.AddRange(objPOList);
            foreach (PO objPONO in objPOList)
            {
                var objData = new KeyValData
                {
                    Id = objPONO.POId,
                    Value = objPONO.PONumber
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetComponentInitial(WorkOrderManager workOrderManager)
        {
            // Components filtered by searchKey are appended, and on a refresh the adapter receives
            // the whole list.
            var objComponentList = workOrderManager.GetComponentsList((int)eEqIsActive.Active, searchKey);
            tempComponent.AddRange(objComponentList);
            foreach (Component objComponent in objComponentList)
            {
                var objData = new KeyValData
                {
                    Id = objComponent.ComponentId,
                    Value = objComponent.ComponentDescription
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetStatusInitial(WorkOrderManager workOrderManager)
        {
            // Work-order statuses are mapped to WOStatusId and StatusName. The temp list keeps
            // every status fetched, for the merge callback.
            var objWOStatusList = workOrderManager.GetStatusesList((int)eEqIsActive.Active, searchKey);
            tempStatus.AddRange(objWOStatusList);
            foreach (WOStatus objWOStatus in objWOStatusList)
            {
                var objData = new KeyValData
                {
                    Id = objWOStatus.WOStatusId,
                    Value = objWOStatus.StatusName
                };
                lstkeyValPair.Add(objData);
                if (IsNotifyDataSetChange)
                {
                    recyclerAdapter.AddToList(lstkeyValPair);
                }
            }
        }

        private void GetFailureOrSubCodesInitial(WorkOrderManager workOrderManager)
        {
            // Failure or sub codes are mapped to SubcodeId and SubcodeName, with the same
            // append-then-refresh pattern as the other builders.
            var objSubCodeList = workOrderManager.GetFailureOrSubCodesList((int)eEqIsActive.Active, searchKey);
            tempFailureOrSubCodes.AddRange(objSubCodeList);
            foreach (Subcodes objSubCode in objSubCodeList)
            {
                var objData = new KeyValData
                {
                    Id = objSubCode.SubcodeId,
                    Value = objSubCode.SubcodeName
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetSpecialitiesInitial(WorkOrderManager workOrderManager)
        {
            // Specialities are shown by MSpeciality and returned by MTSpecialId.
            var objMTSpecials = workOrderManager.GetSpecialitiesList((int)eEqIsActive.Active, searchKey);
            tempSpecialities.AddRange(objMTSpecials);
            foreach (MTSpecial objMTS in objMTSpecials)
            {
                var objData = new KeyValData
                {
                    Id = objMTS.MTSpecialId,
                    Value = objMTS.MSpeciality
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetAssigEngInitial(WorkOrderManager workOrderManager)
        {
            // The employee list for assignment. This builder serves both ASSNG_ENG and INITIALS.
            var objEmployees = workOrderManager.GetAssigEngList((int)eEqIsActive.Active, searchKey);
            tempAssigEng.AddRange(objEmployees);
            foreach (Employee objEmp in objEmployees)
            {
                var objData = new KeyValData
                {
                    Id = objEmp.EmployeeId,
                    Value = objEmp.EmployeeName
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetPrioritiesInitial(WorkOrderManager workOrderManager)
        {
            // Priorities filtered by searchKey are mapped to WOPriorityId and PriorityName.
            var objPriorities = workOrderManager.GetPrioritiesList((int)eEqIsActive.Active, searchKey);
            tempPriorities.AddRange(objPriorities);
            foreach (WOPriority pri in objPriorities)
            {
                var objData = new KeyValData
                {
                    Id = pri.WOPriorityId,
                    Value = pri.PriorityName
                };
                lstkeyValPair.Add(objData);
                if (IsNotifyDataSetChange)
                {
                    recyclerAdapter.AddToList(lstkeyValPair);
                }
            }
        }

        private void GetLocationInitial(WorkOrderManager workOrderManager)
        {
            // Locations filtered by searchKey. Paging continues in tempLocation under
            // IsLocationSelected.
            var objLocationList = workOrderManager.GetLocationsList((int)eEqIsActive.Active, searchKey);
            tempLocation.AddRange(objLocationList);
            foreach (Location objLocation in objLocationList)
            {
                var objData = new KeyValData
                {
                    Id = objLocation.LocationId,
                    Value = objLocation.LocationDescription
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetCategoryInitial(WorkOrderManager orderManager)
        {
            // Categories use WebimageID as the row Id and Caption as the text. That Id is what a
            // category pick sends to the target.
            var objCategoryList = orderManager.GetCategoryList((int)eEqIsActive.Active, searchKey);
            tempCategory.AddRange(objCategoryList);
            foreach (Category objCategory in objCategoryList)
            {
                var objData = new KeyValData
                {
                    Id = objCategory.WebimageID,
                    Value = objCategory.Caption
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetSpecificInitial(WorkOrderManager orderManager)
        {
            // Specifics are filtered by category_id as well as by searchKey, so only rows of the
            // category passed in Arguments are listed.
            var objSpecificList = orderManager.GetSpecificsList((int)eEqIsActive.Active, searchKey,category_id);
            tempSpecific.AddRange(objSpecificList);
            foreach (Specific objSpecific in objSpecificList)
            {
                var objData = new KeyValData
                {
                    Id = objSpecific.WISID,
                    Value = objSpecific.SpecificsName
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetDepartmentInitial(WorkOrderManager orderManager)
        {
            // Departments are mapped to DepartmentId and DepartmentName and appended to
            // lstkeyValPair.
            var objDepartmentList = orderManager.GetDepartmentsList((int)eEqIsActive.Active, searchKey);
            tempDepartment.AddRange(objDepartmentList);
            foreach (Department objDeaprtment in objDepartmentList)
            {
                var objData = new KeyValData
                {
                    Id = objDeaprtment.DepartmentId,
                    Value = objDeaprtment.DepartmentName
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetWOTypeInitial(WorkOrderManager orderManager)
        {
            // Work-order types are mapped to WOTypeId and TypeName. The temp list feeds later
            // pages.
            var objWOType = orderManager.GetWOTypesDetails((int)eEqIsActive.Active, searchKey);
            tempWOType.AddRange(objWOType);
            foreach (WOType objWO in objWOType)
            {
                var objData = new KeyValData
                {
                    Id = objWO.WOTypeId,
                    Value = objWO.TypeName
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetControlNoInitial(WorkOrderManager orderManager)
        {
            // Control numbers come from equipment inventory: EquipmentId is the Id and
            // ControlNumber the text.
            var objControlDetails = orderManager.GetControlNoDetails((int)eEqIsActive.Active, searchKey);
            tempControlNo.AddRange(objControlDetails);
            foreach (EquipmentInventory objEqInv in objControlDetails)
            {
                var objData = new KeyValData
                {
                    Id = objEqInv.EquipmentId,
                    Value = objEqInv.ControlNumber
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetPartsInitial(WorkOrderManager orderManager)
        {
            // Parts are shown by PartNumber and returned by PartsId.
            var objPartList = orderManager.GetParts((int)eEqIsActive.Active, searchKey);
            tempPartList.AddRange(objPartList);
            foreach (Parts objParts in objPartList)
            {
                var objData = new KeyValData
                {
                    Id = objParts.PartsId,
                    Value = objParts.PartNumber
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetProcedureInitial(WorkOrderManager orderManager)
        {
            var objProcedureList = orderManager.GetProcedures((int)eEqIsActive.Active, searchKey);
            tempProcedure.AddRange(objProcedureList);
            // Unlike the appending builders, this replaces lstkeyValPair. After a search the
            // adapter sees these rows only through AddToList, not through the list object it was
            // created with.
            lstkeyValPair = new JavaList<KeyValData>();
            foreach (Procedure objProc in objProcedureList)
            {
                var objData = new KeyValData
                {
                    Id = objProc.ProcedureId,
                    Value = objProc.ProcedureName
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetRequesterInitial(WorkOrderManager workOrderManager)
        {
            var objRequesters = workOrderManager.GetRequestersList((int)eEqIsActive.Active, searchKey);
            tempRequester.AddRange(objRequesters);
            // Also replaces lstkeyValPair with a fresh list before mapping requesters to
            // EmployeeId and EmployeeName.
            lstkeyValPair = new JavaList<KeyValData>();
            foreach (Employee objEmp in objRequesters)
            {
                var objData = new KeyValData
                {
                    Id = objEmp.EmployeeId,
                    Value = objEmp.EmployeeName
                };
                lstkeyValPair.Add(objData);
            }
            if (IsNotifyDataSetChange)
            {
                recyclerAdapter.AddToList(lstkeyValPair);
            }
        }

        private void GetWOTypes(WorkOrderManager orderManager)
        {
            // Builds lstkeyValPair from the full GetWoTypes list. Along the way it also adds a
            // page fetched with currentIndex to tempWOType.
            lstkeyValPair = new JavaList<KeyValData>();
            var objWOType = new WorkOrderManager().GetWOTypesDetails(currentIndex, searchKey);
            tempWOType.AddRange(objWOType);
            var objWOTypes = orderManager.GetWoTypes();
            foreach (WOType objWO in objWOTypes)
            {
                var objData = new KeyValData
                {
                    Id = objWO.WOTypeId,
                    Value = objWO.TypeName
                };
                lstkeyValPair.Add(objData);
            }
        }

        private void GetLocations(WorkOrderManager orderManager)
        {
            // Maps every location from the parameterless GetLocations call into a fresh
            // lstkeyValPair, with no paging or filter.
            lstkeyValPair = new JavaList<KeyValData>();
            var objLocations = orderManager.GetLocations();
            foreach (Location objLocation in objLocations)
            {
                var objData = new KeyValData
                {
                    Id = objLocation.LocationId,
                    Value = objLocation.LocationDescription
                };
                lstkeyValPair.Add(objData);
            }
        }

        private void GetDepartments(WorkOrderManager orderManager)
        {
            // Like GetDepartmentInitial, but it always builds a fresh list and leaves
            // tempDepartment and the adapter untouched.
            lstkeyValPair = new JavaList<KeyValData>();
            var objDepartments = orderManager.GetDepartmentsList((int)eEqIsActive.Active, searchKey);
           
            foreach (Department objDept in objDepartments)
            {
                var objData = new KeyValData
                {
                    Id = objDept.DepartmentId,
                    Value = objDept.DepartmentName
                };
                lstkeyValPair.Add(objData);
            }
        }

        void GetDropdownCallback()
        {
            // Binds lstkeyValPair to the views on the UI thread. It runs after the first load and
            // again when the view is rebuilt. While lstkeyValPair is null, for example after a
            // failed load, nothing is bound.
            if (lstkeyValPair != null)
            {
                if (strSelection == AppConstants.MULTI)
                {
                    // The upper list of chosen rows appears only when there are preselected rows.
                    // It gets its own layout manager and adapter over SelectedlstkeyValPair.
                    if (IsSelectedMultiItem)
                    {
                        multiSelectRecyclerview.Visibility = ViewStates.Visible;
                        multiSelectRecyclerview.HasFixedSize = true;
                        multiSelectRecyclerview.SetLayoutManager(new LinearLayoutManager(mContext));
                        MultiSelectionDisplay = new MultiSelectionDisplay(SelectedlstkeyValPair, Activity, this, strSelection, multiSelectRecyclerview);
                        multiSelectRecyclerview.SetItemAnimator(new DefaultItemAnimator());
                        multiSelectRecyclerview.SetAdapter(MultiSelectionDisplay);
                        RecyclerView.ItemDecoration selectedItemDecoration = new DividerItemDecoration(activity, DividerItemDecoration.Vertical);
                        multiSelectRecyclerview.AddItemDecoration(selectedItemDecoration);
                    }
                    recyclerView.HasFixedSize = true;
                    recyclerView.SetLayoutManager(layoutManager);
                      
                    recyclerAdapterMultiSelect = new MultiSelectionAdapter(lstkeyValPair, Activity, this, strSelection, recyclerView,isOrientationChange,tempSelected);
                   
                    recyclerView.SetItemAnimator(new DefaultItemAnimator());
                    recyclerView.SetAdapter(recyclerAdapterMultiSelect);
                    // Initial Decoration 
                    var itemDecoration = new Android.Support.V7.Widget.DividerItemDecoration(activity, Android.Support.V7.Widget.DividerItemDecoration.Vertical);
                    multiSelectRecyclerview.AddItemDecoration(itemDecoration);

                    // Multi-mode load-more. It computes the next page window from offset and
                    // starts a loader thread for tester controls or DPC codes. No placeholder row
                    // is added and no row-count test is made, so each LoadMoreEvent starts a
                    // fetch.
                    onScrollListener.LoadMoreEvent += (sender, e) =>
                    {
                        startCount = offset + 1;
                        endCount = startCount + maxDisplayCount;
                        if (IsTesterControlSelected)
                        {
                            threadStart = new ThreadStart(GetTesterControlData);
                            thread = new Thread(threadStart);
                            thread.Start();
                        }
                        if (IsDPCSelected)
                        {
                            threadStart = new ThreadStart(GetDPCData);
                            thread = new Thread(threadStart);
                            thread.Start();
                        }
                    };

                    // Set LinearLayoutManager
                    recyclerView.SetLayoutManager(layoutManager);
                    recyclerView.AddOnScrollListener(onScrollListener);
                }
                else
                {
                    recyclerAdapter = new SingleSelectionAdapter(lstkeyValPair, Activity, this, strSelection, recyclerView);

                    recyclerView.SetItemAnimator(new DefaultItemAnimator());
                    recyclerView.SetAdapter(recyclerAdapter);

                    // Single-mode load-more. The row-count test checks that the last page filled
                    // the list up to offset: with offset 99 it needs at least 100 rows. A null row
                    // is appended as a loading placeholder and the adapter is told of the insert.
                    // The merge callback removes it.
                    onScrollListener.LoadMoreEvent += (sender, e) =>
                    {
                        //Display null item and notify adapter
                        if (lstkeyValPair.Count - 1 >= offset)
                        {
                            lstkeyValPair.Add(null);
                            recyclerAdapter.NotifyItemInserted(lstkeyValPair.Size() - 1);
                            var orderManger = new WorkOrderManager();
                            // Example: offset 99 gives startCount 100 and endCount 200, the
                            // temp-list range the next page is expected to fill.
                            startCount = offset + 1;
                            endCount = startCount + maxDisplayCount;

                            if (IspartSearchSelected)
                            {
                                threadStart = new ThreadStart(GetPartsDeta);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsControlNoSelected)
                            {
                                threadStart = new ThreadStart(GetControlData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsWOTypeSelected)
                            {
                                threadStart = new ThreadStart(GetWOTypeData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsProcedureSelected)
                            {
                                threadStart = new ThreadStart(GetProcedureData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsRequesterSelected)
                            {
                                threadStart = new ThreadStart(GetRequesterData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsPartRequestTypeSelected)
                            {
                                threadStart = new ThreadStart(GetRequestTypeData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsDepartmentSelected)
                            {
                                threadStart = new ThreadStart(GetDepartmentData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsLocationSelected)
                            {
                                threadStart = new ThreadStart(GetLocationData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsPrioritiesSelected)
                            {
                                threadStart = new ThreadStart(GetprioritiesData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsAssigEngSelected)
                            {
                                threadStart = new ThreadStart(GetAssigEngData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsSpecialitiesSelected)
                            {
                                threadStart = new ThreadStart(GetSpecialitiesData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsFailureOrSubCodesSelected)
                            {
                                threadStart = new ThreadStart(GetFailureOrSubCodesData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsStatusSelected)
                            {
                                threadStart = new ThreadStart(GetStatusData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsComponentSelected)
                            {
                                //Component                     
                                threadStart = new ThreadStart(GetComponentData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsPOSelected)
                            {
                                //PO                                  
                                var poThreadStart = new ThreadStart(GetPOData);
                                var poThread = new Thread(poThreadStart);
                                poThread.Start();
                            }
                            else if (IsWOCodeSelected)
                            {
                                //WO Code                       
                                threadStart = new ThreadStart(GetWOCodeData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsBillingCodeSelected)
                            {
                                //Billing Code                      
                                threadStart = new ThreadStart(GetBillingCodeData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsStorageLocationSelected)
                            {
                                //Storage Location                        
                                threadStart = new ThreadStart(GetStorageLocationData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsEQModelSelected)
                            {
                                //Device Model
                                threadStart = new ThreadStart(GetEQModelData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsEQTypeSelected)
                            {
                                //Equipment Type
                                threadStart = new ThreadStart(GetEQTypeData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsManufacturerSelected)
                            {
                                //Manufacturer
                                threadStart = new ThreadStart(GetManufacturerData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsDeviceInclusionSelected)
                            {
                                //Device Inclusion
                                threadStart = new ThreadStart(DeviceInclusionData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsOwnerShipSelected)
                            {
                                threadStart = new ThreadStart(OwerShipData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsDownTimeSelected)
                            {
                                threadStart = new ThreadStart(GetDownTimeData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsCategotySelected)
                            {
                                threadStart = new ThreadStart(GetCategoryData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                            else if (IsSpecificSelected)
                            {
                                threadStart = new ThreadStart(GetSpecificData);
                                thread = new Thread(threadStart);
                                thread.Start();
                            }
                        }
                    };

                    // Set LinearLayoutManager
                    recyclerView.SetLayoutManager(layoutManager);
                    recyclerView.AddOnScrollListener(onScrollListener);
                }               
            }
        }
        private void GetRequestTypeData()
        {
            // The paging loaders all follow one pattern on their own thread. Each advances
            // currentIndex, fetches that page with the current searchKey, appends it to the temp
            // list and posts the merge to the UI thread. Example: the first load-more moves
            // currentIndex from 1 to 2.
            currentIndex = currentIndex + 1;
            // This call passes currentIndex as its first argument.
            var objReqType = new PartRequestManager().GetRequestType(currentIndex, searchKey);
            tempPartRequesterType.AddRange(objReqType);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }
        private void GetDownTimeData()
        {
            // Appends the next downtime page to tempDownTime. In single mode the merge callback
            // maps it from startCount onward.
            currentIndex = currentIndex + 1;
            var objDowntime = new WorkOrderManager().GetDownTimeList(currentIndex, searchKey);
            tempDownTime.AddRange(objDowntime);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
            
        }

        private void GetCategoryData()
        {
            // Category pages keep the current searchKey, so later pages stay filtered the same way
            // as the first.
            currentIndex = currentIndex + 1;
            var objCategory = new WorkOrderManager().GetCategoryList(currentIndex, searchKey);
            tempCategory.AddRange(objCategory);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetSpecificData()
        {
            // Later Specific pages also pass category_id, keeping the same category filter as the
            // first page.
            currentIndex = currentIndex + 1;
            var objSpecific = new WorkOrderManager().GetSpecificsList(currentIndex, searchKey,category_id);
            tempSpecific.AddRange(objSpecific);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetDPCData()
        {
            // Multi-mode loader. It sets IsSelectedMultiItem before fetching the next DPC page,
            // and the merge callback then refreshes the upper chosen list when that list's adapter
            // exists.
            IsSelectedMultiItem = true;
            currentIndex = currentIndex + 1;
            var objDPCList = new WorkOrderManager().GetDPCodes(currentIndex, searchKey);
            tempDPC.AddRange(objDPCList);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallbackMultiSelect();
            });
        }
        private void GetTesterControlData()
        {
            // Tester-control counterpart of the DPC loader, merged by the same multi-mode
            // callback.
            IsSelectedMultiItem = true;
            currentIndex = currentIndex + 1;
            var objTesterControl = new WorkOrderManager().GetTesterControlNumbers(currentIndex, searchKey);
            tempTesterControl.AddRange(objTesterControl);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallbackMultiSelect();
            });
        }

        private void CloseRecyclerItemLoaderCallbackMultiSelect()
        {
            // UI-thread merge for multi mode. It copies temp rows from startCount to the end into
            // lstkeyValPair and leaves offset on the last index copied. Example: startCount 100,
            // endCount 200 and a temp count of 160 give rows 100 to 159, offset 159, and
            // lazyloading set, since 160 < 200.
            if (IsTesterControlSelected)
            {
                for (var i = startCount; i < tempTesterControl.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempTesterControl[i].EquipmentId,
                        Value = tempTesterControl[i].ControlNumber
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                // A temp list shorter than endCount means the page came back short and sets
                // lazyloading. A full page calls SetLoaded on the multi adapter instead.
                if (tempTesterControl.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapterMultiSelect.SetLoaded();
            }
            else if (IsDPCSelected)
            {
                for (var i = startCount; i < tempDPC.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempDPC[i].FdaDPCId,
                        Value = tempDPC[i].Description.ToString()
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempDPC.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapterMultiSelect.SetLoaded();
            }
            else if (IsDownTimeSelected)
            {
                for (var i = startCount; i < tempDownTime.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempDownTime[i].DownCodeId,
                        Value = tempDownTime[i].Description.ToString()

                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempDownTime.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapterMultiSelect.SetLoaded();
            }
            // The upper list is refreshed only when its adapter was built, because
            // MultiSelectionDisplay exists only after a bind with IsSelectedMultiItem set.
            if (MultiSelectionDisplay != null && SelectedlstkeyValPair != null)
            {
                MultiSelectionDisplay.AddToList(SelectedlstkeyValPair);
            }
            // The adapter receives the whole list through AddToList, and a full
            // NotifyDataSetChanged follows, so every row is redrawn.
            recyclerAdapterMultiSelect.AddToList(lstkeyValPair);

            // Update UI
            recyclerView.GetAdapter().NotifyDataSetChanged();
        }
        private void DeviceInclusionData()
        {
            currentIndex = currentIndex + 1;
            // The device inclusion loader uses a new EquipmentManager each time instead of the
            // equipmentManager field.
            var objOwnerShip = new EquipmentManager().GetDeviceInclusionList(currentIndex, searchKey);
            tempDeviceInclusion.AddRange(objOwnerShip);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }
        private void OwerShipData()
        {
            currentIndex = currentIndex + 1;
            // The ownership loader also creates its own EquipmentManager and appends the page to
            // tempOnwerShip.
            var objOwnerShip = new EquipmentManager().GetOwnerShipList(currentIndex, searchKey);
            tempOnwerShip.AddRange(objOwnerShip);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }
        private void GetManufacturerData()
        {
            currentIndex = currentIndex + 1;
            // Manufacturer pages serve the SUPPLIER field too, since both share the manufacturer
            // flag.
            var objManfacturer = new EquipmentManager().GetManufacturerList(currentIndex, searchKey);
            tempManufacturer.AddRange(objManfacturer);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetEQTypeData()
        {
            currentIndex = currentIndex + 1;
            // Equipment-type pages are appended to tempEQType for the merge callback.
            var objEQType = new EquipmentManager().GetEquipmentTypeList(currentIndex, searchKey);
            tempEQType.AddRange(objEQType);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetEQModelData()
        {
            currentIndex = currentIndex + 1;
            // Equipment-model pages are appended to tempEQModel. The merge callback maps them from
            // startCount onward.
            var objEQModels = new EquipmentManager().GetEQModelList(currentIndex, searchKey);
            tempEQModel.AddRange(objEQModels);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetStorageLocationData()
        {
            currentIndex = currentIndex + 1;
            // Storage-location pages use the same list call as locations but land in
            // tempStorageLocation.
            var objStorageLocation = new WorkOrderManager().GetLocationsList(currentIndex, searchKey);
            tempStorageLocation.AddRange(objStorageLocation);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetBillingCodeData()
        {
            currentIndex = currentIndex + 1;
            // Billing-code pages are appended in fetch order, so temp indexes keep matching the
            // displayed rows.
            var objBillingCodes = new WorkOrderManager().GetBillingCodesList(currentIndex, searchKey);
            tempBillingCode.AddRange(objBillingCodes);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });

        }

        private void GetWOCodeData()
        {
            currentIndex = currentIndex + 1;
            // Work-order code pages are appended to tempWOCode before the UI-thread merge.
            var objWOCodes = new WorkOrderManager().GetWoCodesList(currentIndex, searchKey);
            tempWOCode.AddRange(objWOCodes);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetPOData()
        {
            currentIndex = currentIndex + 1;
            // PO pages are appended to tempPO. This loader is started through local thread
            // variables.
            var objPOList = new WorkOrderManager().GetPoNumbersList(currentIndex, searchKey);
            tempPO.AddRange(objPOList);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetComponentData()
        {
            currentIndex = currentIndex + 1;
            // Component pages are appended, then merged on the UI thread by the single-mode
            // callback.
            var objComponentList = new WorkOrderManager().GetComponentsList(currentIndex, searchKey);
            tempComponent.AddRange(objComponentList);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetStatusData()
        {
            currentIndex = currentIndex + 1;
            // Status pages are appended to tempStatus for the merge callback.
            var objStatus = new WorkOrderManager().GetStatusesList(currentIndex, searchKey);
            tempStatus.AddRange(objStatus);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetFailureOrSubCodesData()
        {
            currentIndex = currentIndex + 1;
            // Failure or sub-code pages are appended to tempFailureOrSubCodes.
            var objsSubCode = new WorkOrderManager().GetFailureOrSubCodesList(currentIndex, searchKey);
            tempFailureOrSubCodes.AddRange(objsSubCode);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetSpecialitiesData()
        {
            currentIndex = currentIndex + 1;
            // Speciality pages are appended to tempSpecialities with the same searchKey filter.
            var objMTSpecials = new WorkOrderManager().GetSpecialitiesList(currentIndex, searchKey);
            tempSpecialities.AddRange(objMTSpecials);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetAssigEngData()
        {
            currentIndex = currentIndex + 1;
            // Employee pages for the ASSNG_ENG and INITIALS fields are appended to tempAssigEng.
            var objAssitEngList = new WorkOrderManager().GetAssigEngList(currentIndex, searchKey);
            tempAssigEng.AddRange(objAssitEngList);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetprioritiesData()
        {
            currentIndex = currentIndex + 1;
            // Priority pages are appended to tempPriorities and merged on the UI thread.
            var objPriorities = new WorkOrderManager().GetPrioritiesList(currentIndex, searchKey);
            tempPriorities.AddRange(objPriorities);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetLocationData()
        {
            currentIndex = currentIndex + 1;
            // Location pages are appended to tempLocation for fields loaded under
            // IsLocationSelected.
            var objLocationList = new WorkOrderManager().GetLocationsList(currentIndex, searchKey);
            tempLocation.AddRange(objLocationList);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetDepartmentData()
        {
            currentIndex = currentIndex + 1;
            // Department pages are appended to tempDepartment, whichever screen opened the list.
            var objDepartmentList = new WorkOrderManager().GetDepartmentsList(currentIndex, searchKey);
            tempDepartment.AddRange(objDepartmentList);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetRequesterData()
        {
            currentIndex = currentIndex + 1;
            // This call passes currentIndex as its first argument.
            var objRequesters = new WorkOrderManager().GetRequestersList(currentIndex, searchKey);
            tempRequester.AddRange(objRequesters);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetProcedureData()
        {
            currentIndex = currentIndex + 1;
            // Procedure pages are appended to tempProcedure and merged from startCount.
            var objProcedures = new WorkOrderManager().GetProcedures(currentIndex, searchKey);
            tempProcedure.AddRange(objProcedures);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetWOTypeData()
        {
            currentIndex = currentIndex + 1;
            // Work-order type pages are appended to tempWOType.
            var objWOType = new WorkOrderManager().GetWOTypesDetails(currentIndex, searchKey);
            tempWOType.AddRange(objWOType);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetControlData()
        {
            currentIndex = currentIndex + 1;
            // Control-number pages are appended to tempControlNo.
            var objControlDetails = new WorkOrderManager().GetControlNoDetails(currentIndex, searchKey);
            tempControlNo.AddRange(objControlDetails);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        private void GetPartsDeta()
        {
            currentIndex = currentIndex + 1;
            // Part pages are appended to tempPartList. This is the first branch the merge callback
            // tests.
            var objPartList = new WorkOrderManager().GetParts(currentIndex, searchKey);
            tempPartList.AddRange(objPartList);
            activity.RunOnUiThread(() =>
            {
                CloseRecyclerItemLoaderCallback();
            });
        }

        /// <summary>
        /// Runs on the UI thread after a page loader thread finishes. The last row is the null
        /// placeholder added by the scroll handler, so it is removed first by its index, and after
        /// removal the old last position equals Size(), which is why
        /// NotifyItemRemoved gets Size(). The new rows are then copied from index startCount of the
        /// matching temp list. Example: with offset 99, startCount is 100 and endCount is 200, so
        /// temp rows 100 and up are appended.
        /// </summary>
        private void CloseRecyclerItemLoaderCallback()
        {
            lstkeyValPair.RemoveAt(lstkeyValPair.Size() - 1);
           
            // recyclerAdapter is null when the single-mode bind never ran. The placeholder is
            // removed either way, and only the notification is skipped.
            if (recyclerAdapter != null)
            {
                recyclerAdapter.NotifyItemRemoved(lstkeyValPair.Size());
            }

            // The first flag found set picks the temp list and the properties used for Id and
            // text. Each branch copies from startCount to the end of its temp list and leaves
            // offset on the last index copied.
            if (IspartSearchSelected)
            {
                for (var i = startCount; i < tempPartList.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempPartList[i].PartsId,
                        Value = tempPartList[i].PartNumber
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                // Example: with startCount 100 and endCount 200, a page of 100 rows leaves the
                // temp count at 200 and setLoaded runs. A page of 30 leaves 130, below 200, and
                // lazyloading is set instead.
                if (tempPartList.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsControlNoSelected)
            {
                for (var i = startCount; i < tempControlNo.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempControlNo[i].EquipmentId,
                        Value = tempControlNo[i].ControlNumber
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempControlNo.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsAssetNoSelected)
            {
                for (var i = startCount; i < tempAssetNo.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempAssetNo[i].EquipmentId,
                        Value = tempAssetNo[i].AssetNumber
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempAssetNo.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsWOTypeSelected)
            {
                for (var i = startCount; i < tempWOType.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempWOType[i].WOTypeId,
                        Value = tempWOType[i].TypeName
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }

                if (tempWOType.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsProcedureSelected)
            {
                for (var i = startCount; i < tempProcedure.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempProcedure[i].ProcedureId,
                        Value = tempProcedure[i].ProcedureName
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempProcedure.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsRequesterSelected)
            {
                for (var i = startCount; i < tempRequester.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempRequester[i].EmployeeId,
                        Value = tempRequester[i].EmployeeName
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempRequester.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsPartRequestTypeSelected)
            {
                for (var i = startCount; i < tempPartRequesterType.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempPartRequesterType[i].ReqTypeId,
                        Value = tempPartRequesterType[i].ReqType
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempPartRequesterType.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsDepartmentSelected)
            {
                for (var i = startCount; i < tempDepartment.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempDepartment[i].DepartmentId,
                        Value = tempDepartment[i].DepartmentName
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempDepartment.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsLocationSelected)
            {
                for (var i = startCount; i < tempLocation.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempLocation[i].LocationId,
                        Value = tempLocation[i].LocationDescription
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempLocation.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsPrioritiesSelected)
            {
                for (var i = startCount; i < tempPriorities.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempPriorities[i].WOPriorityId,
                        Value = tempPriorities[i].PriorityName
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempPriorities.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsAssigEngSelected)
            {
                for (var i = startCount; i < tempAssigEng.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempAssigEng[i].EmployeeId,
                        Value = tempAssigEng[i].EmployeeName
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempAssigEng.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsSpecialitiesSelected)
            {
                for (var i = startCount; i < tempSpecialities.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempSpecialities[i].MTSpecialId,
                        Value = tempSpecialities[i].MSpeciality
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempSpecialities.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsFailureOrSubCodesSelected)
            {
                for (var i = startCount; i < tempFailureOrSubCodes.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempFailureOrSubCodes[i].SubcodeId,
                        Value = tempFailureOrSubCodes[i].SubcodeName
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempFailureOrSubCodes.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsStatusSelected)
            {
                for (var i = startCount; i < tempStatus.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempStatus[i].WOStatusId,
                        Value = tempStatus[i].StatusName
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempStatus.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsComponentSelected)
            {
                //Component
                for (var i = startCount; i < tempComponent.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempComponent[i].ComponentId,
                        Value = tempComponent[i].ComponentDescription
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempComponent.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsPOSelected)
            {
                //PO
                for (var i = startCount; i < tempPO.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempPO[i].POId,
                        Value = tempPO[i].PONumber
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempPO.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsWOCodeSelected)
            {
                //WO Code
                for (var i = startCount; i < tempWOCode.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempWOCode[i].WOCodesId,
                        Value = tempWOCode[i].WOCodesName
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempWOCode.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsBillingCodeSelected)
            {
                //Billing Code
                for (var i = startCount; i < tempBillingCode.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempBillingCode[i].BillingCodesId,
                        Value = tempBillingCode[i].BillingCode
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempBillingCode.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsStorageLocationSelected)
            {
                //Storage Location
                for (var i = startCount; i < tempStorageLocation.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempStorageLocation[i].LocationId,
                        Value = tempStorageLocation[i].LocationDescription
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempStorageLocation.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }

            else if (IsEQModelSelected)
            {
                //Device Model
                for (var i = startCount; i < tempEQModel.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempEQModel[i].EquipmentModelId,
                        Value = tempEQModel[i].ModelName
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempEQModel.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsEQTypeSelected)
            {
                //Equipment Type
                for (var i = startCount; i < tempEQType.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempEQType[i].EquipmentTypeId,
                        Value = tempEQType[i].Description
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempEQType.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsManufacturerSelected)
            {
                //Manufacturer
                for (var i = startCount; i < tempManufacturer.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempManufacturer[i].VendorsId,
                        Value = tempManufacturer[i].VendorName
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempManufacturer.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsDeviceInclusionSelected)
            {
                //Device Inclusion
                for (var i = startCount; i < tempDeviceInclusion.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempDeviceInclusion[i].EqDeviceInclusionId,
                        Value = tempDeviceInclusion[i].EqDeviceInclusionIdDescription
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempDeviceInclusion.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsOwnerShipSelected)
            {
                //Ownership
                for (var i = startCount; i < tempOnwerShip.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempOnwerShip[i].OwnerShipId,
                        Value = tempOnwerShip[i].OwnerShipDescription
                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempOnwerShip.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsDownTimeSelected)
            {
                for (var i = startCount; i < tempDownTime.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempDownTime[i].DownCodeId,
                        Value = tempDownTime[i].Description

                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempDownTime.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsCategotySelected)
            {
                for (var i = startCount; i < tempCategory.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempCategory[i].WebimageID,
                        Value = tempCategory[i].Caption

                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempCategory.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            else if (IsSpecificSelected)
            {
                for (var i = startCount; i < tempSpecific.Count; i++)
                {
                    var objData = new KeyValData
                    {
                        Id = tempSpecific[i].WISID,
                        Value = tempSpecific[i].SpecificsName

                    };
                    lstkeyValPair.Add(objData);
                    offset = i;
                }
                if (tempSpecific.Count < endCount)
                    lazyloading = true;
                else
                    recyclerAdapter.setLoaded();
            }
            // After the branch copy, the whole list is handed to the adapter and a full redraw is
            // requested.
            recyclerAdapter.AddToList(lstkeyValPair);
            recyclerView.GetAdapter().NotifyDataSetChanged();
        }

        private void GetDowntimeList(WorkOrderManager orderManager)
        {
            // Builds a fresh downtime list with the rows whose Id is in intArraySelected first,
            // marked isSelect 1, followed by the rest in fetch order. Example: fetched 10, 11 and
            // 12 with intArraySelected {12} give 12, 10, 11.
            lstkeyValPair = new JavaList<KeyValData>();
            List<KeyValData> lstPreList = new List<KeyValData>();
            List<KeyValData> lstPostList = new List<KeyValData>();
            var objTesterControl = orderManager.GetDownTimeList();
            foreach (DownWO objEqInventory in objTesterControl)
            {
                var objData = new KeyValData
                {
                    Id = objEqInventory.DownCodeId,
                    Value = objEqInventory.Description.ToString()
                };
                if (intArraySelected != null)
                {
                    for (var i = 0; i < intArraySelected.Length; i++)
                    {
                        if (objData.Id == intArraySelected[i])
                        {
                            objData.isSelect = 1;
                        }
                    }
                }
                if (objData.isSelect == 1)
                {
                    lstPreList.Add(objData);
                }
                else
                {
                    lstPostList.Add(objData);
                }
            }
            // Appending the unselected rows after the selected ones gives the final order before
            // the rows are copied into lstkeyValPair.
            lstPreList.AddRange(lstPostList);
            foreach (KeyValData objArr in lstPreList)
            {
                var objData = new KeyValData
                {
                    Id = objArr.Id,
                    Value = objArr.Value,
                    isSelect = objArr.isSelect
                };
                lstkeyValPair.Add(objData);
            }
        }

        private void GetTesterControls(WorkOrderManager orderManager)
        {
            // Same selected-first ordering for tester controls. The full list is fetched with no
            // page or filter argument, which is the form the UPDATE_WORK_ORDER screen uses.
            lstkeyValPair = new JavaList<KeyValData>();
            List<KeyValData> lstPreList = new List<KeyValData>();
            List<KeyValData> lstPostList = new List<KeyValData>();
            var objTesterControl = orderManager.GetTesterControlNumbers();
            foreach (EquipmentInventory objEqInventory in objTesterControl)
            {
                var objData = new KeyValData
                {
                    Id = objEqInventory.EquipmentId,
                    Value = objEqInventory.ControlNumber
                };
                if (intArraySelected != null)
                {
                    for (var i = 0; i < intArraySelected.Length; i++)
                    {
                        if (objData.Id == intArraySelected[i])
                        {
                            objData.isSelect = 1;
                        }
                    }
                }
                if (objData.isSelect == 1)
                {
                    lstPreList.Add(objData);
                }
                else
                {
                    lstPostList.Add(objData);
                }


            }
            lstPreList.AddRange(lstPostList);
            foreach (KeyValData objArr in lstPreList)
            {
                var objData = new KeyValData
                {
                    Id = objArr.Id,
                    Value = objArr.Value,
                    isSelect = objArr.isSelect
                };
                lstkeyValPair.Add(objData);
            }
        }

        private void GetDPCCode(WorkOrderManager orderManager)
        {
            // Same selected-first ordering for DPC codes. Unlike GetDPCInitial, the selected rows
            // stay in the main list, at the top, marked isSelect 1.
            lstkeyValPair = new JavaList<KeyValData>();
            List<KeyValData> lstPreList = new List<KeyValData>();
            List<KeyValData> lstPostList = new List<KeyValData>();
            var objDPCDetails = orderManager.GetDPCodes();
            foreach (FdaDPC objDPC in objDPCDetails)
            {
                var objData = new KeyValData
                {
                    Id = objDPC.FdaDPCId,
                    Value = objDPC.Description
                };
                if (intArraySelected != null)
                {
                    for (var i = 0; i < intArraySelected.Length; i++)
                    {
                        if (objData.Id == intArraySelected[i])
                        {
                            objData.isSelect = 1;
                        }
                    }
                }
                if (objData.isSelect == 1)
                {
                    lstPreList.Add(objData);
                }
                else
                {
                    lstPostList.Add(objData);
                }
            }
            lstPreList.AddRange(lstPostList);
            foreach (KeyValData objArr in lstPreList)
            {
                var objData = new KeyValData
                {
                    Id = objArr.Id,
                    Value = objArr.Value,
                    isSelect = objArr.isSelect
                };
                lstkeyValPair.Add(objData);
            }
        }       
    }
}
