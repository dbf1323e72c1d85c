/*
 * Binds the equipment edit form's widgets and turns photo and file picks into attachment records.
 * InitView looks up every control, fills the work order defaults from the signed-in employee, and
 * wires the inspection result grid to a list it shares with its adapter. The Select methods start
 * a camera capture into a new file and remember its URI in myUri. OnActivityResult later uses that
 * URI or the returned intent, applies a cap of six attachments, and hands the path to a worker
 * method. The worker fills an EQImage, then posts any widget change back to the UI thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using TALRIVIA.Common;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Models;
using static Android.App.Application;
using static Android.Content.Context;
using static Android.OS.Environment;
using static TALRIVIA.Common.Constants;
using static TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants;
using Android.Provider;
using Android.Support.Design.Widget;
using TALRIVIA.BL;
namespace TALRIVIA.Droid.TALRIVIA.Fragments.Equipment
{
    public partial class UpdateEquipmentFragment : Fragment, Interfaces.IYesAlertNoListener, View.IOnLongClickListener, Interfaces.SendDataFromDialogListener, Interfaces.IGetActionDescription, Interfaces.IMultiSelectAlertListner, Interfaces.SendAttachmentToFragListener
    {

        #region Initialisation of controls
        /// <summary>
        /// Must run before any code that touches these fields, since every widget reference here is
        /// null until it is assigned. It also reads the employee id from preferences and builds the
        /// inspection result grid, so it does more than bind views.
        /// </summary>
        private void InitView(View view)
        {
            //Binding View
            lblCurrency = (TextView)view.FindViewById(Resource.Id.lblCurrency);

            // Each date image button pairs with the EditText of the same date further down, which
            // shows the chosen value.
            imgBtnWarrantyDate = view.FindViewById<ImageButton>(Resource.Id.image_btn_warranty_date);
            imgBtnServiceDate = view.FindViewById<ImageButton>(Resource.Id.image_btn_service_date);
            imgBtnServiceStartDate = view.FindViewById<ImageButton>(Resource.Id.image_btn_start_date);
            imgBtnPurchaseDate = view.FindViewById<ImageButton>(Resource.Id.image_btn_purchase_date);
            imgBtnScheduleDate = view.FindViewById<ImageButton>(Resource.Id.image_btn_schedule_date);
            btnEquipmentSave = view.FindViewById<ImageButton>(Resource.Id.btnEquipmentSave);
            btnEquipmentCancel = view.FindViewById<ImageButton>(Resource.Id.btnEquipmentCancel);
            btnIncomingInspection = view.FindViewById<ImageButton>(Resource.Id.btnIncomingInspection);
            spinnerServiceAreas = view.FindViewById<Spinner>(Resource.Id.spinner_service_areas);
            etWarrantyDate = view.FindViewById<EditText>(Resource.Id.et_warranty_date);
            etServiceDate = view.FindViewById<EditText>(Resource.Id.et_service_date);
            etServiceStartDate = view.FindViewById<EditText>(Resource.Id.et_start_date);
            etPurchasedate = view.FindViewById<EditText>(Resource.Id.et_purchase_date);
            etScheduleDate = view.FindViewById<EditText>(Resource.Id.et_schedule_date);
            etBtnSelectAttachment = view.FindViewById<EditText>(Resource.Id.et_btn_select_attachment);
            etControl = view.FindViewById<EditText>(Resource.Id.et_control);
            etSerial = view.FindViewById<EditText>(Resource.Id.et_serial);
            etAsset = view.FindViewById<EditText>(Resource.Id.et_asset);
            etUDI = view.FindViewById<EditText>(Resource.Id.et_udi);
            etModel = view.FindViewById<EditText>(Resource.Id.et_model);
            etModelName = view.FindViewById<EditText>(Resource.Id.et_model_name);
            etManufacturer = view.FindViewById<EditText>(Resource.Id.et_manufacturer);
            etEQType = view.FindViewById<EditText>(Resource.Id.et_eq_type);
            etDepartment = view.FindViewById<EditText>(Resource.Id.et_department);
            etLocation = view.FindViewById<EditText>(Resource.Id.et_location);
            etDeviceInclusion = view.FindViewById<EditText>(Resource.Id.et_device_inclusion);
            etOwnership = view.FindViewById<EditText>(Resource.Id.et_ownership);
            etSupplier = view.FindViewById<EditText>(Resource.Id.et_supplier);
            etRevision = view.FindViewById<EditText>(Resource.Id.et_revision);
            etPO = view.FindViewById<EditText>(Resource.Id.et_po);
            etEquipmentText = view.FindViewById<EditText>(Resource.Id.et_equipment_text);
            etWONotes = view.FindViewById<EditText>(Resource.Id.et_wo_notes);
            etAssignedEngg = view.FindViewById<EditText>(Resource.Id.et_assignedeng);
            etPurchasePrice = view.FindViewById<EditText>(Resource.Id.et_purchaseprice);

            // These radio buttons sit inside the rbMain group, so the group allows only one of
            // them to be checked at a time.
            rbEQType = view.FindViewById<RadioButton>(Resource.Id.rdeqtype);
            rbModel = view.FindViewById<RadioButton>(Resource.Id.rdmodel);
            rbDepartment = view.FindViewById<RadioButton>(Resource.Id.rddepartment);
            rbLocation = view.FindViewById<RadioButton>(Resource.Id.rdlocation);
            rbEquipment = view.FindViewById<RadioButton>(Resource.Id.rdequipment);
            rbFloat = view.FindViewById<RadioButton>(Resource.Id.rdfloat);
            rbNone = view.FindViewById<RadioButton>(Resource.Id.rdnone);

            rbMain = view.FindViewById<RadioGroup>(Resource.Id.radio_main);


            cbAssignedEngg = view.FindViewById<CheckBox>(Resource.Id.cb_assgined_engg);
            recyclerViewAttachments = (Android.Support.V7.Widget.RecyclerView)view.FindViewById(Resource.Id.recycler_images);
            // The toolbar title and bottom navigation belong to the host activity's layout, so
            // they are looked up on Activity rather than on this fragment's view.
            txtTitleToolbar = Activity.FindViewById<TextView>(Resource.Id.toolbar_title);

            navigationView = (Android.Support.Design.Widget.BottomNavigationView)Activity.FindViewById(Resource.Id.bottom_navigation);
            etBtnBackImg = view.FindViewById<EditText>(Resource.Id.et_btn_select_back_img);
            etBtnFrontImg = view.FindViewById<EditText>(Resource.Id.et_btn_select_front_img);
            txtFrontImgName = view.FindViewById<TextView>(Resource.Id.txt_front_img_name);
            txtBackImgName = view.FindViewById<TextView>(Resource.Id.txt_back_img_name);
            imgFrontClose = view.FindViewById<ImageView>(Resource.Id.img_front_clear);
            imgBackClose = view.FindViewById<ImageView>(Resource.Id.img_back_clear);
            TvSelectAttachment = view.FindViewById<ImageView>(Resource.Id.img_back_clear);

            // Labels ending in _Req come from their own ids, separate from the caption labels
            // fetched next, so each field has two label references.
            lblControl_Req = view.FindViewById<TextView>(Resource.Id.lblControl_Req);
            lblSerial_Req = view.FindViewById<TextView>(Resource.Id.lblSerial_Req);
            lblUDI_Req = view.FindViewById<TextView>(Resource.Id.lblUDI_Req);
            lblModel_Req = view.FindViewById<TextView>(Resource.Id.lblModel_Req);
            lblManufacturer_Req = view.FindViewById<TextView>(Resource.Id.lblManufacturer_Req);
            lblEqtype_Req = view.FindViewById<TextView>(Resource.Id.lblEqType_Req);
            lblDepartnment_Req = view.FindViewById<TextView>(Resource.Id.lblDepartment_Req);
            lblLocation_Req = view.FindViewById<TextView>(Resource.Id.lblLocation_Req);
            lblDeviceInc_Req = view.FindViewById<TextView>(Resource.Id.lblDeviceInc_Req);
            lblOwner_Req = view.FindViewById<TextView>(Resource.Id.lblOwnership_Req);
            lblSupplier_Req = view.FindViewById<TextView>(Resource.Id.lblSupplier_Req);
            lblRevison_Req = view.FindViewById<TextView>(Resource.Id.lblRevision_Req);
            lblModelName_Req = view.FindViewById<TextView>(Resource.Id.lblModelName_Req);
            lblWarrenty_Req = view.FindViewById<TextView>(Resource.Id.lblWarrenty_Req);
            lblService_date_Req = view.FindViewById<TextView>(Resource.Id.lblService_date_Req);
            lblServiceStart_date_Req = view.FindViewById<TextView>(Resource.Id.lblStart_date_Req);
            lblPurchase_Req = view.FindViewById<TextView>(Resource.Id.lblPurchase_Req);
            lblPO_Req = view.FindViewById<TextView>(Resource.Id.lblPO_Req);
            lblEQText_Req = view.FindViewById<TextView>(Resource.Id.lblEQText_Req);
            lblEQNotes_Req = view.FindViewById<TextView>(Resource.Id.lblEQNotes_Req);
            lblScduleOneDate_Req = view.FindViewById<TextView>(Resource.Id.lblScheduleOneDate_Req);
            lblAssignEngg_Req = view.FindViewById<TextView>(Resource.Id.lblAssignEngg_Req);

            lblControl = view.FindViewById<TextView>(Resource.Id.lblControl);
            lblAsset = view.FindViewById<TextView>(Resource.Id.lblAsset);
            lblSerial = view.FindViewById<TextView>(Resource.Id.lblSerial);
            lblUdi = view.FindViewById<TextView>(Resource.Id.lblUdi);
            lblModel = view.FindViewById<TextView>(Resource.Id.lblModel);
            lblManufacture = view.FindViewById<TextView>(Resource.Id.lblManufacture);
            lblEqType = view.FindViewById<TextView>(Resource.Id.lblEqType);
            lblDepartment = view.FindViewById<TextView>(Resource.Id.lblDepartment);
            lblLocation = view.FindViewById<TextView>(Resource.Id.lblLocation);
            lblDebiceInclusion = view.FindViewById<TextView>(Resource.Id.lblDebiceInclusion);
            lblOwnership = view.FindViewById<TextView>(Resource.Id.lblOwnership);
            lblSupplier = view.FindViewById<TextView>(Resource.Id.lblSupplier);
            lblRevision = view.FindViewById<TextView>(Resource.Id.lblRevision);
            lblModelName = view.FindViewById<TextView>(Resource.Id.lblModelName);
            lblWarrently = view.FindViewById<TextView>(Resource.Id.lblWarrently);
            lblServiceDate = view.FindViewById<TextView>(Resource.Id.lblServiceDate);
            lblStartDate = view.FindViewById<TextView>(Resource.Id.lblStartDate);
            lblPurchase = view.FindViewById<TextView>(Resource.Id.lblPurchase);
            lblPurchasePrice1 = view.FindViewById<TextView>(Resource.Id.lblPurchasePrice);
            lblPO = view.FindViewById<TextView>(Resource.Id.lblPO);
            lblEquipmentText = view.FindViewById<TextView>(Resource.Id.lblEquipmentText);
            lblWONotes = view.FindViewById<TextView>(Resource.Id.lblWONotes);
            lblSheduleBy = view.FindViewById<TextView>(Resource.Id.lblSheduleBy);
            // The radio button ids are looked up again here and stored as TextView, which works
            // because RadioButton derives from TextView; these references point to the same views
            // as the rb fields.
            lblRdEQType = view.FindViewById<TextView>(Resource.Id.rdeqtype);
            lblRdModel = view.FindViewById<TextView>(Resource.Id.rdmodel);
            lblRdDepartment = view.FindViewById<TextView>(Resource.Id.rddepartment);
            lblRdLocation = view.FindViewById<TextView>(Resource.Id.rdlocation);
            lblRdEquipment = view.FindViewById<TextView>(Resource.Id.rdequipment);
            lblRdFloat = view.FindViewById<TextView>(Resource.Id.rdfloat);
            lblRdNone = view.FindViewById<TextView>(Resource.Id.rdnone);
            lblScheduleDate = view.FindViewById<TextView>(Resource.Id.lblScheduleDate);
            lblCkAssign = view.FindViewById<TextView>(Resource.Id.lblCkAssign);
            lblAssign = view.FindViewById<TextView>(Resource.Id.lblAssign);
            lblServiceArea = view.FindViewById<TextView>(Resource.Id.lblServiceArea);
            rlMain = view.FindViewById<RelativeLayout>(Resource.Id.rl_main);
            equipmentText = view.FindViewById<TextView>(Resource.Id.lblEquipmentText);
            woNotes = view.FindViewById<TextView>(Resource.Id.lblWONotes);

            // Every character typed into the purchase price passes through DecimalFilter, built
            // with the arguments 8 and 4, before it reaches the text.
            etPurchasePrice.SetFilters(new Android.Text.IInputFilter[] { new DecimalFilter(8, 4) });

            // Both clear icons start hidden; the Camera_single and Photo_single methods make them
            // visible once a front or back panel image has been filled in.
            imgFrontClose.Visibility = ViewStates.Gone;
            imgBackClose.Visibility = ViewStates.Gone;
            scrollView = view.FindViewById<ScrollView>(Resource.Id.scrollView);
            cbWoCreate = view.FindViewById<CheckBox>(Resource.Id.cb_wo_create);
            llWoCreate = view.FindViewById<LinearLayout>(Resource.Id.ll_wo_create);
            etWoLaborInitials = view.FindViewById<EditText>(Resource.Id.et_wo_laborinitials);
            etWoTotalTime = view.FindViewById<EditText>(Resource.Id.et_wo_totaltime);
            etWoIssueDate = view.FindViewById<EditText>(Resource.Id.et_wo_issuedate);
            etWoIssueTime = view.FindViewById<EditText>(Resource.Id.et_wo_issuetime);
            etWoStatus = view.FindViewById<EditText>(Resource.Id.et_wo_status);
            etWoActionText = view.FindViewById<EditText>(Resource.Id.et_wo_actiontext);
            etBtnInspectionResult = view.FindViewById<EditText>(Resource.Id.et_btn_select_inspection_result);
            recyclerViewInspectionResult = (Android.Support.V7.Widget.RecyclerView)view.FindViewById(Resource.Id.recycler_inspection_result);
            tvActionText = view.FindViewById<TextView>(Resource.Id.txt_actiontext);
            imgBtnWOIssueDate = view.FindViewById<ImageButton>(Resource.Id.image_btn_wo_issuedate);
            imgBtnWOIssueTime = view.FindViewById<ImageButton>(Resource.Id.image_btn_wo_issuetime);
            // The work order section starts with the current date and time in the shared Constants
            // formats, and with status OPEN stored in Text together with its code 1 in Tag.
            etWoIssueDate.Text = DateTime.Now.ToString(Constants.DATE_FORMAT).Trim();
            etWoIssueTime.Text = DateTime.Now.ToString(Constants.TIME_FORMAT).Trim();
            etWoStatus.Text = "OPEN";
            etWoStatus.Tag = 1;
            // The engineer's name goes into Text for display and the EmployeeId into Tag, so the
            // view keeps both the name and the id.
            int employeeId = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
            WorkOrderManager workOrderManager = new WorkOrderManager();
            var objEmployee = workOrderManager.GetAssignedEngineer(employeeId);
            etWoLaborInitials.Text = objEmployee.EmployeeName;
            etWoLaborInitials.Tag = objEmployee.EmployeeId;
            // Checking the box shows the work order block and unchecking hides it, so what the
            // user sees always matches the checkbox.
            if (cbWoCreate != null)
            {
                cbWoCreate.Click += delegate
                {
                    if (cbWoCreate.Checked)
                    {
                        llWoCreate.Visibility = ViewStates.Visible;
                        // The scroll waits 100 ms and then runs on the UI synchronization context,
                        // so the layout pass after the block becomes visible can finish first and
                        // FullScroll reaches its new bottom.
                        Task.Delay(100).ContinueWith(t => scrollView.FullScroll(FocusSearchDirection.Down), TaskScheduler.FromCurrentSynchronizationContext());
                    }
                    else
                        llWoCreate.Visibility = ViewStates.Gone;
                };

            }
            // The adapter holds this same list object, so adding to listInspectionAttachment and
            // calling NotifyDataSetChanged is all the refresh a new item needs; replacing the list
            // would cut that link.
            listInspectionAttachment = new List<EQImage>();
            recyclerViewInspectionResult.SetLayoutManager(new Android.Support.V7.Widget.GridLayoutManager(Context, 2));
            adapterInspectionResult = new Adapters.AttachmentNameAdapter(listInspectionAttachment, Activity, this, recyclerViewInspectionResult);
            recyclerViewInspectionResult.SetItemAnimator(new Android.Support.V7.Widget.DefaultItemAnimator());
            recyclerViewInspectionResult.SetAdapter(adapterInspectionResult);
        }

        #endregion
        #region Take Image from Gallary
        /// <summary>
        /// Here are different methods for handling the the 
        /// result of the image retrival from the Android OS
        /// </summary>
        public override async void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Camera requests are handled first because the captured image was written to myUri,
            // so the returned intent is not needed. File picks need Result.Ok and a non-null
            // intent. Every branch that reads an image hands it to Task.Run, so the file is read
            // and resized off the UI thread.
            try
            {
                // Any result except Canceled goes on to the camera branches below, so those
                // branches do not check for Result.Ok.
                if (resultCode != Result.Canceled)
                {
                    if (requestCode == AppConstants.REQUEST_CAMERA_MULTIPLE_INSPECTION_RESULT)
                    {
                        // myUri was set by the Select method that started this capture, so this
                        // result reads the file that method created.
                        path = GetActualPathFromFile(myUri);
                        // The cap is six items; with six already listed, the new capture is
                        // refused and its file is not read.
                        if (listInspectionAttachment.Count >= 6)
                        {
                            ShowAlertMessage("You have reached the limit to upload attachments.");
                            return;
                        }
                        // An empty path means the URI could not be turned into a file path, and
                        // the capture is dropped without a message.
                        if (!(string.IsNullOrEmpty(path)))
                            Task.Run(() => Photo_InspectionResult(path));
                        return;
                    }
                    else if (requestCode == AppConstants.REQUEST_CAMERA_MULTIPLE)
                    {
                        // A fresh record is created before the worker starts; Camera_multiple
                        // builds and adds its own EQImage.
                        objAttachmentCamera = new EQImage();
                        path = GetActualPathFromFile(myUri);
                        // The list is created lazily, so the count check below never meets a null
                        // list.
                        if (ImglstAttachment == null)
                        {
                            ImglstAttachment = new List<EQImage>();
                        }

                        // Same six item cap as the inspection branch; a capture at the limit only
                        // shows the alert.
                        if (ImglstAttachment.Count >= 6)
                        {
                            ShowAlertMessage("You have reached the limit to upload attachments.");
                            return;

                        }
                        if (!(string.IsNullOrEmpty(path)))
                            Task.Run(() => Camera_multiple(path));
                        return;
                    }
                    else if (requestCode == AppConstants.REQUEST_CAMERA_SINGLE_FRONT)
                    {
                        // A new front panel record replaces the old one before the worker fills
                        // it, so a failed path leaves an empty record in imgFrontPanel rather than
                        // the previous image.
                        imgFrontPanel = new EQImage();
                        path = GetActualPathFromFile(myUri);
                        if (!(string.IsNullOrEmpty(path)))
                            Task.Run(() => Camera_single_front(path));
                        return;
                    }
                    else if (requestCode == AppConstants.REQUEST_CAMERA_SINGLE_BACK)
                    {
                        // Same as the front case, with imgBackPanel and Camera_single_back.
                        imgBackPanel = new EQImage();
                        path = GetActualPathFromFile(myUri);
                        if (!(string.IsNullOrEmpty(path)))
                            Task.Run(() => Camera_single_back(path));
                        return;
                    }

                    else if ((int)resultCode == (int)Result.Ok && data != null)
                    {
                        // A pick of several files arrives as ClipData; a single pick usually
                        // leaves ClipData null and puts its URI in data.Data, which the else
                        // branch below handles.
                        var clipData = data.ClipData;
                        if (clipData != null)
                        {
                            if (requestCode == AppConstants.SELECT_FILE_INSPECTION_RESULT)
                            {
                                // The whole batch is refused rather than trimmed: with 4 items
                                // already listed, picking 3 gives 3 + 4 = 7, which is more than 6,
                                // so nothing is added; picking 2 gives 6 and all are accepted.
                                if (clipData.ItemCount + listInspectionAttachment.Count > 6)
                                {
                                    ShowAlertMessage("You have reached the limit to upload attachments.");
                                    return;
                                }
                                // The whole ClipData goes to InspectionResult_multiple in one
                                // call, which reads every item on the worker thread.
                                Task.Run(() => InspectionResult_multiple(clipData));

                            }
                            else if (requestCode == AppConstants.SELECT_FILE_MULTIPLE)
                            {
                                if (ImglstAttachment == null)
                                {
                                    ImglstAttachment = new List<EQImage>();
                                }

                                // This branch counts lstAttachment, the list Photo_multiple adds
                                // to, while the lazy creation above is for ImglstAttachment.
                                if (clipData.ItemCount + lstAttachment.Count > 6)
                                {
                                    ShowAlertMessage("You have reached the limit to upload attachments.");
                                    return;
                                }
                                // Multiple gets the whole ClipData and reads its items on the
                                // worker thread.
                                Task.Run(() => Multiple(clipData));

                            }
                            else if (requestCode == AppConstants.SELECT_FILE_SINGLE_FRONT)
                            {
                                // Even when ClipData is present, the front panel takes only
                                // data.Data, so at most one image is used.
                                Android.Net.Uri uri = data.Data;
                                imgFrontPanel = new EQImage();
                                path = GetActualPathFromFile(uri);
                                // When the path cannot be resolved, the picked file is treated as
                                // not local. A message is shown and the front panel image is
                                // cleared.
                                if (!(string.IsNullOrEmpty(path)))
                                    Task.Run(() => Single_front(uri));
                                else if (string.IsNullOrEmpty(path))
                                {
                                    Snackbar.Make(rlMain, AppConstants.SELECT_FILE_FROM_LOCA_STORAGE_ONLY, Snackbar.LengthShort).Show();
                                    imgFrontPanel = null;

                                }
                            }
                            else if (requestCode == AppConstants.SELECT_FILE_SINGLE_BACK)
                                Task.Run(() => Single_back(clipData));

                        }
                        else
                        {
                            // Single pick: the chosen file's URI is taken from data.Data.
                            Android.Net.Uri uri = data.Data;
                            if (requestCode == AppConstants.SELECT_FILE_INSPECTION_RESULT)
                            {
                                // Unlike the ClipData path, a single pick is refused only once the
                                // list already holds six items, so a sixth item is still allowed.
                                if (listInspectionAttachment.Count >= 6)
                                {
                                    ShowAlertMessage("You have reached the limit to upload attachments.");
                                    return;
                                }
                                // A path that cannot be resolved shows the local storage message
                                // and adds nothing.
                                path = GetActualPathFromFile(uri);
                                if (!(string.IsNullOrEmpty(path)))
                                    Task.Run(() => Photo_InspectionResult(path));
                                else if (string.IsNullOrEmpty(path))
                                {
                                    Snackbar.Make(rlMain, AppConstants.SELECT_FILE_FROM_LOCA_STORAGE_ONLY, Snackbar.LengthShort).Show();
                                }
                            }
                            else if (requestCode == AppConstants.SELECT_FILE_MULTIPLE)
                            {
                                if (ImglstAttachment == null)
                                {
                                    ImglstAttachment = new List<EQImage>();
                                }

                                // The cap is checked against lstAttachment before a path is
                                // resolved, so a full list refuses the pick without touching the
                                // file.
                                if (lstAttachment != null && lstAttachment.Count >= 6)
                                {
                                    ShowAlertMessage("You have reached the limit to upload attachments.");
                                    return;

                                }
                                // objAttachment is reset here and assigned again by Photo_multiple
                                // on the worker, so what it holds at any moment depends on which
                                // step ran last.
                                objAttachment = new EQImage();

                                path = GetActualPathFromFile(uri);
                                if (!(string.IsNullOrEmpty(path)))
                                    Task.Run(() => Photo_multiple(path));
                                else if (string.IsNullOrEmpty(path))
                                {
                                    Snackbar.Make(rlMain, AppConstants.SELECT_FILE_FROM_LOCA_STORAGE_ONLY, Snackbar.LengthShort).Show();
                                }
                            }
                            else if (requestCode == AppConstants.SELECT_FILE_SINGLE_FRONT)
                            {
                                // The URI, not a resolved path, goes to Single_front, so no path
                                // check or reset of imgFrontPanel happens in this branch.
                                Task.Run(() => Single_front(uri));
                            }
                            else if (requestCode == AppConstants.SELECT_FILE_SINGLE_BACK)
                            {
                                // The back panel record is created before the path check and set
                                // back to null when the path cannot be resolved, so no half-filled
                                // back image is left in the field.
                                imgBackPanel = new EQImage();
                                path = GetActualPathFromFile(uri);
                                if (!(string.IsNullOrEmpty(path)))
                                    Task.Run(() => SingleBackFromPath(path));
                                else if (string.IsNullOrEmpty(path))
                                {
                                    Snackbar.Make(rlMain, AppConstants.SELECT_FILE_FROM_LOCA_STORAGE_ONLY, Snackbar.LengthShort).Show();
                                    imgBackPanel = null;

                                }
                            }
                        }
                    }



                }
            }
            catch (Exception ex)
            {
                // This catch covers only the code that runs on the calling thread; exceptions
                // thrown inside work started with Task.Run are not caught here.
                Constants.PrintErrorMessage(ex);
                Snackbar.Make(rlMain, AppConstants.SOMETHING_WENT_WRONG, Snackbar.LengthShort).Show();
            }


        }

        /// <summary>
        /// Does nothing when the list is missing or empty, so the grid is only set up once there is
        /// at least one attachment.
        /// </summary>
        private void DisplayRecylerView()
        {
            if (ImglstAttachment != null && ImglstAttachment.Count > 0)
            {
                // Each call builds a new two-column layout manager and a new adapter over
                // ImglstAttachment, so the grid shows the list as it is at that moment.
                recyclerViewAttachments.SetLayoutManager(new Android.Support.V7.Widget.GridLayoutManager(recyclerViewAttachments.Context, 2));
                attachmentAdapter = new Adapters.AttachmentNameAdapter(ImglstAttachment, Activity, this, recyclerViewAttachments);
                recyclerViewAttachments.SetItemAnimator(new Android.Support.V7.Widget.DefaultItemAnimator());
                recyclerViewAttachments.SetAdapter(attachmentAdapter);

            }
        }

        /// <summary>
        /// This method is to add a single inspection result image
        /// </summary>

        async Task Photo_InspectionResult(string path)
        {
            // Task.Delay(0) is already complete, so the await continues at once on the same
            // thread; the work stays on the pool thread that Task.Run started.
            await Task.Delay(0);
            EQImage objAttachment = new EQImage();
            // Only the file name is kept as the display name, and resizeImage supplies the stored
            // image data from the full path.
            objAttachment.EquipmentName = Path.GetFileName(path);
            objAttachment.EquipmentImage = AppConstants.resizeImage(path);
            // The item is added from a worker thread, so the recycler is refreshed on the UI thread.
            listInspectionAttachment.Add(objAttachment);
            Activity?.RunOnUiThread(() => adapterInspectionResult.NotifyDataSetChanged());
        }
        /// <summary>
        /// This method is to choose back side image from camera
        /// </summary>

        async Task Camera_single_back(string path)
        {
            // imgBackPanel must already hold a new EQImage, which OnActivityResult creates before
            // starting this method.
            await Task.Delay(0);
            imgBackPanel.EquipmentImage = AppConstants.resizeImage(path);
            // isBack is cleared and the record is marked as the back image before the labels are
            // shown.
            isBack = false;
            imgBackPanel.IsBack = true;
            imgBackPanel.EquipmentName = Path.GetFileName(path);

            // Widgets can only be changed on the UI thread, so each visibility or text change is
            // posted there; the three posts run in the order they are made.
            Activity.RunOnUiThread(() =>
            {
                txtBackImgName.Visibility = ViewStates.Visible;
            });

            Activity.RunOnUiThread(() =>
            {
                imgBackClose.Visibility = ViewStates.Visible;
            });

            Activity.RunOnUiThread(() =>
            {
                txtBackImgName.Text = AppConstants.BACK_PANEL;
            });

        }
        /// <summary>
        /// This method is to choose single image from camera
        /// </summary>

        private void SelectSingleFrontImage()
        {
            // The camera writes its image to the file created here, and OnActivityResult later
            // finds it through myUri.
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            Java.IO.File path = Application.Context.GetExternalFilesDir(DirectoryPictures);
            // CreateTempFile adds a unique part to the Attachment_1 prefix, so repeated captures
            // do not overwrite one another.
            Java.IO.File file = Java.IO.File.CreateTempFile("Attachment_1", ".jpg", path);
            myUri = Android.Net.Uri.FromFile(file);
            // "output" is the key of MediaStore.ExtraOutput, which tells the camera app where to
            // save the full-size image.
            intent.PutExtra("output", myUri);
            StartActivityForResult(intent, AppConstants.REQUEST_CAMERA_SINGLE_FRONT);
        }
        /// <summary>
        /// This method is to choose multiple images from camera
        /// </summary>

        private void SelectMultipleCamera()
        {
            // Same capture setup as the front image; only the request code differs, and it routes
            // the result to Camera_multiple.
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            Java.IO.File path = Application.Context.GetExternalFilesDir(DirectoryPictures);
            Java.IO.File file = Java.IO.File.CreateTempFile("Attachment_1", ".jpg", path);
            myUri = Android.Net.Uri.FromFile(file);
            intent.PutExtra("output", myUri);
            StartActivityForResult(intent, AppConstants.REQUEST_CAMERA_MULTIPLE);
        }
        private void SelectMultipleCameraInspectionResult()
        {
            // Same capture setup, with a request code that routes the result to
            // Photo_InspectionResult and the inspection list.
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            Java.IO.File path = Application.Context.GetExternalFilesDir(DirectoryPictures);
            Java.IO.File file = Java.IO.File.CreateTempFile("Attachment_1", ".jpg", path);
            myUri = Android.Net.Uri.FromFile(file);
            intent.PutExtra("output", myUri);
            StartActivityForResult(intent, AppConstants.REQUEST_CAMERA_MULTIPLE_INSPECTION_RESULT);
        }
        async Task Camera_multiple(string path)
        {
            // The new EQImage is added only when ImglstAttachment already exists; when the list is
            // null it is created here and this image is not added.
            await Task.Delay(0);
            objAttachment = new EQImage();
            objAttachment.EquipmentImage = AppConstants.resizeImage(path);
            objAttachment.EquipmentName = Path.GetFileName(path);
            if (ImglstAttachment != null)
            {
                ImglstAttachment.Add(objAttachment);
            }
            else if (ImglstAttachment == null)
            {
                ImglstAttachment = new List<EQImage>();
            }
            // The grid is rebuilt on the UI thread after the add, so the new image appears;
            // Activity? skips this when the fragment is no longer attached.
            Activity?.RunOnUiThread(() => DisplayRecylerView());
        }

        async Task Photo_multiple(string path)
        {
            // Adds to lstAttachment, not ImglstAttachment, and posts no UI refresh, so the
            // attachment grid is not rebuilt by this method.
            await Task.Delay(0);
            objAttachment = new EQImage();
            objAttachment.EquipmentName = Path.GetFileName(path);
            objAttachment.EquipmentImage = AppConstants.resizeImage(path);
            // The record is added only when lstAttachment exists; a null list is created here
            // without this record.
            if (lstAttachment != null)
            {
                lstAttachment.Add(objAttachment);
            }
            else if (lstAttachment == null)
            {
                lstAttachment = new List<EQImage>();
            }
        }

        async Task Photo_single_front(string path)
        {
            // Works like Camera_single_front but posts through Activity?, so the UI updates are
            // skipped when the fragment is detached.
            await Task.Delay(0);
            imgFrontPanel.EquipmentImage = AppConstants.resizeImage(path);
            // isFront is cleared and the record is marked as the front image before the label
            // shows FRONT_PANEL.
            isFront = false;
            imgFrontPanel.IsFront = true;
            imgFrontPanel.EquipmentName = Path.GetFileName(path);

            Activity?.RunOnUiThread(() =>
            {
                txtFrontImgName.Text = AppConstants.FRONT_PANEL;

            });

            Activity?.RunOnUiThread(() =>
            {
                txtFrontImgName.Visibility = ViewStates.Visible;

            });

            Activity?.RunOnUiThread(() =>
            {
                imgFrontClose.Visibility = ViewStates.Visible;

            });
        }

        async Task Photo_single_back(string path)
        {
            // The same steps as Camera_single_back, with null-conditional posts to the UI thread.
            await Task.Delay(0);
            imgBackPanel.EquipmentImage = AppConstants.resizeImage(path);
            imgBackPanel.IsBack = true;
            isBack = false;
            imgBackPanel.EquipmentName = Path.GetFileName(path);

            Activity?.RunOnUiThread(() =>
            {
                txtBackImgName.Visibility = ViewStates.Visible;

            });

            Activity?.RunOnUiThread(() =>
            {
                imgBackClose.Visibility = ViewStates.Visible;

            });

            Activity?.RunOnUiThread(() =>
            {
                txtBackImgName.Text = AppConstants.BACK_PANEL;

            });

        }

        async Task Camera_single_front(string path)
        {
            // Called from the REQUEST_CAMERA_SINGLE_FRONT branch, which creates imgFrontPanel just
            // before starting this method.
            await Task.Delay(0);
            imgFrontPanel.EquipmentImage = AppConstants.resizeImage(path);
            isFront = false;
            imgFrontPanel.IsFront = true;
            imgFrontPanel.EquipmentName = Path.GetFileName(path);

            // Activity is used here without the null-conditional operator, so this method relies
            // on the fragment still being attached when the capture result is handled.
            Activity.RunOnUiThread(() =>
            {
                txtFrontImgName.Text = AppConstants.FRONT_PANEL;

            });

            Activity.RunOnUiThread(() =>
            {
                txtFrontImgName.Visibility = ViewStates.Visible;

            });

            Activity.RunOnUiThread(() =>
            {
                imgFrontClose.Visibility = ViewStates.Visible;

            });
        }

        private void SelectSingleBackImage()
        {
            // Same capture setup as the front image, with REQUEST_CAMERA_SINGLE_BACK routing the
            // result to Camera_single_back.
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            Java.IO.File path = Application.Context.GetExternalFilesDir(DirectoryPictures);
            Java.IO.File file = Java.IO.File.CreateTempFile("Attachment_1", ".jpg", path);
            myUri = Android.Net.Uri.FromFile(file);
            intent.PutExtra("output", myUri);
            StartActivityForResult(intent, AppConstants.REQUEST_CAMERA_SINGLE_BACK);
        }
        #endregion
    }
}
