/*
 * Receives an alarm broadcast, schedules the same alarm again for one minute later, and copies the
 * app's SQLite database into a timestamped file in a TALRIVIA_DataBase folder on external storage.
 * Each receipt schedules the next one, so the cycle keeps running. A copy failure is logged in
 * OnReceive and does not stop the rescheduling, which has already happened by then.
 */
using Android.App;
using Android.Content;
using Android.Widget;
using System;
using Environment = Android.OS.Environment;
using Uri = Android.Net.Uri;

namespace TALRIVIA.Droid.TALRIVIA.Classes
{
    [BroadcastReceiver(Enabled = true)]
    class RepeatingAlarm : BroadcastReceiver
    {

        private string fileDate;
        private string fileTime;
        public override void OnReceive(Context context, Intent intent)
        {
            Intent i = new Intent(context, typeof(RepeatingAlarm));
            // Wraps the intent that was just received, so the next alarm sends that same broadcast
            // again.
            PendingIntent pi = PendingIntent.GetBroadcast(context, 0, intent, 0);

            AlarmManager am = (AlarmManager)Application.Context.GetSystemService(Context.AlarmService);
            // 60000 ms is one minute of elapsed time since boot. The wakeup type and
            // AllowWhileIdle let the alarm fire while the device sleeps or dozes.
            am.SetExactAndAllowWhileIdle(AlarmType.ElapsedRealtimeWakeup, Android.OS.SystemClock.ElapsedRealtime() + 60000, pi);

            try
            {
                CreateBackUpDirectory();
            }
            catch (Exception ex)
            {
                global::TALRIVIA.Common.Constants.PrintErrorMessage(ex);
            }

            Toast.MakeText(context, "repeating_received and after 15s another alarm will be fired", ToastLength.Short).Show();
        }

        private void CreateBackUpDirectory()
        {
            fileDate = "yyyy-MM-dd";
            fileTime = "hh:mm";

            string AndroidVersion = AppCommonData.AppConstants.GetAndroidVersionCode();
            // The name joins TALRIVIA_, the version code, the date and an hh:mm time. The hh
            // pattern is 12-hour, so runs at 09:05 and 21:05 on the same day produce the same
            // name.
            string strDbName = "TALRIVIA_" + AndroidVersion + "_" + DateTime.Now.ToString(fileDate + "_" + fileTime) + ".sqlite";


            string dirpath = Environment.ExternalStorageDirectory.AbsolutePath + "/TALRIVIA_DataBase";
            //write the files now
            bool success = copyAppDbToDownloadFolder("TALRIVIA_Database.sqlite", strDbName);


        }

        public bool copyAppDbToDownloadFolder(string sourceDbFileName, string destDbFileName)
        {

            // set the path where the database copy is saved
            string dest_folder_path = Android.OS.Environment.ExternalStorageDirectory.AbsolutePath + "/TALRIVIA_DataBase";

            //create folder 
            System.IO.Directory.CreateDirectory(dest_folder_path);

            // set the full path (folder + database name)
            string destination_file_path = System.IO.Path.Combine(dest_folder_path, destDbFileName);

            // create the new empty file we are going to copy to
            Java.IO.File file = new Java.IO.File(destination_file_path);

            // If a file with that name exists it is kept, and the output stream then truncates it,
            // so the newest copy replaces it.
            if (!file.Exists())
            {
                file.CreateNewFile();
            }

            //get the path of the data folder inside the application files
            string app_db_folder_path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            // set the path + name of the initial database that is in the application folder
            string app_db_path = System.IO.Path.Combine(app_db_folder_path, sourceDbFileName);

            // The bytes are read from this path, not from the file name passed in.
            string dbPath = global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants.GetLocalFilePath(false);

            var source = new Java.IO.FileInputStream(dbPath).Channel;
            var destination = new Java.IO.FileOutputStream(file).Channel;
            // Copies the whole source from position 0 in one transfer. Exceptions here reach the
            // catch in OnReceive.
            destination.TransferFrom(source, 0, source.Size());

            source.Close();
            destination.Close();

            return true;


        }

        private static void zipFolder(string inputFolderPath, string outZipPath)
        {
            try
            {
                // CreateFromDirectory throws if outZipPath already exists, and the catch only logs
                // the error.
                System.IO.Compression.ZipFile.CreateFromDirectory(inputFolderPath, outZipPath);

            }
            catch (Exception ex)
            {
                global::TALRIVIA.Common.Constants.PrintErrorMessage(ex);
            }
        }
    }
}
