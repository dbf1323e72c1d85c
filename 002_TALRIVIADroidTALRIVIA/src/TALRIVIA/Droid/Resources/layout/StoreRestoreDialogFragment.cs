/*
 * Backs up the app's SQLite database into a backup folder on external storage as a zip archive,
 * and keeps the chosen retention-days value in app preferences. The Store button shows a blocking
 * progress overlay and runs StoreDatabaseToDevice on a worker thread. That method ensures the
 * backup root exists, then either calls CreateBackUP or asks the user first when seven or more
 * backups are counted. CreateBackUP copies the database file into a temporary time-named
 * subfolder, zips that subfolder into the root and deletes the subfolder. Answers from the custom
 * alert come back through onYes and onNo. The steps pass paths to each other through fields such
 * as pathToNewFolder, pathToSubFolder and destExact, so they must run in this order.
 */
using System;
using System.IO;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using Java.Nio.Channels;
using static Android.Widget.AdapterView;
using Environment = System.Environment;
using Exception = System.Exception;
using File = Java.IO.File;

namespace TALRIVIA.Droid.Resources.layout
{
    /// <summary>
    /// Implements IYesAlertNoListener so the CustomAlertDialogFragment raised by ShowPopUP, which
    /// gets this fragment as its target, can report the pressed button.
    /// </summary>
    public class StoreRestoreDialogFragment : Android.App.DialogFragment, IYesAlertNoListener
    {
        private Button btnStore;
        private ImageView btnCancel;
        private TextView store;
        private Spinner spRetention;
        private FrameLayout progressBarHolder;
        private string selectedFile;
        private string pathToNewFolder;
        private Button btnOpenFolder;
        /// <summary>
        /// Reassigned by copyAppDbToDownloadFolder to the copied file inside the subfolder and by
        /// Spinner_ItemSelected_Restore to a file in the backup root; it holds whichever ran last.
        /// </summary>
        public string destPath;
        private ArrayAdapter adapter;
        private Android.App.Dialog dialog;
        private bool isShowingDialog = false;
        private AlphaAnimation outAnimation;
        private AlphaAnimation inAnimation;
        private bool isfromrestore = false;
        /// <summary>
        /// Temporary folder created by copyAppDbToDownloadFolder; CreateBackUP zips it and then
        /// deletes it.
        /// </summary>
        private string pathToSubFolder;
        /// <summary>
        /// First set to the subfolder path by copyAppDbToDownloadFolder, then overwritten by
        /// CreateBackUP with the target zip path.
        /// </summary>
        private string destExact;
        private string _retensionDaysSelected;
        private int backupFolderCount = 0;

        /// <summary>
        /// Only the most recently started worker, from BtnStore_Click or onYes, is referenced here
        /// for OnDestroy.
        /// </summary>
        public System.Threading.ThreadStart settingThreadDelegate;
        public System.Threading.Thread settingThread;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // uri.fileurisecure error (only after Android 7.0 and above)
            StrictMode.VmPolicy.Builder builder = new StrictMode.VmPolicy.Builder();
            // The builder has no detection options set, so the built policy checks nothing and
            // replaces the process-wide VM policy.
            StrictMode.SetVmPolicy(builder.Build());

            ((MainActivity)Activity).HideSoftKeyboard();

        }
       
