/*
 * Lists work-order attachments inside a dialog. Each row shows the attachment name up to its first
 * dot, a description and a download button. Download_Click decodes the tapped attachment's Base64
 * content and writes it to a TALRIVIA folder on external storage, naming the file with a file-time
 * suffix. It then asks the system to open the file through openChoose and requests a media scan.
 * openChoose picks a MIME type from the file extension, starts a view intent, and shows a toast
 * when no installed app can handle it. Row taps go to an empty OnClick, and the holder never
 * subscribes to row clicks.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using TALRIVIA.Droid.TALRIVIA.Fragments;
using TALRIVIA.Models;
using Java.IO;
using Java.Util;
using static Android.Support.V7.Widget.RecyclerView;

namespace TALRIVIA.Droid.TALRIVIA.Adapters
{

    public class ViewWOAttachmentAdapter : RecyclerView.Adapter
    {
        public Activity activity;
        /// <summary>
        /// Public and held by reference. Rows and downloads both index into this list by position.
        /// </summary>
        public List<WOAttachment> attachmentList;
        public Dialog dialog;
        public ViewWOAttachmentAdapter(List<WOAttachment> attachmentList, Activity activity, Dialog dialog)
        {
            this.attachmentList = attachmentList;
            this.activity = activity;
            this.dialog = dialog;
        }

        public override int ItemCount
        {
            get { return attachmentList.Count; }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            ItemViewHolder vh = holder as ItemViewHolder;
            if (vh == null)
            {
                return;
            }
            string fileName = attachmentList[position].AttachmentName;
            string[] splitImgPath = fileName.Split('.');
            var imgName = splitImgPath[0];
            // The description is trimmed too, and a null description shows as an empty string.
            vh.AttachmentName.Text = imgName != null ? imgName.Trim() : string.Empty;
            vh.AttachmentDesc.Text = attachmentList[position].AttachmentDescription != null ? attachmentList[position].AttachmentDescription.Trim() : string.Empty;
            // The position is stored under the button's own resource id as a key, so
            // Download_Click can find the attachment.
            vh.Download.SetTag(Resource.Id.SyncingImageView, position);
            // Removing the handler before adding it keeps a single handler on a recycled button,
            // so one tap saves one file.
            vh.Download.Click -= Download_Click;
            vh.Download.Click += Download_Click;

        }

        private void Download_Click(object sender, EventArgs e)
        {
            int pos = (int)(sender as ImageButton).GetTag(Resource.Id.SyncingImageView);
            var imgInBase64 = attachmentList[pos].AttachmentImage;
            var imageName = attachmentList[pos].AttachmentName != null ? attachmentList[pos].AttachmentName.Trim() : string.Empty;
            // With no dot in the name, splitImgPath has one element and the extension is left
            // empty.
            string[] splitImgPath = imageName.Split('.');
            var imgName = splitImgPath[0];
            var imgExt = splitImgPath.Length > 1 ? splitImgPath[1] : string.Empty;
            // Flag 0 is Android's Base64.Default decoding mode.
            var imageBytes = Android.Util.Base64.Decode(imgInBase64, 0);
            // The folder sits directly under the external storage root.
            var path = global::Android.OS.Environment.ExternalStorageDirectory.AbsolutePath + "/TALRIVIA";

            // CreateDirectory does nothing if the folder already exists, so repeated downloads
            // reuse it.
            System.IO.Directory.CreateDirectory(path);
            // The file-time suffix keeps repeated downloads of the same attachment from sharing a
            // name. "report.pdf" becomes "report", then the current file-time number, then ".pdf".
            // A name with no dot ends in a bare dot.
            path = System.IO.Path.Combine(path, imgName + DateTime.Now.ToFileTime().ToString() + "." + imgExt.ToString().Trim());

            try
            {
                // The bytes are written before openChoose so the viewer is given the finished
                // file.
                FileOutputStream fos = new FileOutputStream(path);
                fos.Write(imageBytes);
                // openChoose runs before the media scan request.
                openChoose(path);
                //Refresh Gallery After Image Saved In folder
                Android.Media.MediaScannerConnection.ScanFile(activity, new string[] { path }, new string[] { "image/jpeg" }, null);
            }
            catch (System.Exception)
            {
            }

            // Exceptions inside the try are discarded, so the dialog closes even if the write
            // failed. Failures while decoding or creating the folder happen before the try and
            // leave the dialog open.
            dialog.Dismiss();
        }

        /// <summary>
        /// The extension is the path segment after the first dot, tested with Contains in branch
        /// order. For a .docx file the doc test matches first and gives application/msword, and
        /// pptx likewise matches ppt. An extension that matches none of the tests leaves the intent
        /// with no data or type.
        /// </summary>
        public void openChoose(string pathToNewFolder)
        {
            try
            {
                Android.Net.Uri data = Android.Net.Uri.FromFile(new Java.IO.File(pathToNewFolder));
                Java.IO.File wfile = new Java.IO.File(pathToNewFolder);
                Android.Content.Intent intent = new Android.Content.Intent();
                string[] splitImgPath = pathToNewFolder.Split('.');
                var imgExt = splitImgPath[1];
                if (imgExt.ToString().Trim().Contains("doc") || imgExt.ToString().Trim().Contains("docx"))
                {
                    intent.SetDataAndType(data, "application/msword");
                }

                else if (imgExt.ToString().Trim().Contains("pdf"))
                {
                    intent.SetDataAndType(Android.Net.Uri.FromFile(wfile), "application/pdf");
                }
                else if (imgExt.ToString().Trim().Contains("ppt") || imgExt.ToString().Trim().Contains("pptx"))
                {
                    intent.SetDataAndType(data, "application/vnd.ms-powerpoint");
                }
                else if (imgExt.ToString().Trim().Contains("jpg") || imgExt.ToString().Trim().Contains("jpeg") || imgExt.ToString().Trim().Contains("png"))
                {
                    intent.SetDataAndType(Android.Net.Uri.FromFile(wfile), "image/*");
                }
                else if (imgExt.ToString().Trim().Contains("txt"))
                {
                    intent.SetDataAndType(data, "text/plain");
                }

                // The action is set after the type so every branch shares one ACTION_VIEW launch.
                intent.SetAction(Android.Content.Intent.ActionView);
                activity.StartActivity(intent);

            }
            catch (Android.Content.ActivityNotFoundException ex)
            {
                // Reached when no installed app handles the chosen type. The toast is shown and
                // the error is logged.
                Android.Widget.Toast.MakeText(activity, "You need right application to open the attched file.", ToastLength.Long).Show();
                global::TALRIVIA.Common.Constants.PrintErrorMessage(ex);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Setup your layout here
            var itemView = LayoutInflater.From(activity).
            Inflate(Resource.Layout.workorder_attachments_list, parent, false);

            ItemViewHolder vh = new ItemViewHolder(itemView, OnClick, activity);
            return vh;
        }
        /// <summary>
        /// Row taps do nothing. The holder stores this callback but wires no row click to it.
        /// </summary>
        void OnClick(int pos)
        {
        }
        /// <summary>
        /// Holds one row's name, description, layout and download button. The listener and activity
        /// it is given are only stored.
        /// </summary>
        public class ItemViewHolder : RecyclerView.ViewHolder
        {
            public TextView AttachmentName { get; private set; }
            public TextView AttachmentDesc { get; private set; }
            public RelativeLayout layout { get; private set; }
            public ImageButton Download { get; private set; }
            private readonly Action<int> listenerNew;
            private Activity activity;
            public ItemViewHolder(View itemView, Action<int> listener, Activity activity) : base(itemView)
            {
                listenerNew = listener;
                this.activity = activity;
                layout = itemView.FindViewById<RelativeLayout>(Resource.Id.LLParts);
                AttachmentName = itemView.FindViewById<TextView>(Resource.Id.PartName);
                AttachmentDesc = itemView.FindViewById<TextView>(Resource.Id.PartDesc);
                Download = itemView.FindViewById<ImageButton>(Resource.Id.SyncingImageView);
            }
        }
    }
}
