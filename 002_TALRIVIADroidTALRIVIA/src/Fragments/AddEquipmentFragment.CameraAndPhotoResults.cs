/*
 * Handles the results of camera and gallery picks for equipment images. Each handler shows a
 * loader, awaits an overload that processes the image named by the shared path field, refreshes a
 * list and then hides the loader. All view work goes through Activity.RunOnUiThread, so the
 * awaited processing may resume off the UI thread while the views are still touched on it. The
 * path field must be set before these handlers run, and Photo_raw is the only one that checks it.
 */
using System;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.Content;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.Models;
using Java.IO;
using Newtonsoft.Json;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    public partial class AddEquipmentFragment : Fragment, SendDataFromDialogListener, View.IOnLongClickListener, SendAttachmentToFragListener, IYesAlertNoListener, IMultiSelectAlertListner, IGetActionDescription
    {
        private async Task Camera_single_front_result()
        {
            Activity.RunOnUiThread(() => StartLoader(true));
            await Camera_single_front();
            // The list is refreshed before the loader stops, so the spinner stays up while the
            // newly added image is drawn.
            Activity.RunOnUiThread(() => DisplayRecylerView());
            Activity.RunOnUiThread(() => StopLoader());
        }
        private async Task Camera_single_back_result()
        {
            Activity.RunOnUiThread(() => StartLoader(true));
            await Camera_single_back();
            Activity.RunOnUiThread(() => DisplayRecylerView());
            Activity.RunOnUiThread(() => StopLoader());
        }
        private async Task Photo_single_front_result()
        {
            Activity.RunOnUiThread(() => StartLoader(true));
            await Photo_single_front(path);
            Activity.RunOnUiThread(() => DisplayRecylerView());
            Activity.RunOnUiThread(() => StopLoader());
        }
        private async Task Photo_single_back_result()
        {
            Activity.RunOnUiThread(() => StartLoader(true));
            await Photo_single_back(path);
            Activity.RunOnUiThread(() => DisplayRecylerView());
            Activity.RunOnUiThread(() => StopLoader());
        }

        private async Task Photo_raw(Intent data)
        {
            var selectedImageUri = data.Data;
            // A new back-panel image replaces whatever was held before, before the path is
            // checked.
            imgBackPanel = new EQImage();
            if (!string.IsNullOrEmpty(path))
            {
                Activity.RunOnUiThread(() => StartLoader(true));
                await Photo_single_back(path);
                Activity.RunOnUiThread(() => DisplayRecylerView());
                Activity.RunOnUiThread(() => StopLoader());
              
            }
            else
            {
                // With no local path, the user is told to pick a file from local storage, and both
                // panel images are cleared so neither keeps a partly set value.
                Snackbar.Make(rlMain, AppConstants.SELECT_FILE_FROM_LOCA_STORAGE_ONLY, Snackbar.LengthShort).Show();
                imgFrontPanel = null;
                imgBackPanel = null;
            }
        }
        private async Task Photo_InspectionResult()
        {
            Activity.RunOnUiThread(() => StartLoader(true));
            await Photo_InspectionResult(path);
            // Inspection-result photos have their own adapter, so only that adapter is notified
            // rather than the main list being redrawn.
            Activity.RunOnUiThread(() => adapterInspectionResult.NotifyDataSetChanged());
            Activity.RunOnUiThread(() => StopLoader());

        }
        private async Task Photo_multiple(Intent data)
        {
            Activity.RunOnUiThread(() => StartLoader(true));
            // The string overload does the processing; this wrapper only adds the loader and the
            // refresh around it.
            await Photo_multiple(path);
            Activity.RunOnUiThread(() => DisplayRecylerView());
            Activity.RunOnUiThread(() => StopLoader());

        }
    }
}
