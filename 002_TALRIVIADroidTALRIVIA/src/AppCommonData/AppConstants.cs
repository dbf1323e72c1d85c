namespace TALRIVIA.Droid.TALRIVIA.AppCommonData
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using Android.App;
    using Android.Content.Res;
    using Android.Graphics;
    using global::TALRIVIA.BL;
    using global::TALRIVIA.Common;
    using global::TALRIVIA.Droid.TALRIVIA.Classes;
    using global::TALRIVIA.Models;

    /// <summary>
    /// App-wide keys (bundle, intent and preference keys, action and field ids), request codes,
    /// user-visible texts, and the small helpers the screens share: date parsing, image
    /// resizing, logging, profile and service-area lookups, and the database backup folder.
    /// </summary>
    public static class AppConstants
    {
        /// <summary>
        /// Set while the work-order list countdowns must stop; each running countdown cancels
        /// itself on its next tick.
        /// </summary>
        public static bool isPaused = false;

        public const string ACCEPT_ACTION = "ACCEPT_ACTION";
        public const string ACCEPTED_WORKORDER = "Accepted";
        public const string ACTION = "ACTION";
        public const string ACTION_KEY = "ACTION_KEY";
        public const string ACTION_QUICK_SAVE = "ACTION_QUICK_SAVE";
        public const string ACTION_SAVE = "ACTION_SAVE";
        public const string ACTION_TEXT = "ACTION_TEXT";
        public const string ACTION_UPDATE_FAILURE = "ACTION_UPDATE_FAILURE";
        public const string ADD_EQUIP_FRAG = "AddEquipmentFragment";
        public const string ADD_EQUIP_SEATCH = "ADD_EQUIP_SEATCH";
        public const string ADD_EQUIPMENT = "Add Equipment";
        public const string ADD_EQUIPMENT_SCAN_FRAGMENT = "ADD_EQUIPMENT_SCAN_FRAGMENT";
        public const string ADD_REQUEST = "ADD_REQUEST";
        public const string ADFS_URL = "ADFS_URL";
        public const string ALERT_TITLE = "AlertTitle";
        public const string ARRAY_INT_SELECTED = "ARRAY_INT_SELECTED";
        public const string ASSET_WO = "Asset #";
        public const string ASSNG_ENG = "ASSNG_ENG";
        public const string ATTACHMENT_UPLOAD = "Upload Attachment";
        public const string ATTATCHMENT_ACTION = "ATTATCHMENT_ACTION";
        public const string ATTATCHMENT_INSPECTION_RESULT = "ATTATCHMENT_INSPECTION_RESULT";
        public const string Authenticating = "Authenticating...";
        public const string BACK_ATTATCHMENT_ACTION = "BACK_ATTATCHMENT_ACTION";
        public const string BACK_PANEL = "Back Panel";
        public const string BACKUP = "Taking backup...";
        public const string BARCODE = "BARCODE";
        public const string BARCODE_ACTION = "BARCODE_ACTION";
        public const string BARCODE_ACTION_UOW = "BARCODE_ACTION_UOW";
        public const string BARCODE_IS_NOT_SYNCH = "BARCODE_IS_NOT_SYNCH";
        public const string BARCODE_ISSYNCH = "BARCODE_ISSYNCH";
        public const string BARCODE_SINGLE = "BARCODE_SINGLE";
        public const string BARCODE_SYNCH_RESULT = "BARCODE_SYNCH_RESULT";
        public const string BARCODE_TAG = "BARCODE_TAG";
        public const string BARCODE_UDI_SERAIL = "BARCODE_UDI_SERAIL";
        public const string BILLING_CODE = "BILLING_CODE";
        public const string CAMERA = "Camera";
        public const int CAMERA_REQUEST = 100;
        public const string CAT_KEY = "CAT_KEY";
        public const string CATEGORY = "CATEGORY";
        public const string CATEGOTY_WO = "Category";
        public const string CHANGE_EQ_LOC_DEPT = "CHANGE_EQ_LOC_DEPT";
        public const string CHANGE_SA_ACTION = "CHANGE_SA_ACTION";
        public const string CHANGE_SERVICE_AREA = "CHANGE_SERVICE_AREA";
        public const string Change_URL = "Change_URL";
        public const string CHECK_CONFIGATION_LIST = "CHECK_CONFIGATION_LIST";
        public const string CHECKLIST_CONFIGATION_CHART = "CHECKLIST_CONFIGATION_CHART";
        public const string CHILD_WO_KEY = "CHILD_WO_KEY";
        public const string CHILD_WORKORDER_ID = "CHILD_WORKORDER_ID";
        public const string CLOSE_PENDING_ORDER = "CLOSE_PENDING_ORDER";
        public const string CLOSE_POPUP = "CLOSE_POPUP";
        public const string COMPONENT = "COMPONENT";
        public const string COMPRESSION_LIMIT = "COMPRESSION_LIMIT";
        public const string CONTROL = "CONTROL";
        public const string CONTROL_ID = "CONTROL_ID";
        public const string CONTROL_SCAN = "CONTROL_SCAN";
        public const string CONTROL_SCANNER = "CONTROL_SCANNER";
        public const string CREATE_ACTION = "CREATE_ACTION";
        public const string CREATE_WO = "CREATE_WO";
        public const string CREATE_WO_DETAILS = "CREATE_WO_DETAILS";
        public const string CREATE_WORK_ORDER = "CREATE_WORK_ORDER";
        public const string CREATE_WORK_ORDER_DETAIL = "CREATE_WORK_ORDER_DETAIL";
        public const string CURRENT_POSITION = "CURRENT_POSITION";
        public const string CUSTOM_ALERT_DIALOG = "CUSTOM_ALERT_DIALOG";
        public const string DAILY_SIGNATURE_ACTION = "DAILY_SIGNATURE_ACTION";
        public const string DASHBAORD_SERVICE_AREA = "DASHBAORD_SERVICE_AREA";
        public const string DASHBAORD_SERVICE_AREA_ID = "DASHBAORD_SERVICE_AREA_ID";
        public const string DATE = "DATE";
        public const string DEPARTMENT = "Department";
        public const string DEPARTMENT_ID = "DEPARTMENT_ID";
        public const string DEPARTMENT_INDEX = "DEPARTMENT_INDEX";
        public const string DEPARTMENT_NAME = "DEPARTMENT_NAME";
        public const string DEPARTMENT_SEQU = "DEPARTMENT_SEQU";
        public const string DEPARTNMENT_KEY = "DEPARTNMENT_KEY";
        public const string DEVICE_ID = "DEVICE_ID";
        public const string DEVICE_INCLUSION = "DEVICE_INCLUSION";
        public const string DISCARD_WO_ACTION = "DISCARD_WO_ACTION";
        public const string DOWN_TIME = "DOWN_TIME";
        public const string DOWNLOADING = "Downloading data...";
        public const string DPC_CODE = "DPC_CODE";
        public const string DUE_END_DATE = "DUE_END_DATE";
        public const string DUE_START_DATE = "DUE_START_DATE";
        public const string EMPLOYEE_ID = "EMPLOYEE_ID";
        public const string EMPLOYEE_INITIALS = "EMPLOYEE_INITIALS";
        public const string ENTER_PASSWORD = "Please enter password.";
        public const string EOC = "EOC";
        public const string EQ_DELETE_ACTION = "EQ_DELETE_ACTION";
        public const string EQID = "EQID";
        public const string EQTYPE = "EQ Type";
        public const string EQTYPE_SELECTION = "EQTYPE_SELECTION";
        public const string EQUIPMENT = "Equipment";
        public const string EQUIPMENT_LIST = "Equipment List";
        public const string EQUIPMENT_LIST_FRAGMENT = "EQUIPMENT_LIST_FRAGMENT";
        public const string EQUIPMENT_LIST_SCAN_FRAGMENT = "EQUIPMENT_LIST_SCAN_FRAGMENT";
        public const string EQUIPMENT_NOTES = "EQUIPMENT_NOTES";
        public const string EQUIPMENT_TEXT = "EQUIPMENT_TEXT";
        public const string ERROR_ACTION = "ERROR_ACTION";
        public const string FAILURE = "FAILURE";
        public const string FAILURE_WO_ACTION = "FAILURE_WO_ACTION";
        public const string FIELD = "FIELD";
        public const string FIELD_ASSET_SCAN = "FIELD_ASSET_SCAN";
        public const string FIELD_SERIAL_SCAN = "FIELD_SERIAL_SCAN";
        public const string FILL_ALL_MANDATORY_FIELDS = "Please fill all the mandatory fields.";
        public const string FILL_VALID_EMAIL = "Please enter a valid email address.";
        public const string FIREBASE_TOKEN = "FIREBASE_TOKEN";
        public const string FLOAT = "Float";
        public const string FRAGMENT = "Fragment";
        public const string Fragment = "Fragment";
        public const string FRONT_ATTATCHMENT_ACTION = "FRONT_ATTATCHMENT_ACTION";
        public const string FRONT_PANEL = "Front Panel";
        public const string Group = "GROUP";
        public const string Group_ID = "Group_ID";
        public const string HOME = "HOME";
        public const string INITIALS = "INITIALS";
        public const string INTER_NET_ACTION = "INTER_NET_ACTION";
        public const string IS_CANCLE_BUTTON_SELECTED = "IS_CANCLE_BUTTON_SELECTED";
        public const string IS_DATA_AVAILABLE = "IS_DATA_AVAILABLE";
        public const string IS_MINVALUE_SELECTED = "IS_MINVALUE_SELECTED";
        public const string IS_OK_BUTTON_SELECTED = "IS_OK_BUTTON_SELECTED";
        public const string IS_SESSIONTIMEOUT = "IS_SESSIONTIMEOUT";
        public const string IS_SHOWING_DIALOG = "IS_SHOWING_DIALOG";
        public const string ISEDITTEXT_SELECTED = "ISEDITTEXT_SELECTED";
        public const string ISFROMACTIVITY = "ISFROMACTIVITY";
        public const string ISFROMUPDATEWO = "ISFROMUPDATEWO";
        public const string ISLOCALLYCREATED = "ISLOCALLYCREATED";
        public const string ISSUE_DATE_WO = "Issue Date";
        public const string ISSUE_END_DATE = "ISSUE_END_DATE";
        public const string ISSUE_START_DATE = "ISSUE_START_DATE";
        public const string KEY_BARCODE = "KEY_BARCODE";
        public const string KEY_CHECK_ASSIGED_WO = "KEY_CHECK_ASSIGED_WO";
        public const string KEY_CREATEFAILUREWO_DETAILS = "KEY_CREATEFAILUREWO_DETAILS";
        public const string KEY_DESCARD_FAILURE_WO = "KEY_DESCARD_FAILURE_WO";
        public const string KEY_INCOM_INSP = "KEY_INCOM_INSP";
        public const string KEY_ISUPDATE_FAILURE_WO = "KEY_ISUPDATE_FAILURE_WO";
        public const string KEY_SAVE = "KEY_SAVE";
        public const string KEY_SAVECOPY = "KEY_SAVECOPY";
        public const string KEY_SELECTION = "KEY_SELECTION";
        public const string KEY_USER_ID = "KEY_USER_ID";
        public const string KEY_VMATTACHMENT = "KEY_VMATTACHMENT";
        public const string LOADING = "Loading...";
        public const string LoadingStatus = "LoadingStatus";
        public const string LOCATION = "Location";
        public const string LOCATION_DROPDOWN = "LOCATION_DROPDOWN";
        public const string LOCATION_KEY = "LOCATION_KEY";
        public const string LOCATION_NO = "LOCATION_NO";
        public const string LOCATION_SCAN = "LOCATION_SCAN";
        public const string LOCATION_SCANNER = "LOCATION_SCANNER";
        public const string LOCATION_WO = "Location";
        public const string LOGIN_ADFS = "LOGIN_ADFS";
        public const string LOGIN_TOKEN = "LOGIN_TOKEN";
        public const string MAIN_TITLE = "MAIN_TITLE";
        public const string MANUFACTURER = "MANUFACTURER";
        public const string MANUFACTURER_SELECTION = "MANUFACTURER_SELECTION";
        public const string MANUFATURE_WO = "Manufacturer";
        public const string MODEL = "Model";
        public const string MODEL_WO = "Model #";
        public const string MULTI = "MULTI";
        public const string MULTIPLE_BARCODE = "MULTIPLE_BARCODE";
        public const string MULTIPLE_FAILURE_WO = "MULTIPLE_FAILURE_WO";
        public const string MULTIPLE_WO = "MULTIPLE_WO";
        public const string MY_PROFILE = "My Profile";
        public const string NeedToLogout = "NeedToLogout";
        public const string NONE = "NONE";
        public const string NONE_ACTION = "None";
        public const string OPTION_FOUR = "OPTION_FOUR";
        public const string OPTION_FOUR_SELECTED = "OPTION_FOUR_SELECTED";
        public const string OPTION_ONE = "OPTION_ONE";
        public const string OPTION_THREE = "OPTION_THREE";
        public const string OPTION_THREE_SELECTED = "OPTION_THREE_SELECTED";
        public const string OPTION_TWO = "OPTION_TWO";
        public const string OWNERSHIP = "OWNERSHIP";
        public const string PART = "PART";
        public const string PART_REQUEST = "PART_REQUEST";
        public const string PART_REQUEST_TYPE = "PART_REQUEST_TYPE";
        public const string PASSWORD_ACTION = "PASSWORD_ACTION";
        public const string PATTERN_SELECTION = "PATTERN_SELECTION";
        public const string PERMISSION = "Permission was not granted. Open settings to allow file storage and camera access.";
        public const string PERMISSION_ACTION = "PERMISSION_ACTION";
        public const string PHOTOS = "Photos";
        public const string PM_TASK_POPUP = "PM_TASK_POPUP";
        public const string PMCREATEWORKORDER = "PMCREATEWORKORDER";
        public const string PO = "PO";
        public const string PRE_ACTION_VALUE = "PRE_ACTION_VALUE";
        public const string PREDEFINE_ACTION = "PREDEFINE_ACTION";
        public const string PREDEFINE_EQNOTES = "PREDEFINE_EQNOTES";
        public const string PREDEFINE_EQTEXT = "PREDEFINE_EQTEXT";
        public const string PREDEFINE_REQUEST = "PREDEFINE_REQUEST";
        public const string PREDEFINE_WO_ACTION_TEXT = "PREDEFINE_WO_ACTION_TEXT";
        public const string PREVIOUS_APP_VERSION = "PREVIOUS_APP_VERSION";
        public const string PRIORITY = "PRIORITY";
        public const string PRIORITY_ID = "PRIORITY_ID";
        public const string PRIORITY_INDEX = "PRIORITY_INDEX";
        public const string PRIORITY_NAME = "PRIORITY_NAME";
        public const string PRIORITY_SEQU = "PRIORITY_SEQU";
        public const string PROC = "PROC";
        public const string PROC_ID = "PROC_ID";
        public const string RADIO_SELECTION = "RADIO_SELECTION";
        public const int REQUEST_CAMERA_MULTIPLE = 22;
        public const int REQUEST_CAMERA_MULTIPLE_INSPECTION_RESULT = 23;
        public const int REQUEST_CAMERA_SINGLE_BACK = 21;
        public const int REQUEST_CAMERA_SINGLE_FRONT = 20;
        public const string REQUESTER = "REQUESTER";
        public const string RESTORE_DATABASE_PATH = "RESTORE_DATABASE_PATH";
        public const string RETENSION_PERIOD = "RETENSION_PERIOD";
        public const string SA_WO = "Service Area";
        public const string SAVE_EQU_ACTION = "SAVE_EQU_ACTION";
        public const string SAVE_EQU_CRE_Wo_ACTION = "SAVE_EQU_CRE_Wo_ACTION";
        public const string SCHEDULE_SELECTION = "SCHEDULE_SELECTION";
        public const string SEARCH_BY = "SEARCH_BY";
        public const string SEARCH_KEY = "SEARCH_KEY";
        public const string SEARCH_WORK_ORDER = "SEARCH_WORK_ORDER";
        public const string SEARCH_WORK_ORDER_EQUIPMENT = "SEARCH_WORK_ORDER_EQUIPMENT";
        public const string SELECT_FILE_FROM_LOCA_STORAGE_ONLY = "Please select a file from local storage only.";
        public const int SELECT_FILE_INSPECTION_RESULT = 10;
        public const int SELECT_FILE_MULTIPLE = 11;
        public const int SELECT_FILE_SINGLE_BACK = 1;
        public const int SELECT_FILE_SINGLE_FRONT = 0;
        public const string SERIAL_WO = "Serial #";
        public const string SERIALSCAN = "SERIALSCAN";
        public const string SERVICE_AREA = "SERVICE_AREA";
        public const string SERVICE_AREA_KEY = "SERVICE_AREA_KEY";
        public const string SESSION_ACTION = "SESSION_ACTION";
        public const string SETTINGS = "Settings";
        public const string SHOW_INCOMPLETEACTION_ACTION = "SHOW_INCOMPLETEACTION_ACTION";
        public const string SHOW_LOADER_ACTION = "SHOW_LOADER_ACTION";
        public const string SINGLE = "SINGLE";
        public const string SINGLE_BARCODE = "SINGLE_BARCODE";
        public const string SOMETHING_WENT_WRONG = "Something went wrong please try again..";
        public const string SORT_BY_PRIORITY = "SORT_BY_PRIORITY";
        public const string SORT_WORKORDER_LIST = "SORT_WORKORDER_LIST";
        public const string SPCECIFIC = "SPCECIFIC";
        public const string SPECIALITY = "SPECIALITY";
        public const string SPECIFIC_WO = "Specific";
        public const string STATUS = "STATUS";
        public const string STATUS_ACCEPTED = "Accepted";
        public const string STATUS_ALL = "All";
        public const string STATUS_ASSIGNED = "Assigned";
        public const string STATUS_COMPLETED = "Completed";
        public const string STATUS_END_DATE = "STATUS_END_DATE";
        public const string STATUS_ID = "STATUS_ID";
        public const string STATUS_INDEX = "STATUS_INDEX";
        public const string STATUS_NAME = "STATUS_NAME";
        public const string STATUS_SEQU = "STATUS_SEQU";
        public const string STATUS_START_DATE = "STATUS_START_DATE";
        public const string STATUS_WO = "Status";
        public const string STORAGE_LOCATION = "STORAGE_LOCATION";
        public const string SUB_ACTION = "SUB_ACTION";
        public const string SUCCESS = "success";
        public const string SUPPLIER = "SUPPLIER";
        public const string SURE_WANT_TO_BACK = "Are you sure you want to go back? The entered details will be lost.";
        public const string SYNC_INCOMPLETEACTION_ACTION = "SYNC_INCOMPLETEACTION_ACTION";
        public const string TALRIVIA = "TALRIVIA";
        public const string TEMP_WO = "Temp WO #:";
        public const string TEMP_WO_List = "Temp WO #";
        public const string TESTER_CONTROL = "TESTER_CONTROL";
        public const string TITLE_CREATE_NEW_WORK_ORDER = "Create New Work Order";
        public const string UDISCAN = "UDISCAN";
        public const string UPDATE_ADD_LABOUR_ACTION = "UPDATE_ADD_LABOUR_ACTION";
        public const string UPDATE_ADDITIONAL_ACTION = "UPDATE_ADDITIONAL_ACTION";
        public const string UPDATE_ADDITIONAL_FRAG = "UPDATE_ADDITIONAL_FRAG";
        public const string UPDATE_ASSET_ID = "UPDATE_ASSET_ID";
        public const string UPDATE_EQ_ID = "UPDATE_EQ_ID";
        public const string UPDATE_EQU_ACTION = "UPDATE_EQU_ACTION";
        public const string UPDATE_EQU_CRE_Wo_ACTION = "UPDATE_EQU_CRE_Wo_ACTION";
        public const string UPDATE_EQUIPMENT = "UPDATE_EQUIPMENT";
        public const string UPDATE_NAV_WORKORDER = "UPDATE_NAV_WORKORDER";
        public const string UPDATE_PERFORM_PM_ACTION = "UPDATE_PERFORM_PM_ACTION";
        public const string UPDATE_QUICK_CLOSE_ACTION = "UPDATE_QUICK_CLOSE_ACTION";
        public const string UPDATE_SERIAL_ID = "UPDATE_SERIAL_ID";
        public const string UPDATE_STATUS_COMPLETED_ACTION = "UPDATE_STATUS_COMPLETED_ACTION";
        public const string UPDATE_TASK_FAILURE_ACTION = "UPDATE_TASK_FAILURE_ACTION";
        public const string UPDATE_WO_ACTION = "UPDATE_WO_ACTION";
        public const string UPDATE_WO_FRAG = "UPDATE_WO_FRAG";
        public const string UPDATE_WORK_ORDER = "UPDATE_WORK_ORDER";
        public const string UPDATE_WORK_ORDER_SA = "UPDATE_WORK_ORDER_SA";
        public const string USER_PASS_EMPTY_MSG = "Please enter username and password.";
        public const string VALIDATION = "VALIDATION";
        public const string Version = "Version ";
        public const string WEB_SERVICE = "WEB_SERVICE";
        public const string WO = "WO #:";
        public const string WO_ACTION_TEXT = "WO_ACTION_TEXT";
        public const string WO_CODE = "WO_CODE";
        public const string WO_DELETE_ACTION = "WO_DELETE_ACTION";
        public const string WO_LIST = "WO #";
        public const string WO_NO = "WO_NO";
        public const string WO_STATUS_COMPLETED_ACTION = "WO_STATUS_COMPLETED_ACTION";
        public const string WOID = "WOID";
        public const string WORK_ORDERLIST = "WORK_ORDERLIST";
        public const string WORKOEDER = "Work Orders";
        public const string WORKORDER_ID = "WORKORDER_ID";
        public const string WOTYPE = "WOTYPE";
        public const string WOTYPE_ID = "WOTYPE_ID";
        public const int WRITE_FILE_REQUEST = 101;

        /// <summary>
        /// Folder that holds the zipped database backups and the log files.
        /// </summary>
        static string BackupFolder
        {
            get { return Android.OS.Environment.ExternalStorageDirectory.AbsolutePath + "/TALRIVIA_DataBase"; }
        }

        /// <summary>
        /// Parses a date typed or picked in Constants.DATE_FORMAT; an empty field gives DateTime.MinValue.
        /// </summary>
        public static DateTime GetOnlyDateFromString(this string date)
        {
            if (string.IsNullOrWhiteSpace(date))
            {
                return DateTime.MinValue;
            }
            DateTime result;
            if (DateTime.TryParseExact(date.Trim(), Constants.DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return result;
            }
            return DateTime.Parse(date.Trim(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Joins a date in Constants.DATE_FORMAT and a time in Constants.TIME_FORMAT; an empty
        /// time gives the date at midnight.
        /// </summary>
        public static DateTime GetDateFromString(string date, string time)
        {
            if (string.IsNullOrWhiteSpace(time))
            {
                return GetOnlyDateFromString(date);
            }
            DateTime result;
            if (DateTime.TryParseExact(date.Trim() + " " + time.Trim(), Constants.DATE_FORMAT + " " + Constants.TIME_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
            {
                return result;
            }
            return DateTime.Parse(date.Trim() + " " + time.Trim(), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Prefix written before an action text: the current date and time and the initials of
        /// the signed-in employee.
        /// </summary>
        public static string GetActionTextDefault()
        {
            string initials = AppPreferences.getInstance().getString(EMPLOYEE_INITIALS) ?? string.Empty;
            return DateTime.Now.ToString(Constants.DATE_FORMAT + " " + Constants.TIME_FORMAT, CultureInfo.InvariantCulture) + " - " + initials.Trim() + ":";
        }

        /// <summary>
        /// The app's version code from the package manager.
        /// </summary>
        public static string GetAndroidVersionCode()
        {
            var context = Application.Context;
            return context.PackageManager.GetPackageInfo(context.PackageName, Android.Content.PM.PackageInfoFlags.MetaData).VersionCode.ToString();
        }

        /// <summary>
        /// The image compression percentage chosen in the settings.
        /// </summary>
        public static int getcomressionLimit()
        {
            SettingsInfo settings = new SettingManager().GetSettings();
            return settings != null ? settings.CompressionPercentage : 0;
        }

        /// <summary>
        /// Reads an image file and returns it as Base64 JPEG. When compression is switched on in
        /// the settings, the quality drops by the chosen percentage.
        /// </summary>
        public static string resizeImage(string path)
        {
            byte[] bytes = File.ReadAllBytes(path);
            Bitmap bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
            if (bitmap == null)
            {
                return Convert.ToBase64String(bytes);
            }
            int quality = 100;
            if (AppPreferences.getInstance().GetBoolean(COMPRESSION_LIMIT))
            {
                quality = Math.Max(1, 100 - getcomressionLimit());
            }
            using (var stream = new MemoryStream())
            {
                bitmap.Compress(Bitmap.CompressFormat.Jpeg, quality, stream);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        /// <summary>
        /// Id of the service area currently selected in the settings, 0 when none is.
        /// </summary>
        public static int GetCurrentServiceArea()
        {
            Areas area = new SettingManager().GetSelectedArea();
            return area != null ? area.Id : 0;
        }

        /// <summary>
        /// Name of the service area currently selected in the settings, empty when none is.
        /// </summary>
        public static string GetCurrentServiceAreaName()
        {
            Areas area = new SettingManager().GetSelectedArea();
            return area != null && area.AreaName != null ? area.AreaName.Trim() : string.Empty;
        }

        public static int GetServiceAreaID(string serviceAreaName)
        {
            if (string.IsNullOrEmpty(serviceAreaName))
            {
                return 0;
            }
            Areas area = new SettingManager().GetAreas().FirstOrDefault(a => a.AreaName != null && a.AreaName.Trim() == serviceAreaName.Trim());
            return area != null ? area.Id : 0;
        }

        public static string GetServiceAreaName(int serviceAreaId)
        {
            Areas area = new SettingManager().GetAreas().FirstOrDefault(a => a.Id == serviceAreaId);
            return area != null && area.AreaName != null ? area.AreaName.Trim() : string.Empty;
        }

        /// <summary>
        /// The signed-in employee's profile.
        /// </summary>
        public static EmployeeInfo GetProfileDetails()
        {
            return new ProfileManager().GetProfileDetails();
        }

        public static bool IsTablet(Activity activity)
        {
            return (activity.Resources.Configuration.ScreenLayout & ScreenLayout.SizeMask) >= ScreenLayout.SizeLarge;
        }

        /// <summary>
        /// Appends a line to today's log file in the log folder that the settings screen zips
        /// and mails.
        /// </summary>
        public static void WriteLog(string message)
        {
            try
            {
                string folder = BackupFolder + "/EQ2AndroidLog/AndroidLog";
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, "Log_" + DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + ".txt"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + " " + message + System.Environment.NewLine);
            }
            catch (Exception ex)
            {
                Constants.PrintErrorMessage(ex);
            }
        }

        #region Database backup

        /// <summary>
        /// Whether the backup folder exists.
        /// </summary>
        public static bool checkifFolderExist()
        {
            return Directory.Exists(BackupFolder);
        }

        /// <summary>
        /// Hours since the newest backup in the folder was made; no backup counts as a day ago.
        /// </summary>
        public static int GetHourFromFile(string folderPath)
        {
            var newest = new DirectoryInfo(folderPath).GetFiles("*.zip").OrderByDescending(f => f.CreationTime).FirstOrDefault();
            return newest == null ? 24 : (int)(DateTime.Now - newest.CreationTime).TotalHours;
        }

        /// <summary>
        /// Deletes the backups that are more than seven days old.
        /// </summary>
        public static void KeepRecentSeven()
        {
            foreach (var file in new DirectoryInfo(BackupFolder).GetFiles("*.zip"))
            {
                if (file.CreationTime < DateTime.Now.AddDays(-7))
                {
                    file.Delete();
                }
            }
        }

        /// <summary>
        /// Number of backups in the folder.
        /// </summary>
        public static int NumberOfFolder()
        {
            return new DirectoryInfo(BackupFolder).GetFiles("*.zip").Length;
        }

        /// <summary>
        /// Name of a new backup: app version code and the current date and time.
        /// </summary>
        public static string NewBackupName()
        {
            return "TALRIVIA_" + GetAndroidVersionCode() + "_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Path of the app's database file, or of the backup folder.
        /// </summary>
        public static string GetLocalFilePath(bool backupFolder)
        {
            return backupFolder ? BackupFolder : Constants.DatabasePath;
        }

        #endregion
    }

    public enum PatternBy
    {
        WoNumber = 1,
        ControlNumber = 2,
        AssetNumber = 3
    }

    /// <summary>
    /// Active flag passed to the equipment lookup lists.
    /// </summary>
    public enum eEqIsActive
    {
        Active = 1
    }

    /// <summary>
    /// Selection state kept in KeyValData.isSelect: 1 is selected.
    /// </summary>
    public enum eRecordStatus
    {
        InActive = 0,
        Actived = 1
    }

    /// <summary>
    /// Minimum search text length before a list is filtered.
    /// </summary>
    public enum eSearchByChar
    {
        ThreeChars = 3
    }
}