        public override void OnDestroy()
        {
            base.OnDestroy();
            // The null-conditional call covers the case where no backup was ever started; clearing
            // the delegate drops the reference to StoreMethod or the onYes lambda.
            settingThread?.Abort();
            settingThreadDelegate = null;
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.store_restore_dialog, container, false);
            // InitView must run before fnClick and setRetensionDays, because both use the view
            // fields it fills.
            InitView(view);
            fnClick();
            setRetensionDays();
            store.Text = "Internal Storage/TALRIVIA_Database";
            return view;
        }

        private void setRetensionDays()
        {

            // The handler is attached before the adapter and saved selection are set, so any
            // selection the spinner reports while it is set up is written straight back to
            // preferences.
            spRetention.ItemSelected += new EventHandler<ItemSelectedEventArgs>(spinner_ItemSelected);
            adapter = ArrayAdapter.CreateFromResource(
                    Activity, Resource.Array.retensiondays, Android.Resource.Layout.SimpleSpinnerItem);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spRetention.Adapter = adapter;
            _retensionDaysSelected = global::TALRIVIA.Droid.TALRIVIA.Classes.AppPreferences.getInstance().getString(AppConstants.RETENSION_PERIOD);

            if (!string.IsNullOrEmpty(_retensionDaysSelected))
            {
                // GetPosition matches the saved string against the retensiondays array entries; a
                // string not in the array gives -1.
                var position = adapter.GetPosition(_retensionDaysSelected);
                spRetention.SetSelection(position);
            }
        }

        void spinner_ItemSelected(object sender, ItemSelectedEventArgs e)
        {
            var spinner = (Spinner)sender;
            _retensionDaysSelected = spinner.GetItemAtPosition(e.Position).ToString();
            // Each selection is persisted at once under RETENSION_PERIOD, with no Save step.
            global::TALRIVIA.Droid.TALRIVIA.Classes.AppPreferences.getInstance().putString(AppConstants.RETENSION_PERIOD, _retensionDaysSelected);
        }

        private void fnClick()
        {
            btnStore.Click += BtnStore_Click;
            btnCancel.Click += BtnCancel_Click;
            btnOpenFolder.Click += BtnOpenFolder_Click;
        }

        private void BtnOpenFolder_Click(object sender, EventArgs e)
        {
            // Folder casing must match "TALRIVIA_DataBase" used for storing; the label set in
            // OnCreateView shows a different casing.
            var dir = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath + "/" + "TALRIVIA_DataBase";
            Android.Net.Uri selectedUri = Android.Net.Uri.Parse(dir);
            Android.Content.Intent intent = new Android.Content.Intent(Android.Content.Intent.ActionGetContent);
            intent.SetDataAndType(selectedUri, "*/*");
            this.StartActivity(intent);
        }

        private void BtnStore_Click(object sender, EventArgs e)
        {
            // The overlay and the NotTouchable window flag go up before the worker starts, so no
            // further taps reach the activity while the backup runs.
            ShowProgressBar(true);
            // File copying and zipping block, so they run on a separate thread; every UI change
            // they make goes through RunOnUiThread.
            settingThreadDelegate = new System.Threading.ThreadStart(StoreMethod);
            settingThread = new System.Threading.Thread(settingThreadDelegate);
            settingThread.Start();
        }

        private void StoreMethod()
        {
            StoreDatabaseToDevice();

            // When seven or more backups exist, StoreDatabaseToDevice returns right after posting
            // the alert, and this call removes the overlay and touch block so the user can answer
            // it.
            ShowProgressBar(false);
        }

        /// <summary>
        /// Either direction swaps in a 100 ms alpha animation and toggles visibility and the
        /// NotTouchable flag. Repeated calls are harmless, since hiding twice just reapplies Gone.
        /// Only exceptions thrown while posting are caught, for example when Activity is null after
        /// detach; errors inside the lambda happen later on the UI thread, outside this try.
        /// </summary>
        public void ShowProgressBar(bool show)
        {
            try
            {
                Activity.RunOnUiThread(() =>
                {
                    if (show == true)
                    {
                        isShowingDialog = true;

                        this.inAnimation = new AlphaAnimation(0f, 1f)
                        {
                            Duration = 100
                        };

                        this.progressBarHolder.Animation = inAnimation;
                        this.progressBarHolder.Visibility = ViewStates.Visible;

                        this.Activity.Window.SetFlags(
                            WindowManagerFlags.NotTouchable, WindowManagerFlags.NotTouchable);
                    }
                    else
                    {
                        isShowingDialog = false;

                        outAnimation = new AlphaAnimation(1f, 0f)
                        {
                            Duration = 100
                        };

                        this.progressBarHolder.Animation = outAnimation;
                        this.progressBarHolder.Visibility = ViewStates.Gone;
                        this.Activity.Window.ClearFlags(WindowManagerFlags.NotTouchable);
                    }
                });
            }
            catch (Exception e)
            {

            }
        }

        private void StoreDatabaseToDevice()
        {
            // Paired with the CloseOpenConnection(true) call at the end; the catch below means
            // that second call is reached whether or not the backup throws.
            global::TALRIVIA.Common.Constants.CloseOpenConnection(false);
            try
            {
                // The trailing slash makes later joins contain a doubled separator, such as root +
                // "/" + "10:15:30"; both Java File and System.IO read it as a single separator.
                pathToNewFolder = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath + "/TALRIVIA_DataBase" + "/";
                File folderPathFile = new File(pathToNewFolder);
                File myDir = new File(pathToNewFolder);
                if (myDir.Exists())
                {
                    // Even when the directory exists, the backup proceeds only if
                    // AppConstants.checkifFolderExist returns true; otherwise the error alert is
                    // shown.
                    bool isFolderExist = AppConstants.checkifFolderExist();
                    if (isFolderExist == true)
                    {
                        // If there are already 7 backups, ask before deleting the oldest one; otherwise create a new backup.
                        AppConstants.KeepRecentSeven();
                        backupFolderCount = AppConstants.NumberOfFolder();
                        // The two branches cover every count: for example 7 gives the confirmation
                        // alert, whose RETENSION_PERIOD action makes onYes delete the oldest zip,
                        // and 6 backs up immediately.
                        if (backupFolderCount >= 7)
                        {
                            // show a dialog
                            ShowPopUP("Only 7 Backups are allowed.This will delete your Previous Backup.", AppConstants.RETENSION_PERIOD);
                        }
                        else if (backupFolderCount <= 6)
                        {
                            CreateBackUP();
                        }
                    }
                    else
                    {
                        // Folder is not Created so handle the issue here
                        ShowProgressBar(false);
                        ShowPopUP("Someting went wrong while taking backup file.", AppConstants.NONE_ACTION);
                    }
                }
                else if (!myDir.Exists())
                {
                    // Folder doesnot Exist and create a folder and then do a store
                    System.IO.Directory.CreateDirectory(pathToNewFolder);
                    // A freshly created root has no earlier backups, so the count check is
                    // skipped.
                    CreateBackUP();
                }
            }
            catch (Exception e)
            {
                // Hides the overlay before the alert so the alert can be tapped; StoreMethod hides
                // it again afterwards, which is harmless.
                ShowProgressBar(false);
                ShowPopUP("Someting went wrong while taking backup file.", AppConstants.NONE_ACTION);
                global::TALRIVIA.Common.Constants.PrintErrorMessage(e);
            }
            global::TALRIVIA.Common.Constants.CloseOpenConnection(true);
        }

        /// <summary>
        /// Runs on a worker thread, from StoreMethod or the onYes lambda, and requires
        /// pathToNewFolder to already hold the backup root.
        /// </summary>
        private void CreateBackUP()
        {
            try
            {
                // The one name serves as both the copied file name and the zip name: if
                // NewBackupName returns N, the data goes to root/hh:mm:ss/N and then into
                // root/N.zip.
                string currentDate = AppConstants.NewBackupName();
                bool isFolderCopied = copyAppDbToDownloadFolder("TALRIVIA_Database.sqlite", currentDate);
                if (isFolderCopied == true)
                {
                    destExact = pathToNewFolder + "/" + currentDate + ".zip";
                    // CreateFromDirectory throws if the zip already exists; ZipFolder turns that
                    // into false and shows its own error alert.
                    bool isFolderZipped = ZipFolder(pathToSubFolder, destExact);
                    // The subfolder is removed whether or not zipping worked, so on success only
                    // the zip stays in the root.
                    if (System.IO.Directory.Exists(pathToSubFolder))
                    {
                        System.IO.Directory.Delete(pathToSubFolder, true);
                    }
                    ShowProgressBar(false);
                    // A failed zip was already reported by ZipFolder; a failed copy shows nothing
                    // here, and the caller still hides the overlay.
                    if (isFolderZipped == true)
                    {
                        ShowPopUP("Backup stored successfully.", AppConstants.NONE_ACTION);
                    }
                }
            }
            catch (Exception e)
            {
                ShowProgressBar(false);
                ShowPopUP("Someting went wrong while taking backup file.", AppConstants.NONE_ACTION);
                global::TALRIVIA.Common.Constants.PrintErrorMessage(e);
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        private void Spinner_ItemSelected_Restore(object sender, ItemSelectedEventArgs e)
        {
            var spinner = (Spinner)sender;
            selectedFile = string.Format("{0}", spinner.GetItemAtPosition(e.Position));
            pathToNewFolder = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath + "/TALRIVIA_DataBase";

            destPath = System.IO.Path.Combine(pathToNewFolder, selectedFile);
            global::TALRIVIA.Droid.TALRIVIA.Classes.AppPreferences.getInstance().putString(AppConstants.RESTORE_DATABASE_PATH, destPath);
            if (isfromrestore == true)
            {
                copyAppDbToDownloadFolder("TALRIVIA_Database.sqlite", destPath);
            }
            isfromrestore = false;
        }

        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            RelativeLayout rootLayout = new RelativeLayout(Activity);
            RelativeLayout.LayoutParams rootLayoutParams = new RelativeLayout.LayoutParams(
                    RelativeLayout.LayoutParams.MatchParent,
                    RelativeLayout.LayoutParams.MatchParent);
            rootLayoutParams.AddRule(LayoutRules.AlignParentBottom);
            rootLayout.LayoutParameters = rootLayoutParams;

            // NoTitle must be requested before SetContentView, because Android rejects window
            // feature requests once content has been added.
            dialog = base.OnCreateDialog(savedInstanceState);
            //Remove default title bar. 
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            //This sets the width and height to match parent. 
            dialog.SetContentView(rootLayout);

            return dialog;

        }

        /// <summary>
        /// Returns true only when the whole copy completes; any exception is logged and turned into
        /// false. The subfolder name uses the 12-hour "hh:mm:ss" format, so 3:07:09 AM and 3:07:09
        /// PM both give 03:07:09.
        /// </summary>
        public bool copyAppDbToDownloadFolder(string sourceDbFileName, string destDbFileName)
        {

            try
            {  //folderpath adds new Folder
                pathToSubFolder = pathToNewFolder + "/" + DateTime.Now.ToString("hh:mm:ss");


                destExact = pathToSubFolder;

                System.IO.Directory.CreateDirectory(pathToSubFolder);

                destPath = System.IO.Path.Combine(pathToSubFolder, destDbFileName);
                File destFile = new File(destPath);
                // An existing file with this name is kept, and the output stream below then
                // overwrites its contents.
                if (!destFile.Exists())
                {
                    destFile.CreateNewFile();
                }

                String sourcePath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                String sourceFile = Path.Combine(sourcePath, sourceDbFileName);

                // The bytes that are copied come from the path returned by
                // AppConstants.GetLocalFilePath(false).
                String localPath = AppConstants.GetLocalFilePath(false);
                FileChannel src = new Java.IO.FileInputStream(localPath).Channel;
                FileChannel dst = new Java.IO.FileOutputStream(destFile).Channel;
                // Copies src.Size() bytes, read from the source channel's current position, into
                // the destination starting at offset 0.
                dst.TransferFrom(src, 0, src.Size());
                src.Close();
                dst.Close();

                return true;
            }
            catch (Exception e)
            {
                global::TALRIVIA.Common.Constants.PrintErrorMessage(e);
                return false;
            }
        }

        /// <summary>
        /// Zips the contents of inputFolderPath, without the folder itself as a top-level entry. On
        /// failure it logs, hides the overlay and shows the error alert, so callers only need to
        /// act on true.
        /// </summary>
        private bool ZipFolder(string inputFolderPath, string outZipPath)
        {
            try
            {

                System.IO.Compression.ZipFile.CreateFromDirectory(inputFolderPath, outZipPath);
                return true;
            }
            catch (Exception e)
            {
                global::TALRIVIA.Common.Constants.PrintErrorMessage(e);
                ShowProgressBar(false);
                ShowPopUP("Someting went wrong while taking backup file.", AppConstants.NONE_ACTION);
                return false;
            }
        }

        /// <summary>
        /// btnCancel is an ImageView, yet fnClick wires its Click just like the two buttons.
        /// </summary>
        private void InitView(View view)
        {
            btnStore = view.FindViewById<Button>(Resource.Id.btnStore);
            btnOpenFolder = view.FindViewById<Button>(Resource.Id.btnOpenFolder);
            btnCancel = view.FindViewById<ImageView>(Resource.Id.cancel);
            store = view.FindViewById<TextView>(Resource.Id.storeMsg);
            spRetention = view.FindViewById<Spinner>(Resource.Id.spStoreRetentionDays);
            progressBarHolder = view.FindViewById<FrameLayout>(Resource.Id.progressBarHolder);
        }

        /// <summary>
        /// Posts to the UI thread because worker threads call it. The action string goes into the
        /// alert's arguments and comes back to onYes, which branches on it. The target fragment
        /// with request code 1 links the alert to this listener, and Cancelable false forces a
        /// button press.
        /// </summary>
        private void ShowPopUP(String name, String action)
        {
            Activity.RunOnUiThread(() =>
            {
                var bundle = new Bundle();
                bundle.PutString(AppConstants.ALERT_TITLE, name);
                bundle.PutString(AppConstants.ACTION, action);
                bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
                bundle.PutBoolean(AppConstants.IS_CANCLE_BUTTON_SELECTED, true);
                var transaction = FragmentManager.BeginTransaction();
                global::TALRIVIA.Droid.TALRIVIA.Fragments.CustomAlertDialogFragment dialog = new global::TALRIVIA.Droid.TALRIVIA.Fragments.CustomAlertDialogFragment { Arguments = bundle };
                dialog.SetTargetFragment(this, 1);
                dialog.Cancelable = false;
                dialog.Show(transaction, "custom_dilog_fragment");
            });
        }
        /// <summary>
        /// RETENSION_PERIOD comes only from the seven-backup alert and triggers deleting the oldest
        /// zip and then a new backup; NONE_ACTION comes from the result and error alerts and closes
        /// this dialog. Any other action is ignored.
        /// </summary>
        public void onYes(string action, string subAction, int pos)
        {
            if (action.Equals(AppConstants.RETENSION_PERIOD))
            {
                var directory = new DirectoryInfo(pathToNewFolder);
                // GetExtension applied to the extension string returns it unchanged, for example
                // ".zip". First throws InvalidOperationException when the root holds no zip.
                // pathToNewFolder is still the root set by StoreDatabaseToDevice.
                var myFile = (from f in directory.GetFileSystemInfos()
                              where Path.GetExtension(f.Extension) == ".zip"
                              orderby f.CreationTime
                              select f).First();
                System.IO.File.Delete(myFile.FullName);
                // onYes is called from the alert dialog on the UI thread, so CreateBackUP runs on a
                // worker thread with the connection closed, as in StoreDatabaseToDevice.
                ShowProgressBar(true);
                settingThreadDelegate = new System.Threading.ThreadStart(() =>
                {
                    global::TALRIVIA.Common.Constants.CloseOpenConnection(false);
                    try
                    {
                        CreateBackUP();
                    }
                    finally
                    {
                        global::TALRIVIA.Common.Constants.CloseOpenConnection(true);
                    }
                    // CreateBackUP catches its own exceptions, so the overlay is hidden after a
                    // failed backup as well.
                    ShowProgressBar(false);
                });
                settingThread = new System.Threading.Thread(settingThreadDelegate);
                settingThread.Start();

            }
            else if (action.Equals(AppConstants.NONE_ACTION))
            {
                Dismiss();
            }
        }

        /// <summary>
        /// Declining the seven-backup alert leaves this dialog open with no backup made;
        /// StoreMethod has already removed the overlay.
        /// </summary>
        public void onNo(string action, string subAction)
        {
        }
    }
}
