/*
 * Shows a title-less dialog with a signature pad. It sends the signature out as a Base64 JPEG
 * string when it is saved. GetBundleValues reads the arguments to decide where the result goes. A
 * daily signature goes to the target fragment as IGetDailySignatureString with the status name.
 * Otherwise, a "fragment" argument sends it to the target as IGetSignatureString. With neither, it
 * is written to a work order through WorkOrderManager. Cancel closes the dialog and reports the
 * stored status name and id to the target through ISetClosedStatus, so the target fragment must
 * implement the interfaces its path uses.
 */
namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    using Android.App;
    using Android.Content;
    using Android.Graphics;
    using Android.OS;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using global::TALRIVIA.BL;
    using global::TALRIVIA.Droid.TALRIVIA.AppCommonData;
    using global::TALRIVIA.Droid.TALRIVIA.Interfaces;
    using global::TALRIVIA.Models;
    using System;
    using System.IO;
    using Xamarin.Controls;
    using static global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants;
    using global::TALRIVIA.Droid.TALRIVIA.Classes;
    using WorkOrder = global::TALRIVIA.Models.WorkOrder;

    public class SignatureDialogFragment : DialogFragment, IYesAlertNoListener
    {
        private const bool EnableCustomization = true;
        string fragment;
        string statusName;
        int statusId;
        Dialog dialog;
        bool isDailySignSelected;
        ImageButton btnSave, btnCancle;
        System.Drawing.PointF[] points;
        int theme_AppCompat_DayNight_Dialog;

        public SignatureDialogFragment()
        {

        }
        /// <summary>
        /// ShowsDialog is set to false before the base handler runs on dismissal.
        /// </summary>
        public override void OnDismiss(IDialogInterface dialog)
        {
            ShowsDialog = false;
            base.OnDismiss(dialog);
        }

        public SignatureDialogFragment(int theme_AppCompat_DayNight_Dialog)
        {
            this.theme_AppCompat_DayNight_Dialog = theme_AppCompat_DayNight_Dialog;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        /// <summary>
        /// GetBundleValues runs before any button handler is attached, so fragment,
        /// isDailySignSelected and the status fields are already set when save or cancel fires.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_signature, container, false);
            var signature = view.FindViewById<Xamarin.Controls.SignaturePadView>(Resource.Id.signaturePad);
            GetBundleValues();
            var bottomToolBar = view.FindViewById<View>(Resource.Id.bottom_ToolBar);

            signature.Caption.SetTextSize(ComplexUnitType.Sp, 16);
            signature.SignaturePrompt.Text = "";
            signature.SignaturePrompt.SetTypeface(Typeface.SansSerif, TypefaceStyle.Normal);
            signature.SignaturePrompt.SetTextSize(ComplexUnitType.Sp, 32);
            // Sets up the pad: white background, black strokes, an empty prompt, a 16 sp caption,
            // and a background image centred with 20 px margins on every side.
            signature.BackgroundColor = Color.Rgb(255, 255, 255);
            signature.StrokeColor = Color.Black;
            signature.BackgroundImageView.SetAdjustViewBounds(true);
            var signaturePadParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            signaturePadParams.AddRule(LayoutRules.CenterInParent);
            signaturePadParams.SetMargins(20, 20, 20, 20);
            signature.BackgroundImageView.LayoutParameters = signaturePadParams;
            var caption = signature.Caption;
            caption.SetPadding(caption.PaddingLeft, 1, caption.PaddingRight, 25);


            btnSave = view.FindViewById<ImageButton>(Resource.Id.btnSave);
            btnCancle = view.FindViewById<ImageButton>(Resource.Id.btnCancel);
            btnCancle.Click += BtnCancle_Click;

            btnSave.Click +=
                (sender, e) =>
                {
                    // IsBlank is checked; an empty pad is not saved and the user is asked to
                    // sign.
                    var isBlank = signature.IsBlank;
                    points = signature.Points;

                    // The image is rendered whether or not the pad is blank. It is used only when
                    // IsBlank is false and the image is not null; otherwise no signature is sent
                    // and an alert is shown instead.
                    var image = signature.GetImage(Color.Black, Color.White, true, true);
                    if (!isBlank && image != null)
                    {
                        using (var stream = new MemoryStream())
                        {
                            // JPEG at quality 100, then Base64, so the signature travels as one
                            // string to every destination below.
                            image.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                            var bytes = stream.ToArray();
                            var base64String = System.Convert.ToBase64String(bytes);
                            if (isDailySignSelected)
                            {
                                IGetDailySignatureString iGetDailySignatureString = (IGetDailySignatureString)TargetFragment;
                                iGetDailySignatureString.GetDailySignatureData(base64String, statusName);
                            }
                            else
                            {
                                if (fragment != null)
                                {
                                    IGetSignatureString iGetSignatureString = (IGetSignatureString)TargetFragment;
                                    iGetSignatureString.GetSignatureData(base64String);
                                }
                                else
                                {
                                    WorkOrderManager dbManager = new WorkOrderManager();
                                    WorkOrder workOrder = new WorkOrder();
                                    workOrder.Signature = base64String;
                                    workOrder.WorkOrderLocalId = 2;
                                    dbManager.UpdateWorkOrderSignature(workOrder);
                                }
                            }
                        }
                        // The dialog closes only after a signature has been delivered. A blank pad
                        // keeps it open behind the alert.
                        Dismiss();
                        return;
                    }
                    ShowAlertMessage("Please enter signature");
                };
            btnSave.Dispose();

            return view;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            dialog = base.OnCreateDialog(savedInstanceState);
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);

            return dialog;
        }


        public override void OnDestroyView()
        {
            base.OnDestroyView();

            if (Dialog != null && RetainInstance)
            {
                Dialog.SetDismissMessage(null);
            }
        }

        private void BtnCancle_Click(object sender, System.EventArgs e)
        {
            // Uses the dialog kept in OnCreateDialog, then reports statusName and statusId to the
            // target. Both stay null and 0 when GetBundleValues did not read them.
            dialog.Dismiss();
            ISetClosedStatus iSetSatausListner = (ISetClosedStatus)TargetFragment;
            iSetSatausListner.SelectedStatusCallback(statusName, statusId);
        }

        /// <summary>
        /// Unlike the profile screen's alert, this one is not marked non-cancelable. It targets
        /// this fragment, whose onYes and onNo take no action.
        /// </summary>
        private void ShowAlertMessage(string msg)
        {
            Bundle bundle = new Bundle();
            bundle.PutString(ALERT_TITLE, msg);
            bundle.PutString(ACTION, CHANGE_SA_ACTION);
            bundle.PutBoolean(IS_OK_BUTTON_SELECTED, true);
            bundle.PutBoolean(IS_CANCLE_BUTTON_SELECTED, false);
            FragmentTransaction ft = FragmentManager.BeginTransaction();
            CustomAlertDialogFragment newFragment = new CustomAlertDialogFragment();
            newFragment.Arguments = bundle;
            newFragment.SetTargetFragment(this, 1);
            newFragment.Show(ft, "custom_dilog_fragment");
        }

        /// <summary>
        /// The status name and id are read only for a daily signature, or when "fragment" equals
        /// CREATE_WORK_ORDER_DETAIL or UPDATE_WORK_ORDER. In every other case they keep their
        /// defaults.
        /// </summary>
        private void GetBundleValues()
        {
            var bundle = Arguments;
            if (bundle != null)
            {
                fragment = Arguments.GetString("fragment");
                isDailySignSelected = Arguments.GetBoolean("isDailySignSelected");
                if (isDailySignSelected)
                {

                    statusName = Arguments.GetString("statusName");
                    statusId = Arguments.GetInt("statusId");
                }
                else
                {
                    if (fragment == AppConstants.CREATE_WORK_ORDER_DETAIL)
                    {
                        statusName = Arguments.GetString("statusName");
                        statusId = Arguments.GetInt("statusId");
                    }
                    

                    if (fragment == AppCommonData.AppConstants.UPDATE_WORK_ORDER)
                    {
                        statusName = Arguments.GetString("statusName");
                        statusId = Arguments.GetInt("statusId");
                    }
                }
            }
        }

        public void onYes(string action, string subAction, int pos)
        {

        }

        public void onNo(string action, string subAction)
        {

        }
    }
}
