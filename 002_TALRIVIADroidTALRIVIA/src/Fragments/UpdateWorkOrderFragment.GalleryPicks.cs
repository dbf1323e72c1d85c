using System.Threading.Tasks;
using Android.Content;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    public partial class UpdateWorkOrderFragment
    {
        #region Gallery picks

        /// <summary>
        /// Attachments picked together in the gallery, added one by one.
        /// </summary>
        private async Task Photo_multiple(ClipData clipData)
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
        /// Attachments picked together for another request; the picked items come in ClipData.
        /// </summary>
        private async Task PickPhoto_multiple(Intent data)
        {
            await Photo_multiple(data.ClipData);
        }

        /// <summary>
        /// One attachment picked in the gallery.
        /// </summary>
        private async Task SelectAndUpload(Android.Net.Uri uri)
        {
            string itemPath = GetActualPathFromFile(uri);
            if (!string.IsNullOrEmpty(itemPath))
            {
                await Photo_multiple(itemPath);
            }
            else
            {
                Activity.RunOnUiThread(() => ShowAlertMessage(AppConstants.SELECT_FILE_FROM_LOCA_STORAGE_ONLY));
            }
        }

        #endregion
    }
}
