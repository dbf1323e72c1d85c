using System.Threading.Tasks;
using Android.Content;
using Android.Support.Design.Widget;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Models;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.Equipment
{
    public partial class UpdateEquipmentFragment
    {
        #region Gallery picks

        /// <summary>
        /// Inspection-result photos picked together in the gallery, added one by one.
        /// </summary>
        async Task InspectionResult_multiple(ClipData clipData)
        {
            for (int i = 0; i < clipData.ItemCount; i++)
            {
                string itemPath = GetActualPathFromFile(clipData.GetItemAt(i).Uri);
                if (!string.IsNullOrEmpty(itemPath))
                {
                    await Photo_InspectionResult(itemPath);
                }
            }
        }

        /// <summary>
        /// Attachments picked together in the gallery, added one by one.
        /// </summary>
        async Task Multiple(ClipData clipData)
        {
            for (int i = 0; i < clipData.ItemCount; i++)
            {
                string itemPath = GetActualPathFromFile(clipData.GetItemAt(i).Uri);
                if (!string.IsNullOrEmpty(itemPath))
                {
                    await Photo_multiple(itemPath);
                }
            }
        }

        /// <summary>
        /// Front panel image picked in the gallery. A file that is not on the device clears the
        /// front panel image.
        /// </summary>
        async Task Single_front(Android.Net.Uri uri)
        {
            imgFrontPanel = new EQImage();
            path = GetActualPathFromFile(uri);
            if (!string.IsNullOrEmpty(path))
            {
                await Photo_single_front(path);
            }
            else
            {
                Activity.RunOnUiThread(() => { Snackbar.Make(rlMain, AppConstants.SELECT_FILE_FROM_LOCA_STORAGE_ONLY, Snackbar.LengthShort).Show(); });
                imgFrontPanel = null;
            }
        }

        /// <summary>
        /// Back panel image picked in the gallery; only the first item counts.
        /// </summary>
        async Task Single_back(ClipData clipData)
        {
            imgBackPanel = new EQImage();
            path = GetActualPathFromFile(clipData.GetItemAt(0).Uri);
            if (!string.IsNullOrEmpty(path))
            {
                await Photo_single_back(path);
            }
            else
            {
                Activity.RunOnUiThread(() => { Snackbar.Make(rlMain, AppConstants.SELECT_FILE_FROM_LOCA_STORAGE_ONLY, Snackbar.LengthShort).Show(); });
                imgBackPanel = null;
            }
        }

        /// <summary>
        /// Back panel image from a file path already resolved; imgBackPanel is set by the caller.
        /// </summary>
        async Task SingleBackFromPath(string path)
        {
            await Photo_single_back(path);
        }

        #endregion
    }
}
