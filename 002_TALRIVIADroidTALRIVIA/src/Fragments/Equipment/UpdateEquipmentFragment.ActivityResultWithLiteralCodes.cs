/*
 * Handles the results of gallery picks and camera captures for the equipment update screen,
 * routing each result by its numeric request code to one of four upload flows. Codes 10 and 11
 * accept either several picked items (ClipData) or a single one. Codes 0 and 1 fill the front and
 * back images. Each upload runs inside Task.Run and awaits a helper with a local file path from
 * GetActualPathFromFile, while view changes go through RunOnUiThread. The fields path,
 * objAttachment, imgFrontPanel and imgBackPanel are overwritten here, and when no Data is
 * returned, the capture flows use whatever path already held.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Text;
using Android.Views;
using Android.Widget;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.Models;
using Newtonsoft.Json;
using SignaturePad;
using Uri = Android.Net.Uri;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.Equipment
{
    public partial class UpdateEquipmentFragment : Android.App.Fragment, IYesAlertNoListener, View.IOnLongClickListener,
        SendDataFromDialogListener, IGetActionDescription, IMultiSelectAlertListner,
        SendAttachmentToFragListener
    {
        #region OnActivityResult

        /// <summary>
        /// Being async void, this returns to Android at its first incomplete await; the rest
        /// finishes later on whatever thread resumes it, so the lifecycle does not wait for any
        /// upload.
        /// </summary>
        public override async void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // The base call runs first and on every result, including cancelled ones and codes
            // this method ignores.
            base.OnActivityResult(requestCode, resultCode, data);
            // A cancelled pick or capture does nothing here, and unknown request codes fall
            // through all branches without effect.
            if (resultCode == Android.App.Result.Ok)
            {
                // Activity is null once the fragment is detached, so nothing starts without it. A
                // step that ends after the user has left drops its view change (Activity?.).
                if (Activity != null)
                {
                    // ClipData is set when the picker returned several items; it is null for a
                    // single pick, a capture, or a null Intent.
                    ClipData clipData = data?.ClipData;
                    // Code 10 uploads through Photo_InspectionResult and refreshes
                    // adapterInspectionResult after each file.
                    if (requestCode == 10)
                    {
                        if (clipData != null)
                        {
                            // Task.Run moves the loop off the UI thread, which is why every view
                            // change below is posted back with RunOnUiThread.
                            await Task.Run(async () =>
                            {
                                // Items are processed one at a time in order, each upload awaited
                                // before the next starts. With three picks, the progress bar is
                                // shown and hidden three times and path ends holding the third
                                // file.
                                for (int i = 0; i < clipData.ItemCount; i++)
                                {
                                    ClipData.Item uriImage = clipData.GetItemAt(i);
                                    // The shared path field is overwritten per item. An empty or
                                    // null result skips that item with a Snackbar, and the loop
                                    // continues with the rest.
                                    path = GetActualPathFromFile(uriImage.Uri);
                                    if (!string.IsNullOrEmpty(path))
                                    {
                                        // Posts from the same thread to the UI looper run in the
                                        // order posted, so the bar shows, then the list refreshes,
                                        // then the bar hides.
                                        Activity?.RunOnUiThread(() =>
                                        {
                                            pbImages.Visibility = ViewStates.Visible;
                                        });
                                        await Photo_InspectionResult(path);
                                        Activity?.RunOnUiThread(() =>
                                        {
                                            adapterInspectionResult.NotifyDataSetChanged();
                                        });
                                        Activity?.RunOnUiThread(() =>
                                        {
                                            pbImages.Visibility = ViewStates.Gone;
                                        });
                                    }
                                    else
                                    {
                                        // The Snackbar is shown through RunOnUiThread like the
                                        // other view updates.
                                        Activity?.RunOnUiThread(() => Snackbar
                                            .Make(rlMain, AppConstants.SELECT_FILE_FROM_LOCA_STORAGE_ONLY,
                                                Snackbar.LengthShort)
                                            .Show());
                                    }
                                }
                            });
                        }
                        else
                        {
                            // A single gallery pick returns Data; a camera capture leaves the
                            // photo at the path field.
                            if (data?.Data != null)
                                path = GetActualPathFromFile(data.Data);
                            // Unlike the multi-item loop, this path is passed on without an empty
                            // check.
                            await Task.Run(async () =>
                            {
                                Activity?.RunOnUiThread(() =>
                                {
                                    pbImages.Visibility = ViewStates.Visible;
                                });
                                // For a capture, the path field must still hold the capture
                                // location at this point. Any other flow that resets it first
                                // would make this upload the wrong file.
                                await Photo_InspectionResult(path);
                                Activity?.RunOnUiThread(() =>
                                {
                                    adapterInspectionResult.NotifyDataSetChanged();
                                });
                                Activity?.RunOnUiThread(() =>
                                {
                                    pbImages.Visibility = ViewStates.Gone;
                                });
                            });
                        }
                    }
                    else if (requestCode == 11)
                    {
                        // Code 11 uploads through Photo_multiple for picked files, or
                        // Camera_multiple for a capture, then asks rlMain to lay out again.
                        if (clipData != null)
                        {
                            await Task.Run(async () =>
                            {
                                for (int i = 0; i < clipData.ItemCount; i++)
                                {
                                    ClipData.Item uriImage = clipData.GetItemAt(i);
                                    // A new objAttachment is made before the path is checked, so
                                    // an item that is skipped still replaces the previous one.
                                    objAttachment = new EQImage();
                                    path = GetActualPathFromFile(uriImage.Uri);
                                    if (!string.IsNullOrEmpty(path))
                                    {
                                        Activity?.RunOnUiThread(() =>
                                        {
                                            pbImages.Visibility = ViewStates.Visible;
                                        });
                                        await Photo_multiple(path);
                                        Activity?.RunOnUiThread(() =>
                                        {
                                            pbImages.Visibility = ViewStates.Gone;
                                        });
                                        Activity?.RunOnUiThread(() =>
                                        {
                                            // The layout pass is requested after the progress bar
                                            // is hidden, once per uploaded item.
                                            rlMain.RequestLayout();
                                        });
                                    }
                                    else
                                    {
                                        Activity?.RunOnUiThread(() => Snackbar
                                            .Make(rlMain, AppConstants.SELECT_FILE_FROM_LOCA_STORAGE_ONLY,
                                                Snackbar.LengthShort)
                                            .Show());
                                    }
                                }
                            });
                        }
                        else
                        {
                            // A single gallery pick returns Data and is uploaded as the picked
                            // items above are; a camera capture is at the path field.
                            Uri picked = data?.Data;
                            // The pick is read before Task.Run so the lambda can choose its upload
                            // helper. For a capture, objAttachment is left as it was, and path
                            // keeps its earlier value.
                            if (picked != null)
                            {
                                objAttachment = new EQImage();
                                path = GetActualPathFromFile(picked);
                            }
                            await Task.Run(async () =>
                            {
                                Activity?.RunOnUiThread(() =>
                                {
                                    pbImages.Visibility = ViewStates.Visible;
                                });
                                // Example: a single gallery image gives a non-null picked, so
                                // Photo_multiple gets the resolved path; a capture with no Data
                                // sends the existing path to Camera_multiple.
                                await (picked != null ? Photo_multiple(path) : Camera_multiple(path));
                                Activity?.RunOnUiThread(() =>
                                {
                                    pbImages.Visibility = ViewStates.Gone;
                                });
                                Activity?.RunOnUiThread(() =>
                                {
                                    rlMain.RequestLayout();
                                });
                            });
                        }
                    }
                    else if (requestCode == 0)
                    {
                        // Code 0 fills the front image: a picked file when Data is set, otherwise
                        // the capture at the path field.
                        if (data?.Data != null)
                        {
                            // The URI is copied to a local before the background work, which
                            // resolves and uploads it.
                            Uri uri = data.Data;
                            await Task.Run(async () =>
                            {
                                // imgFrontPanel is replaced before the path check and set back to
                                // null when the file can't be resolved.
                                imgFrontPanel = new EQImage();
                                path = GetActualPathFromFile(uri);
                                if (!string.IsNullOrEmpty(path))
                                {
                                    Activity?.RunOnUiThread(() =>
                                    {
                                        pbImages.Visibility = ViewStates.Visible;
                                    });
                                    await Photo_single_front(path);
                                    Activity?.RunOnUiThread(() =>
                                    {
                                        // The preview shows the picked content URI directly, not
                                        // the resolved file path.
                                        imgFront.SetImageURI(data.Data);
                                    });
                                    Activity?.RunOnUiThread(() =>
                                    {
                                        pbImages.Visibility = ViewStates.Gone;
                                    });
                                }
                                else
                                {
                                    Activity?.RunOnUiThread(() => Snackbar
                                        .Make(rlMain, AppConstants.SELECT_FILE_FROM_LOCA_STORAGE_ONLY, Snackbar.LengthShort)
                                        .Show());
                                    // This runs on the background thread right after the Snackbar
                                    // is posted, so the field is cleared before the message may
                                    // appear.
                                    imgFrontPanel = null;
                                }
                            });
                        }
                        else
                        {
                            // For a capture, imgFrontPanel is not recreated here, so the helper
                            // works with whatever instance the field already held.
                            await Task.Run(async () =>
                            {
                                Activity?.RunOnUiThread(() =>
                                {
                                    pbImages.Visibility = ViewStates.Visible;
                                });
                                await Photo_single_front(path);
                                Activity?.RunOnUiThread(() =>
                                {
                                    // The preview is built as a file URI from the path field,
                                    // which must still name the captured file after the upload
                                    // finishes.
                                    imgFront.SetImageURI(Uri.FromFile(new Java.IO.File(path)));
                                });
                                Activity?.RunOnUiThread(() =>
                                {
                                    pbImages.Visibility = ViewStates.Gone;
                                });
                            });
                        }
                    }
                    else if (requestCode == 1)
                    {
                        // Code 1 repeats the front-image flow for the back image, using
                        // imgBackPanel, Photo_single_back and imgBack.
                        if (data?.Data != null)
                        {
                            await Task.Run(async () =>
                            {
                                Uri uri = data.Data;
                                // As with the front panel, the instance is replaced first and
                                // cleared to null if the file can't be resolved.
                                imgBackPanel = new EQImage();
                                path = GetActualPathFromFile(uri);
                                if (!string.IsNullOrEmpty(path))
                                {
                                    Activity?.RunOnUiThread(() =>
                                    {
                                        pbImages.Visibility = ViewStates.Visible;
                                    });
                                    await Photo_single_back(path);
                                    Activity?.RunOnUiThread(() =>
                                    {
                                        // The picked content URI is shown as the preview, matching
                                        // the front-image branch.
                                        imgBack.SetImageURI(data.Data);
                                    });
                                    Activity?.RunOnUiThread(() =>
                                    {
                                        pbImages.Visibility = ViewStates.Gone;
                                    });
                                }
                                else
                                {
                                    Activity?.RunOnUiThread(() => Snackbar
                                        .Make(rlMain, AppConstants.SELECT_FILE_FROM_LOCA_STORAGE_ONLY, Snackbar.LengthShort)
                                        .Show());
                                    // Clearing here on the background thread happens before the
                                    // posted Snackbar is certain to run.
                                    imgBackPanel = null;
                                }
                            });
                        }
                        else
                        {
                            // The capture branch relies on path, and on the existing imgBackPanel,
                            // from before the activity was started.
                            await Task.Run(async () =>
                            {
                                Activity?.RunOnUiThread(() =>
                                {
                                    pbImages.Visibility = ViewStates.Visible;
                                });
                                await Photo_single_back(path);
                                Activity?.RunOnUiThread(() =>
                                {
                                    // Example: if path holds a captured file name, the preview is
                                    // its file URI; if another flow overwrote path meanwhile, that
                                    // other file is shown instead.
                                    imgBack.SetImageURI(Uri.FromFile(new Java.IO.File(path)));
                                });
                                Activity?.RunOnUiThread(() =>
                                {
                                    pbImages.Visibility = ViewStates.Gone;
                                });
                            });
                        }
                    }
                }
            }
        }

        #endregion
    }
}
