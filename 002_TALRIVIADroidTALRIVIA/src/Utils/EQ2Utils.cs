/*
 * Static helpers that read the app version name with a prefix, test a whole string against a Java
 * regular expression, and turn shifting on or off for a support-library BottomNavigationView
 * through reflection.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Widget;
using Com.Bumptech.Glide;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Models;
using Java.Lang.Reflect;
using Java.Util.Regex;
using System;
using System.Runtime.CompilerServices;
using Application = Android.App.Application;
using Uri = Android.Net.Uri;
using View = Android.Views.View;

namespace TALRIVIA.Droid.TALRIVIA.Utils
{
    public static class EQ2Utils
    {
        /// <summary>
        /// Returns AppConstants.Version followed by the package version name, or an empty string
        /// when the package lookup throws NameNotFoundException.
        /// </summary>
        public static string getVersionName(Activity activity)
        {
            String version = string.Empty;
            try
            {
                string v = activity.PackageManager.GetPackageInfo(activity.PackageName, PackageInfoFlags.MetaData).VersionName;
                string c = activity.PackageManager.GetPackageInfo(activity.PackageName, PackageInfoFlags.MetaData).VersionCode.ToString();
                version = AppConstants.Version + v;
            }
            catch (PackageManager.NameNotFoundException e)
            {
                Constants.PrintErrorMessage(e);
            }
            return version;
        }
        /// <summary>
        /// Matcher.Matches requires the whole input to match: the pattern [0-9]+ gives true for 123
        /// and false for a12.
        /// </summary>
        public static bool applyRegex(string regexPattern, string data)
        {
            Pattern pattern = Pattern.Compile(regexPattern);
            Matcher matcher = pattern.Matcher(data);
            return matcher.Matches();
        }
        /// <summary>
        /// Extension method that sets the private mShiftingMode field on the menu view by
        /// reflection, then sets each item's shifting mode, re-applies its checked state and
        /// refreshes the menu. Any exception, such as a missing field, is swallowed, and the
        /// changes made up to that point stay.
        /// </summary>
        public static void SetShiftMode(this BottomNavigationView bottomNavigationView, bool enableShiftMode, bool enableItemShiftMode)
        {
            try
            {
                // The menu view is expected as the first child; if it is anything else, the method
                // returns with nothing changed.
                var menuView = bottomNavigationView.GetChildAt(0) as Android.Support.Design.Internal.BottomNavigationMenuView;
                if (menuView == null)
                {
                    return;
                }

                Field shiftingMode = menuView.Class.GetDeclaredField("mShiftingMode");
                shiftingMode.Accessible = true;
                shiftingMode.SetBoolean(menuView, enableShiftMode);
                // Access is restored and the Java field handle is released once the value is set.
                shiftingMode.Accessible = false;
                shiftingMode.Dispose();

                for (int i = 0; i < menuView.ChildCount; i++)
                {
                    if (menuView.GetChildAt(i) is Android.Support.Design.Internal.BottomNavigationItemView item)
                    {
                        item.SetShiftingMode(enableItemShiftMode);
                        // set once again checked value, so view will be updated
                        item.SetChecked(item.ItemData.IsChecked);
                    }
                }
                menuView.UpdateMenuView();
            }
            catch (Exception)
            {

            }
        }
    }
}
