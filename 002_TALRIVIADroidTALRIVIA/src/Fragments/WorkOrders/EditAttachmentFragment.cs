/*
 * Lets the user rename and describe one image attachment in a dialog. OnCreateView reads a
 * VMAttachment and a panel tag from the arguments, decodes the Base64 image for the preview and
 * fills the name and description fields. The description counter shows 100 minus the trimmed
 * description length and is recomputed on every text change. Saving appends the stored extension
 * to the entered name, trims both fields and passes the attachment, its list position and the
 * panel to the target fragment.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Bumptech.Glide;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using static Android.App.DatePickerDialog;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders
{
    public class EditAttachmentFragment : DialogFragment
    {
        VMAttachment objAttachment;
        EditText etImgName, etImgDesc;
        ImageView imgPreview;
        ImageButton btnSaveImg;
        int itemPosition;
        string panel = string.Empty;

        ImageButton btnCancel;

        TextView ImageCount;
        byte[] imageAsBytes;
        /// <summary>
        /// Character budget for the description. The shown value is 100 minus the trimmed text
        /// length; for example, " hello " trims to 5 characters and shows Char : 95.
        /// </summary>
        private int MaxCount = 100;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_edit_attachment, container, false);
            InitViews(view);
            ClickEvents();

            // Without arguments the counter shows the bare number; with arguments it is replaced
            // by the Char : text below.
            ImageCount.Text = MaxCount.ToString();
            var bundle = Arguments;

            if (bundle != null)
            {
                ImageCount.Text = "Char : " + MaxCount.ToString();

                objAttachment = (VMAttachment)bundle.GetParcelable(AppConstants.KEY_VMATTACHMENT);
                panel = bundle.GetString("panel");

                imageAsBytes = null;
                // DecodeByteArray returns null when the bytes are not an image, which leads to the
                // placeholder below.
                imageAsBytes = Android.Util.Base64.Decode(objAttachment.AttachmentString, Android.Util.Base64Flags.Default);
                Android.Graphics.Bitmap objBitmap = Android.Graphics.BitmapFactory.DecodeByteArray(imageAsBytes, 0, imageAsBytes.Length);
                etImgName.Text = objAttachment.Name;
                etImgDesc.Text = objAttachment.Description;
                string Trimm;
                if (!string.IsNullOrEmpty(etImgDesc.Text))
                {
                    MaxCount = 100;
                    Trimm = etImgDesc.Text;
                    Trimm = Trimm.Trim();
                    // Looping over a single-element array sums one length, so sum equals the
                    // trimmed description length.
                    string[] array1 = new string[] { Trimm };
                    int sum = 0;
                    foreach (string element in array1)
                    {
                        sum += element.Length;
                    }

                    MaxCount -= sum;
                    ImageCount.Text = "Char : " + MaxCount.ToString();
                }

                if (objBitmap != null)
                {
                    try
                    {
                        MemoryStream stream = new MemoryStream();
                        // The preview is re-encoded as JPEG at quality 50 before Glide loads it;
                        // only the preview uses these bytes, and objAttachment's AttachmentString
                        // is not changed here.
                        objBitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, 50, stream);
                        byte[] byteArray = stream.ToArray();
                        Glide.With(this).AsBitmap().Load(byteArray).Into(imgPreview);
                    }
                    catch (Exception ex)
                    {
                        Constants.PrintErrorMessage(ex);
                    }

                    
                }
                else
                {
                    imgPreview.SetImageResource(Resource.Drawable.profile_default_attachment);
                }

                // The position is handed back unchanged to UpdateAttachment on save.
                itemPosition = bundle.GetInt("pos");
            }

            return view;
        }

        private void ClickEvents()
        {
            btnSaveImg.Click += BtnSaveImg_Click;
            btnCancel.Click += BtnCancel_Click;
            etImgDesc.TextChanged += EtImgDesc_TextChanged;
        }
        /// <summary>
        /// Empty text resets the budget to 100; otherwise the count is recomputed from 100 each
        /// time rather than adjusted from the previous value.
        /// </summary>
        private void EtImgDesc_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(etImgDesc.Text.ToString()))
            {
                MaxCount = 100;
                ImageCount.Text = "Char : " + MaxCount.ToString();
            }
            string Trimm;
            if (!string.IsNullOrEmpty(etImgDesc.Text))
            {
                MaxCount = 100;
                Trimm = etImgDesc.Text;
                Trimm = Trimm.Trim();
                string[] array1 = new string[] { Trimm };
                int sum = 0;
                foreach (string element in array1)
                {
                    sum += element.Length;
                }

                MaxCount -= sum;
                ImageCount.Text = "Char : " + MaxCount.ToString();
            }
        }
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        private void BtnSaveImg_Click(object sender, EventArgs e)
        {
            string extension = objAttachment.Ext;
            // The stored extension is re-appended to the edited name, so photo with Ext jpg
            // becomes photo.jpg.
            string editName =  etImgName.Text+"."+extension;
            objAttachment.Name = editName.Trim();
            // This cast throws if the target fragment does not implement
            // SendAttachmentToFragListener.
            SendAttachmentToFragListener listener = (SendAttachmentToFragListener)this.TargetFragment;
            objAttachment.Description = etImgDesc.Text.Trim();
            listener.UpdateAttachment(objAttachment, itemPosition, panel);

            Dismiss();
        }

        private void InitViews(View view)
        {
            imgPreview = view.FindViewById<ImageView>(Resource.Id.attachment);
            etImgName = view.FindViewById<EditText>(Resource.Id.etImgName);
            etImgDesc = view.FindViewById<EditText>(Resource.Id.etImgDesc);
            btnSaveImg = view.FindViewById<ImageButton>(Resource.Id.btnSaveImg);
            btnCancel = view.FindViewById<ImageButton>(Resource.Id.btnCancel);
            ImageCount = view.FindViewById<TextView>(Resource.Id.ImgCharCount);
        }
    }
}
