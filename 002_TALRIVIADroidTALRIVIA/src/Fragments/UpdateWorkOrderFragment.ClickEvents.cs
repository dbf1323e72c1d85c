/*
 * Runs the click handlers and helper steps of the update-work-order screen. It resolves attachment
 * URIs to file paths, shows and hides a loader dialog or a touch-blocking progress overlay, and
 * opens date, time, list, alert and signature dialogs whose callbacks write back into this
 * fragment's fields. The methods ending in withAcceptAsync first accept the work order through
 * AcceptWorkorderAsync, using a LoginParameter built from the stored login token, and go on only
 * on a "success" reply or an offline one. Saves are gated by CheckDynamicValidated over
 * lstMandatoryFields. Close flows then offer to close other pending orders, or open a signature
 * popup, or start SaveMethod on a new thread with the progress bar shown.
 */
namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
	using System;
	using System.Collections.Generic;
	using System.Threading;
	using Android.App;
	using Android.Content;
	using Android.Database;
	using Android.Graphics;
	using Android.Net;
	using Android.OS;
	using Android.Provider;
	using Android.Support.V4.Content;
	using Android.Support.Design.Widget;
	using Android.Views;
	using Android.Views.Animations;
	using Android.Widget;
	using global::TALRIVIA.BL;
	using global::TALRIVIA.Common;
	using global::TALRIVIA.Droid.TALRIVIA.AppCommonData;
	using global::TALRIVIA.Droid.TALRIVIA.Classes;
	using global::TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
	using global::TALRIVIA.Droid.TALRIVIA.Interfaces;
	using global::TALRIVIA.Models;
	using global::TALRIVIA.ViewModel;
	using static global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants;

	public partial class UpdateWorkOrderFragment : Fragment, Android.Views.View.IOnLongClickListener, SendDataFromDialogListener, SendMultipleListFromFragListener, ISetClosedStatus, SendAttachmentToFragListener, IGetSignatureString, IGetSelectedOutcomeCallback, IYesAlertNoListener, IMultiSelectAlertListner, IGetPMTaskVisibility, IGetActionDescription, IYesAlertNoListenerAccept, IGetDailySignatureString, PriorityHours
    {
        /// <summary>
        /// Turns an attachment URI into a file-system path, or returns null. On API 19 and later, a
        /// document URI is resolved by its provider authority: external storage, downloads or
        /// media. Otherwise a content URI is looked up through its "_data" column and a file URI
        /// gives its path. For example, the external-storage docId "primary:DCIM/a.jpg" becomes
        /// ExternalStorageDirectory + "/DCIM/a.jpg".
        /// </summary>
        string GetActualPathFromFile(Android.Net.Uri uri)
        {
            // SdkInt 19 is KitKat, the first level with DocumentsContract document URIs, so older
            // devices always take the plain content/file branch.
            bool isKitKat = (int)Android.OS.Build.VERSION.SdkInt >= 19;
            if (isKitKat && DocumentsContract.IsDocumentUri(Activity, uri))
            {
                if (IsExternalStorageDocument(uri))
                {
                    string docId = DocumentsContract.GetDocumentId(uri);
                    char[] chars = { ':' };
                    // split[0] is the volume or media type and split[1] is the part after the
                    // colon, the relative path or row id.
                    String[] split = docId.Split(chars);
                    string type = split[0];
                    // Only the primary volume is mapped. Any other volume falls through to the
                    // final return null.
                    if ("primary".Equals(type, StringComparison.OrdinalIgnoreCase))
                    {
                        return Android.OS.Environment.ExternalStorageDirectory + "/" + split[1];
                    }
                }
                else if (IsDownloadsDocument(uri))
                {
                    // The downloads provider uses either a numeric id or a "raw:" prefixed path;
                    // any other id is not resolved and null is returned.
                    string id = DocumentsContract.GetDocumentId(uri);
                    if (id != null && id.StartsWith("raw:", StringComparison.Ordinal))
                    {
                        // Removes the four-character "raw:" prefix and returns the rest as an
                        // absolute path, e.g. "raw:/storage/emulated/0/Download/a.pdf" gives
                        // "/storage/emulated/0/Download/a.pdf".
                        return id.Substring(4);
                    }
                    long numericId;
                    if (!long.TryParse(id, out numericId))
                    {
                        return null;
                    }
                    Android.Net.Uri contentUri = ContentUris.WithAppendedId(Android.Net.Uri.Parse("content://downloads/public_downloads"), numericId);
                    return GetDataColumn(Activity, contentUri, null, null);
                }
                else if (IsMediaDocument(uri))
                {
                    string docId = DocumentsContract.GetDocumentId(uri);
                    char[] chars = { ':' };
                    String[] split = docId.Split(chars);
                    string type = split[0];
                    // Types other than image, video and audio leave contentUri null when it
                    // reaches GetDataColumn.
                    Android.Net.Uri contentUri = null;
                    if ("image".Equals(type))
                    {
                        contentUri = MediaStore.Images.Media.ExternalContentUri;
                    }
                    else if ("video".Equals(type))
                    {
                        contentUri = MediaStore.Video.Media.ExternalContentUri;
                    }
                    else if ("audio".Equals(type))
                    {
                        contentUri = MediaStore.Audio.Media.ExternalContentUri;
                    }

                    // Selects the media row by _id with split[1] bound as the argument, so
                    // "image:123" queries the images table for _id 123.
                    string selection = "_id=?";
                    string[] selectionArgs = new string[] {
					split[1]
				};
                    return GetDataColumn(Activity, contentUri, selection, selectionArgs);
                }
            }
            else
            {
                if ("content".Equals(uri.Scheme, StringComparison.OrdinalIgnoreCase))
                {
                    if (IsGooglePhotosUri(uri))
                    {
                        // For this photos provider the last path segment is returned as the path
                        // without a resolver query.
                        return uri.LastPathSegment;
                    }
                    return GetDataColumn(Activity, uri, null, null);
                }
                else if ("file".Equals(uri.Scheme, StringComparison.OrdinalIgnoreCase))
                {
                    return uri.Path;
                }
            }
            return null;
        }
        /// <summary>
        /// Reads the "_data" column of the first row matched by uri and the optional selection. It
        /// returns null when the cursor is null or empty. The finally block closes the cursor on
        /// every exit, including the early return and a GetColumnIndexOrThrow exception, which
        /// still propagates to the caller.
        /// </summary>
        public static string GetDataColumn(Context context, Android.Net.Uri uri, string selection,
                                           string[] selectionArgs)
        {

            ICursor cursor = null;
            string column = "_data";
            string[] projection = {
            column
        };

            try
            {
                cursor = context.ContentResolver.Query(uri, projection, selection, selectionArgs,
                    null);
                if (cursor != null && cursor.MoveToFirst())
                {
                    int index = cursor.GetColumnIndexOrThrow(column);
                    return cursor.GetString(index);
                }
            }
            finally
            {
                if (cursor != null)
                    cursor.Close();
            }
            return null;
        }
        public static bool IsExternalStorageDocument(Android.Net.Uri uri)
        {
            // Each of these checks compares a fixed provider authority with uri.Authority. Equals
            // is called on the literal, so a null authority yields false instead of throwing.
            return "com.android.externalstorage.documents".Equals(uri.Authority);
        }
        public static bool IsDownloadsDocument(Android.Net.Uri uri)
        {
            return "com.android.providers.downloads.documents".Equals(uri.Authority);
        }
        public static bool IsMediaDocument(Android.Net.Uri uri)
        {
            return "com.android.providers.media.documents".Equals(uri.Authority);
        }
        public static bool IsGooglePhotosUri(Android.Net.Uri uri)
        {
            return "com.google.android.apps.photos.content".Equals(uri.Authority);
        }
        /// <summary>
        /// Shows a non-cancelable ProgressDialogFragment tagged "dialog_progress". It keeps the
        /// dialog in dialogFragment so StopLoader can dismiss it, and passes SHOW_LOADER_ACTION as
        /// true in its arguments.
        /// </summary>
        void StartLoader()
        {
            transaction = FragmentManager.BeginTransaction();
            dialogFragment = new ProgressDialogFragment();
            dialogFragment.Cancelable = false;
            Bundle args = new Bundle();
            args.PutBoolean(global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.SHOW_LOADER_ACTION, true);
            dialogFragment.Arguments = args;
            dialogFragment.Show(transaction, "dialog_progress");
        }

        /// <summary>
        /// Dismisses the stored loader, or finds it by its "dialog_progress" tag when the field is
        /// null. Any exception is ignored. If no fragment has that tag, progress is null and the
        /// resulting exception is caught.
        /// </summary>
        void StopLoader()
        {
            try
            {
                if (dialogFragment != null)
                {
                    dialogFragment.Dismiss();
                }
                else
                {
                    var progress = (ProgressDialogFragment)FragmentManager.FindFragmentByTag("dialog_progress");
                    progress.Dismiss();
                }
            }
            catch (System.Exception)
            {

            }
        }
        #region Buttons events

        #region Button Add Labour Click
        /// <summary>
        /// When isAccepted is 1, the fields are checked first and the order is accepted with
        /// isAddlabour set only if they pass. Otherwise the order is accepted without the check and
        /// isAccepted becomes 1, so the next click goes through validation.
        /// </summary>
        private void ImgbtnAddLabour_Click(object sender, EventArgs e)
        {
            try
            {
                if (isAccepted == 1)
                {
                    IsValidLaour();
                    if (CheckDynamicValidated())
                    {
                        isAddlabour = true;
                        AcceptWorkOrder();
                    }
                    else
                    {
                        ShowAlertMessage("Please fill all the mandatory fields.");
                    }

                }
                else
                {
                    isAddlabour = true;
                    this.AcceptWorkOrder();
                    isAccepted = 1;
                }

            }
            catch (System.Exception exc)
            {
                Constants.PrintErrorMessage(exc);
            }
        }

        /// <summary>
        /// Accepts the group work order and, on a "success" or offline reply, checks the mandatory
        /// fields and calls AddLabour. A failed check hides the progress bar and alerts. Any other
        /// reply only hides the progress bar, with no message.
        /// </summary>
        private async void AddLabourwithAcceptAsync()
        {
            string action = global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.UPDATE_ADD_LABOUR_ACTION;
            string Action = global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.UPDATE_ADD_LABOUR_ACTION;

            EmployeeInfo objMyProfile = new ProfileManager().GetEmployeeInfo(empID);

            var loginToken = AppPreferences.getInstance().getString(global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.LOGIN_TOKEN);
            // The same LoginParameter shape, with UserHostAddress "local", is built in each
            // accept-before-continue method.
            LoginParameter loginParameter = new LoginParameter
            {
                UserName = objMyProfile.UserName,
                DeviceMac = mDeviceID,
                EmployeeID = empID,
                UserHostAddress = "local",
                LoginToken = loginToken
            };

            VMAcceptWorkOrder vmGetAcceptWorkOrder = await new WorkOrderManager().AcceptWorkorderAsync(empID, groupId, loginParameter);
            // An offline result counts as accepted, so the labour flow goes on without a server
            // confirmation.
            if (vmGetAcceptWorkOrder.Message == "success" || !vmGetAcceptWorkOrder.IsOnline)
            {
                IsValidLaour();
                if (CheckDynamicValidated())
                {
                    AddLabour();
                }
                else
                {
                    ShowProgressBar(false);
                    ShowAlertMessage("Please fill all the mandatory fields.");
                }
            }
            else
            {
                ShowProgressBar(false);
            }
        }
        #endregion

        /// <summary>
        /// Both write-storage and camera permission must be granted. Then a two-option dialog
        /// (Camera, Photos) opens with this fragment as target. Otherwise an indefinite snackbar
        /// asks for access, and its OK action requests both permissions.
        /// </summary>
        private void BtnSelectAttachment_Click(object sender, System.EventArgs e)
        {
            try
            {
                string[] requiredPermissions = { global::Android.Manifest.Permission.WriteExternalStorage, global::Android.Manifest.Permission.Camera };
                if (ContextCompat.CheckSelfPermission(Activity, global::Android.Manifest.Permission.WriteExternalStorage) == global::Android.Content.PM.Permission.Granted &&
                    ContextCompat.CheckSelfPermission(Activity, global::Android.Manifest.Permission.Camera) == global::Android.Content.PM.Permission.Granted)
                {
                    Bundle bundle = new Bundle();
                    bundle.PutString(AppConstants.ALERT_TITLE, "Please Select the option to upload attachment.");
                    bundle.PutString(AppConstants.ACTION, AppConstants.ATTATCHMENT_ACTION);
                    bundle.PutString(AppConstants.OPTION_ONE, "Camera");
                    bundle.PutString(AppConstants.OPTION_TWO, "Photos");


                    Android.App.FragmentTransaction t = FragmentManager.BeginTransaction();

                    CustomAlertDialogFragmentForMultiSelect dialog = new CustomAlertDialogFragmentForMultiSelect();
                    dialog.Arguments = bundle;
                    dialog.SetTargetFragment(this, 1);
                    dialog.Show(t, "custom_dilog_for_multiselect");
                }
                else
                {
                    Snackbar.Make(llMain, "File storage access is required to select files.", Snackbar.LengthIndefinite)
                        .SetAction("OK", (obj) =>
                        {
                        // Before the request, the pending picker is recorded in currentRequestCode
                        // from the isMultiple flags, so the permission result can resume gallery
                        // or camera selection. With neither flag set, the code is left unchanged.
                        if (isMultipleGallerySelected == true)
                        {
                            currentRequestCode = SELECT_FILE_MULTIPLE;
                        }
                        else if (isMultipleCameraSelected == true)
                        {
                            currentRequestCode = REQUEST_CAMERA;
                        }
                        RequestPermissions(requiredPermissions, global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.WRITE_FILE_REQUEST);
                    }).Show();
                }
            }
            catch (System.Exception exce)
            {
                Constants.PrintErrorMessage(exce);
            }
        }
        #endregion

        #region textview event
        private void TvPart_Click(object sender, System.EventArgs e)
        {
        }
        #endregion
        #region EditText events

        #region EditText ClickEvents
        /// <summary>
        /// Each dropdown handler sets the shared fields strDropDownField and strSelection, here
        /// WO_CODE and SINGLE, before calling CallFragmentForListSelection. That way the fields
        /// hold this dropdown's values when it runs.
        /// </summary>
        private void EtWoCode_Click(object sender, System.EventArgs e)
        {
            strDropDownField = global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.WO_CODE;
            strSelection = global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.SINGLE;
            CallFragmentForListSelection();
        }

        private void EtWoType_Click(object sender, System.EventArgs e)
        {
            strDropDownField = global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.WOTYPE;
            strSelection = global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.SINGLE;
            CallFragmentForListSelection();
        }

        private void EtFailureSubCode_Click(object sender, System.EventArgs e)
        {
            strDropDownField = global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.FAILURE;
            strSelection = global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.SINGLE;
            CallFragmentForListSelection();
        }

        private void EtStatus_Click(object sender, System.EventArgs e)
        {
            strDropDownField = global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.STATUS;
            strSelection = global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.SINGLE;
            CallFragmentForListSelection();
        }
        /// <summary>
        /// The picked time replaces only the time of day in startDate. It also sets isTimer and
        /// resets timerCountInSeconds to 0.
        /// </summary>
        private void BtnStartTime_Click(object sender, System.EventArgs e)
        {
            var startTimeFragment = TimePickerDialogFragment.NewInstance(
               delegate (DateTime time)
               {
                   TimeSpan timeSpan = new TimeSpan(time.Hour, time.Minute, time.Second);
                   // startDate.Date drops the old time. A start of that day at 09:00 with 14:30:00
                   // picked becomes that day at 14:30.
                   startDate = startDate.Date + timeSpan;
                   etStartTime.Text = time.ToString(Constants.TIME_FORMAT);
                   isTimer = true;
                   timerCountInSeconds = 0;
               });
            startTimeFragment.Show(FragmentManager, DatePickerFragment.TAG);
        }

        /// <summary>
        /// Opens a date picker with isStartDate true and FRAGMENT set to UPDATE_WORK_ORDER,
        /// targeted at this fragment. Its callback replaces startDate with the picked value, sets
        /// isTimerDate and resets timerCountInSeconds.
        /// </summary>
        private void BtnStartDate_Click(object sender, System.EventArgs e)
        {
            Bundle bundle = new Bundle();
            bundle.PutBoolean("isStartDate", true);
            bundle.PutString(global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.FRAGMENT, global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.UPDATE_WORK_ORDER);

            FragmentTransaction transactionDate = FragmentManager.BeginTransaction();
            DatePickerFragment startDateFragment = DatePickerFragment.NewInstance(
                 delegate (DateTime time)
                 {

                     etStartDate.Text = time.Date.ToString(Constants.DATE_FORMAT);
                     startDate = time;
                     isTimerDate = true;
                     timerCountInSeconds = 0;
                 });

            startDateFragment.Arguments = bundle;
            startDateFragment.SetTargetFragment(this, 1);
            startDateFragment.Show(transactionDate, DatePickerFragment.TAG);
        }
        /// <summary>
        /// The due, labour-start and status date pickers share one pattern: show the picked date in
        /// DATE_FORMAT and store the full DateTime in the matching field.
        /// </summary>
        private void BtnDueDate_Click(object sender, System.EventArgs e)
        {
            DatePickerFragment dueDateFragment = DatePickerFragment.NewInstance(
                         delegate (DateTime time)
                         {
                             etDueDate.Text = time.Date.ToString(Constants.DATE_FORMAT);
                             dueDate = time;
                         });
            dueDateFragment.Show(FragmentManager, DatePickerFragment.TAG);
        }
        private void BtnLaborStartDate_Click(object sender, System.EventArgs e)
        {
            DatePickerFragment laborStartDateFragment = DatePickerFragment.NewInstance(
                         delegate (DateTime time)
                         {
                             etLaborStartDate.Text = time.Date.ToString(Constants.DATE_FORMAT);
                             laborStartDate = time;
                         });
            laborStartDateFragment.Show(FragmentManager, DatePickerFragment.TAG);
        }
        private void BtnStatusDate_Click(object sender, System.EventArgs e)
        {
            DatePickerFragment statusDateFragment = DatePickerFragment.NewInstance(
                         delegate (DateTime time)
                         {
                             etStatusDate.Text = time.Date.ToString(Constants.DATE_FORMAT);
                             statusDate = time;
                         });
            statusDateFragment.Show(FragmentManager, DatePickerFragment.TAG);
        }
        #endregion

        #region ImageButton Click Events
        /// <summary>
        /// Resets duedateHr and leaves the screen. A failure work order pops the back stack at
        /// once. Otherwise the stored pre-action value is removed and WorkOrdersListFragment is
        /// loaded with HOME, ISFROMUPDATEWO and, if present, the filter criteria.
        /// </summary>
        private void ImgbtnCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                duedateHr = DateTime.MinValue;
                if (isUpdateFailureWO)
                {
                    FragmentManager.PopBackStackImmediate();
                }
                else
                {
                    AppPreferences.getInstance().RemoveActionString(AppConstants.PRE_ACTION_VALUE);
                    Bundle bundle = new Bundle();
                    if (vmFilterCriteriaParselable != null)
                    {
                        int priorityId = Arguments.GetInt(AppConstants.SORT_BY_PRIORITY);
                        // Status and priority filter ids are both reset to -1 before the criteria
                        // are handed back to the list.
                        vmFilterCriteriaParselable.WoStatusId = -1;
                        vmFilterCriteriaParselable.PriorityId = -1;
                        bundle.PutParcelable("FilterCriteria", vmFilterCriteriaParselable);
                    }

                    bundle.PutString(AppConstants.FRAGMENT, AppConstants.HOME);
                    bundle.PutBoolean(AppConstants.ISFROMUPDATEWO, true);
                    Fragment fragment = new WorkOrdersListFragment { Arguments = bundle };
                    ((MainActivity)Activity).LoadFragmentManager(fragment, false);
                }
            }
            catch (System.Exception exc)
            {
                Constants.PrintErrorMessage(exc);
            }
        }


        /// <summary>
        /// Accepts the order only when every mandatory field passes CheckDynamicValidated.
        /// Otherwise it shows the mandatory-fields alert.
        /// </summary>
        private void ImgbtnSave_Click(object sender, System.EventArgs e)
        {
            if (CheckDynamicValidated())
            {
                AcceptWorkOrder();
            }
            else
            {
                ShowAlertMessage("Please fill all the mandatory fields.");
            }

        }
        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Marks the named service area as selected and stores it through SettingManager. Flags are
        /// recomputed only when the current area name differs. Then every area whose trimmed
        /// AreaName equals serviceArea is selected and all others are cleared. Every area flagged
        /// as selected, recomputed or as loaded, is then passed to SetAreaSelected.
        /// </summary>
        void SetServiceArea(string serviceArea)
        {
            int currentSelectedAreaID;
            string currentSelectedAreaName;
            serviceArea = serviceArea;
            settingsManager = new SettingManager();
            lstAreas = new SettingManager().GetAreas();

            currentSelectedAreaName = AppConstants.GetCurrentServiceAreaName();

            if (!(currentSelectedAreaName.Equals(serviceArea)))
            {
                foreach (var objAreas in lstAreas)
                {
                    objAreas.IsSelected = false;
                    // Only the stored area name is trimmed, so "South " in the list matches
                    // "South" but not " South".
                    if (objAreas.AreaName.Trim() == serviceArea)
                    {
                        objAreas.IsSelected = true;
                        currentSelectedAreaID = objAreas.Id;

                    }
                }
            }

            for (int i = 0; i < lstAreas.Count; i++)
            {
                if (lstAreas[i].IsSelected == true)
                {
                    settingsManager.SetAreaSelected(lstAreas[i]);
                }
            }
        }

        /// <summary>
        /// Returns false at the first mandatory field whose trimmed text is empty or exactly "NONE"
        /// (case-sensitive), and true for an empty list. Each TextField is cast to TextView, so it
        /// must be one.
        /// </summary>
        private bool CheckDynamicValidated()
        {
            foreach (var item in lstMandatoryFields)
            {
                if (((TextView)item.TextField).Text.Trim().Equals(string.Empty) || ((TextView)item.TextField).Text.Trim().Equals("NONE"))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Uses the group id from vmworkorderList when one is loaded and accepts the order. On a
        /// "success" or offline reply it runs PerformQuickClose on the UI thread. Otherwise it
        /// hides the progress bar and shows a generic retry alert.
        /// </summary>
        private async void ClosewithAcceptAsync()
        {
            string Action = global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.UPDATE_QUICK_CLOSE_ACTION;
            groupId = vmworkorderList != null ? vmworkorderList.GroupWoId : groupId;
            EmployeeInfo objMyProfile = new ProfileManager().GetEmployeeInfo(empID);

            var loginToken = AppPreferences.getInstance().getString(global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.LOGIN_TOKEN);
            LoginParameter loginParameter = new LoginParameter
            {
                UserName = objMyProfile.UserName,
                DeviceMac = mDeviceID,
                EmployeeID = empID,
                UserHostAddress = "local",
                LoginToken = loginToken
            };

            VMAcceptWorkOrder vmGetAcceptWorkOrder = await new WorkOrderManager().AcceptWorkorderAsync(empID, groupId, loginParameter);
            if (vmGetAcceptWorkOrder.Message == "success" || !vmGetAcceptWorkOrder.IsOnline)
            {
                Activity.RunOnUiThread(() => PerformQuickClose());
            }
            else
            {
                Activity.RunOnUiThread(() => ShowProgressBar(false));
                ShowAlertMessage("Something went wrong please try again");
            }
        }

        /// <summary>
        /// Like ClosewithAcceptAsync, except the progress bar is hidden whatever the reply. A
        /// refusal hands the reply's Data text, the quick-close action and false to
        /// GetWorkOrderAlreadyAccepted.
        /// </summary>
        private async void QuickClosewithAcceptAsync()
        {
            string action = global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.UPDATE_QUICK_CLOSE_ACTION;
            groupId = vmworkorderList != null ? vmworkorderList.GroupWoId : groupId;
            EmployeeInfo objMyProfile = new ProfileManager().GetEmployeeInfo(empID);

            var loginToken = AppPreferences.getInstance().getString(global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.LOGIN_TOKEN);
            LoginParameter loginParameter = new LoginParameter
            {
                UserName = objMyProfile.UserName,
                DeviceMac = mDeviceID,
                EmployeeID = empID,
                UserHostAddress = "local",
                LoginToken = loginToken
            };

            VMAcceptWorkOrder vmGetAcceptWorkOrder = await new WorkOrderManager().AcceptWorkorderAsync(empID, groupId, loginParameter);
            Activity.RunOnUiThread(() => ShowProgressBar(false));
            if (vmGetAcceptWorkOrder.Message == "success" || !vmGetAcceptWorkOrder.IsOnline)
            {
                Activity.RunOnUiThread(() => PerformQuickClose());
            }
            else
            {
                GetWorkOrderAlreadyAccepted(vmGetAcceptWorkOrder.Data.ToString().Trim(), action, empID, groupId, false);
            }
        }

        /// <summary>
        /// Saves the current status first, so the signature popup can send it on, then switches the
        /// status field to CLOSED, reapplies the required-field rules for a closed order and goes on
        /// to the close prompt (other pending orders, signature, save).
        /// </summary>
        private void PerformQuickClose()
        {
            tempStatus = etStatus.Text.Trim();
            // Convert.ToInt32 on a null Tag gives 0, so tempStatusId is 0 when no status id was
            // set.
            tempStatusId = System.Convert.ToInt32(etStatus.Tag);
            strSaveActionType = global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.ACTION_QUICK_SAVE;

            // The status field changes to CLOSED only when app settings are loaded, but
            // ShowMultipleClosePopUp runs in both cases.
            int statId = new WorkOrderManager().GetCloseStatus();
            if (objGetAppSetting != null)
            {
                // Field changes go through RunOnUiThread, so the method works whichever thread
                // calls it.
                Activity.RunOnUiThread(() => etStatus.Text = "CLOSED");
                Activity.RunOnUiThread(() => etStatus.Tag = statId);
                isCloseSelected = true;
                Activity.RunOnUiThread(() => SetDynamicValidation());
            }
            ShowMultipleClosePopUp();
        }

        /// <summary>
        /// Reads the saved "GroupPositionUpdate" index into OthersWorkordersSummary. If other
        /// pending orders exist for that WoId, it offers to close them. Otherwise it starts
        /// SaveMethod on a background thread. When required fields are enabled,
        /// CheckDynamicValidated must pass first.
        /// </summary>
        private void UpdateWorkOrderWithValidation()
        {
            strSaveActionType = global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.ACTION_QUICK_SAVE;
            Activity.RunOnUiThread(() => SetDynamicValidation());


            int position = AppPreferences.getInstance().getInt("GroupPositionUpdate");

            if (ISEnableWoRequiredFields)
            {

                if (CheckDynamicValidated())
                {

                    var GetAllMultipleWOCloseList = new List<VMPendingWorkOrder>();
                    GetAllMultipleWOCloseList = new WorkOrderManager().GetMultipleWOCloseList(workOrderResponse.OthersWorkordersSummary[position].WoId, ISEnableWoRequiredFields, empID);

                    if (GetAllMultipleWOCloseList.Count > 0)
                    {
                        ShowMultipleWOCloseAlertDialog();
                    }

                    else
                    {
                        Activity.RunOnUiThread(() => this.ShowProgressBar(true));
                        // SaveMethod runs on a new Thread kept in saveThread, off the UI thread.
                        // The progress overlay is requested first so input is blocked while it
                        // runs.
                        this.saveThreadDelegate = new ThreadStart(SaveMethod);
                        this.saveThread = new Thread(this.saveThreadDelegate);
                        this.saveThread.Start();
                    }
                }
                else
                {
                    ShowAlertMessage("Please fill all the mandatory fields.");
                }
            }

            else
            {
                var GetAllMultipleWOCloseList = new List<VMPendingWorkOrder>();
                // The details are reloaded before the next line, so the pending-list lookup
                // indexes the reloaded response at the same position.
                workOrderResponse = new WorkOrderManager().GetWorkOrderDetails(workOrderResponse.OthersWorkordersSummary[position].WoId, 0);
                GetAllMultipleWOCloseList = new WorkOrderManager().GetMultipleWOCloseList(workOrderResponse.OthersWorkordersSummary[position].WoId, ISEnableWoRequiredFields, empID);

                if (GetAllMultipleWOCloseList.Count > 0)
                {
                    ShowMultipleWOCloseAlertDialog();
                }
                else
                {
                    Activity.RunOnUiThread(() => this.ShowProgressBar(true));
                    this.saveThreadDelegate = new ThreadStart(SaveMethod);
                    this.saveThread = new Thread(this.saveThreadDelegate);
                    this.saveThread.Start();
                }
            }
        }

        /// <summary>
        /// Posts all work to the UI thread. Showing fades the overlay in over 100 ms and makes the
        /// window ignore touches. Hiding fades it out, removes it from layout and restores touch.
        /// isShowingDialog records the state, and exceptions are ignored.
        /// </summary>
        public void ShowProgressBar(bool show)
        {
            try
            {
                Activity.RunOnUiThread(delegate
                    {
                        if (show)
                        {
                            isShowingDialog = true;
                            this.inAnimation = new AlphaAnimation(0f, 1f);
                            this.inAnimation.Duration = 100;
                            this.progressBarHolder.Animation = this.inAnimation;
                            this.progressBarHolder.Visibility = ViewStates.Visible;
                            // NotTouchable blocks input for the whole window, so each flow that
                            // shows the bar needs a matching ShowProgressBar(false) to give
                            // control back.
                            this.Activity.Window.SetFlags(WindowManagerFlags.NotTouchable, WindowManagerFlags.NotTouchable);
                        }
                        else
                        {
                            isShowingDialog = false;
                            this.outAnimation = new AlphaAnimation(1f, 0f);
                            this.outAnimation.Duration = 100;
                            this.progressBarHolder.Animation = this.outAnimation;
                            this.progressBarHolder.Visibility = ViewStates.Gone;
                            this.Activity.Window.ClearFlags(WindowManagerFlags.NotTouchable);
                        }
                    });
            }
            catch (System.Exception)
            {

            }
        }

        /// <summary>
        /// Clears dept and location and reloads the details of the first summary entry. If other
        /// pending orders exist it offers to close them. Otherwise a signature is requested when
        /// ISLEnableSignature is set, or else a quick save starts on a new thread.
        /// </summary>
        private void ShowMultipleClosePopUp()
        {
            dept = null;
            location = null;

            workOrderResponse = new WorkOrderManager().GetWorkOrderDetails(workOrderResponse.OthersWorkordersSummary[0].WoId, 0);
            var GetAllMultipleWOCloseList = new List<VMPendingWorkOrder>();
            GetAllMultipleWOCloseList = new WorkOrderManager().GetMultipleWOCloseList(workOrderResponse.OthersWorkordersSummary[0].WoId, ISEnableWoRequiredFields, empID);

            if (GetAllMultipleWOCloseList != null && GetAllMultipleWOCloseList.Count > 0)
            {
                ShowMultipleWOCloseAlertDialog();
            }
            else
            {
                if (objGetAppSetting != null)
                {
                    if (objGetAppSetting.ISLEnableSignature)
                    {
                        OpenSignaturePopup();
                        // Returning here means no save thread is started on the signature path.
                        // Saving is left to whatever follows the signature dialog.
                        return;
                    }
                }

                strSaveActionType = global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.ACTION_QUICK_SAVE;
                Activity.RunOnUiThread(() => this.ShowProgressBar(true));
                this.saveThreadDelegate = new ThreadStart(SaveMethod);
                this.saveThread = new Thread(this.saveThreadDelegate);
                this.saveThread.Start();
            }
        }

        /// <summary>
        /// Opens a non-cancelable signature dialog targeted at this fragment. It passes the status
        /// name and id saved in tempStatus and tempStatusId before the field was switched to
        /// CLOSED.
        /// </summary>
        private void OpenSignaturePopup()
        {
            Bundle bundle = new Bundle();
            bundle.PutString("fragment", global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.UPDATE_WORK_ORDER);
            bundle.PutString("statusName", tempStatus);
            bundle.PutInt("statusId", tempStatusId);
            Android.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();

            SignatureDialogFragment signatureDialogFragment = new SignatureDialogFragment(2131689787);
            signatureDialogFragment.SetTargetFragment(this, 1);
            signatureDialogFragment.Arguments = bundle;
            signatureDialogFragment.Cancelable = false;
            signatureDialogFragment.Show(transaction, "signature_dialog_fragment");
        }

        /// <summary>
        /// Asks whether to view other failure work orders for the same service area. The dialog
        /// carries action MULTIPLE_FAILURE_WO and the list position under "Pos", shows OK and
        /// cancel buttons, and cannot be dismissed without an answer.
        /// </summary>
        internal void OpenMultipleFailureWO(int position)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.ALERT_TITLE, "Do you want to see other failure Work orders for same service area?");
            bundle.PutString(global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.ACTION, global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.MULTIPLE_FAILURE_WO);
            bundle.PutBoolean(global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.ISEDITTEXT_SELECTED, false);
            bundle.PutBoolean(global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutInt("Pos", position);
            bundle.PutBoolean(global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.IS_CANCLE_BUTTON_SELECTED, true);

            Android.App.FragmentTransaction t = FragmentManager.BeginTransaction();

            CustomAlertDialogFragment dialog = new CustomAlertDialogFragment();
            dialog.Arguments = bundle;
            dialog.SetTargetFragment(this, 1);
            dialog.Cancelable = false;
            dialog.Show(t, "custom_dilog_fragment");
        }

        /// <summary>
        /// Same non-cancelable yes/no dialog and tag as OpenMultipleFailureWO, but with action
        /// MULTIPLE_WO and no position. Its answer comes back through this fragment as target.
        /// </summary>
        private void ShowMultipleWOCloseAlertDialog()
        {
            Bundle bundle = new Bundle();
            bundle.PutString(global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.ALERT_TITLE, "Do you want to close other pending work orders for same service area?");
            bundle.PutString(global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.ACTION, global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.MULTIPLE_WO);
            bundle.PutBoolean(global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.ISEDITTEXT_SELECTED, false);
            bundle.PutBoolean(global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.IS_CANCLE_BUTTON_SELECTED, true);

            Android.App.FragmentTransaction t = FragmentManager.BeginTransaction();

            CustomAlertDialogFragment dialog = new CustomAlertDialogFragment();
            dialog.Arguments = bundle;
            dialog.SetTargetFragment(this, 1);
            dialog.Cancelable = false;
            dialog.Show(t, "custom_dilog_fragment");
        }
        #endregion

    }
}
