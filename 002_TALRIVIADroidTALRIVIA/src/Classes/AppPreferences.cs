/*
 * Wraps the app's default SharedPreferences in one shared instance that callers fetch through
 * getInstance and then read or write by key. Every write runs doEdit, then the put or remove, then
 * doCommit, which commits synchronously and drops the editor so the next write starts with a fresh
 * one. Reads go straight to the preferences and return null for strings, 0 for ints and false for
 * booleans when a key is missing. The named put and get pairs store plain strings or ints under
 * whatever key the caller passes.
 */
using Android.App;
using Android.Content;
using Android.Preferences;

namespace TALRIVIA.Droid.TALRIVIA.Classes
{
    public class AppPreferences
    {
        /// <summary>
        /// Created lazily and shared by both getInstance overloads.
        /// </summary>
        private static AppPreferences sSharedPrefs;
        private ISharedPreferences EQ2SharedPrefs;
        public Context Context;
        /// <summary>
        /// Holds the editor between doEdit and doCommit, and is null after each commit until the
        /// next write asks for one.
        /// </summary>
        private ISharedPreferencesEditor EQ2PrefsEditor;
        private Context mContext;
        public static string sortKey = string.Empty;

        /// <summary>
        /// The instance is built from Application.Context rather than the passed context, so every
        /// caller shares the same application-level preferences.
        /// </summary>
        public
         static AppPreferences getInstance(Context context)
        {
            if (sSharedPrefs == null)
            {
                sSharedPrefs = new AppPreferences(Application.Context);
            }

            return sSharedPrefs;
        }


        public static AppPreferences getInstance()
        {
            if (sSharedPrefs != null)
            {
                return sSharedPrefs;
            }

            if (sSharedPrefs == null)
            {
                sSharedPrefs = new AppPreferences(Application.Context);
            }

            return sSharedPrefs;
        }

        /// <summary>
        /// Opens the default preferences for the context and prepares a first editor, which the
        /// first write uses before doCommit clears it.
        /// </summary>
        public AppPreferences(Context context)
        {
            this.mContext = context;
            EQ2SharedPrefs = PreferenceManager.GetDefaultSharedPreferences(this.mContext);
            EQ2PrefsEditor = EQ2SharedPrefs.Edit();

        }

        public void putString(string key, string val)
        {
            doEdit();

            EQ2PrefsEditor.PutString(key, val);
            doCommit();

        }

        public void putInt(string key, int val)
        {

            doEdit();

            EQ2PrefsEditor.PutInt(key, val);
            doCommit();

        }

        public void PutBoolean(string key, bool val)
        {

            doEdit();

            EQ2PrefsEditor.PutBoolean(key, val);
            doCommit();

        }

        public bool GetBoolean(string key)
        {
            return EQ2SharedPrefs.GetBoolean(key, false);
        }

        public string getString(string key)
        {
            return EQ2SharedPrefs.GetString(key, null);
        }

        public string getStringAction(string key)
        {
            return EQ2SharedPrefs.GetString(key, null);
        }

        public void putStringAction(string key, string val)
        {
            doEdit();
            EQ2PrefsEditor.PutString(key, val);
            doCommit();
        }

        /// <summary>
        /// The removal is committed at once on the editor, and doCommit then commits once more and
        /// clears the field.
        /// </summary>
        public void RemoveActionString(string key)
        {
            doEdit();
            EQ2PrefsEditor.Remove(key).Commit();
            doCommit();
        }


        public void RemoveInt(string key)
        {
            doEdit();
            EQ2PrefsEditor.Remove(key).Commit();
            doCommit();
        }


        public void putUpdateEquipmentId(string key, string val)
        {
            doEdit();

            EQ2PrefsEditor.PutString(key, val);
            doCommit();

        }

        public string getUpdateEquipmentId(string key)
        {
            return EQ2SharedPrefs.GetString(key, null);
        }

        public string getUpdateEqSerailId(string key)
        {
            return EQ2SharedPrefs.GetString(key, null);
        }

        public void putUpdateEqSerialId(string key, string val)
        {
            doEdit();

            EQ2PrefsEditor.PutString(key, val);
            doCommit();

        }

        public string GetFirebaseToken(string key)
        {
            return EQ2SharedPrefs.GetString(key, null);
        }

        public void PutFirebaseToken(string key, string val)
        {
            doEdit();

            EQ2PrefsEditor.PutString(key, val);
            doCommit();

        }


        public int GetTimerCount(string key)
        {
            return EQ2SharedPrefs.GetInt(key, 0);
        }

        public void PutTimerCount(string key, int val)
        {
            doEdit();

            EQ2PrefsEditor.PutInt(key, val);
            doCommit();

        }


        public int getInt(string key)
        {

            return EQ2SharedPrefs.GetInt(key, 0);

        }

        /// <summary>
        /// Commit writes to storage before returning. Setting the editor to null makes doEdit fetch
        /// a new one, so a later write does not reuse a committed editor.
        /// </summary>
        private void doCommit()
        {
            if (EQ2PrefsEditor != null)
            {
                EQ2PrefsEditor.Commit();
                EQ2PrefsEditor = null;
            }

        }

        private void doEdit()
        {
            if (EQ2PrefsEditor == null)
            {
                EQ2PrefsEditor = EQ2SharedPrefs.Edit();
            }

        }

        /// <summary>
        /// Deletes only the stored sort list key and leaves other preferences in place.
        /// </summary>
        public void ClearSortList()
        {

            doEdit();
            EQ2PrefsEditor.Remove(AppCommonData.AppConstants.SORT_WORKORDER_LIST);
            doCommit();
        }


        public void ClearConfigationChartList()
        {

            doEdit();
            EQ2PrefsEditor.Remove(AppCommonData.AppConstants.CHECKLIST_CONFIGATION_CHART);
            doCommit();
        }



        /// <summary>
        /// Removes every key in the default preferences file and commits.
        /// </summary>
        public void clear()
        {

            doEdit();
            EQ2PrefsEditor.Clear().Commit();
            doCommit();

        }

    }
}
