/*
 * Sets up and fills the equipment update screen from stored settings and one stored equipment
 * record. SetDynamicValidation and SetDynamicLabels read settings to mark required fields and
 * rename captions. SetServiceArea fills the service-area spinner and keeps each area's IsSelected
 * flag in step with the chosen row. BindUI loads the record for eqinvID into the fields, sorts its
 * attachments into front, back, inspection and general groups, and calls SetRadioButtonSelected,
 * which reads the EquipmentResponse that BindUI has just loaded. SetRoles, EnableControl and
 * IsOtherValidation decide what may be edited and whether the scheduling and engineer inputs are
 * complete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V7.Widget;
using Android.Net;
using Android.Content.PM;
using Android.Gms.Vision;
using Newtonsoft.Json;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.BL;
using TALRIVIA.ViewModel;
using TALRIVIA.Models;
using Constants = TALRIVIA.Common.Constants;
using Com.Bumptech.Glide;
using Android.Support.V4.Content;
using Android.Graphics;
using TALRIVIA.Common;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.Equipment
{
    public partial class UpdateEquipmentFragment : Android.App.Fragment, IYesAlertNoListener,
        View.IOnLongClickListener, SendDataFromDialogListener, IGetActionDescription, 
        IMultiSelectAlertListner, SendAttachmentToFragListener
    {
        void SetDynamicValidation()
        {
            // The list is rebuilt on every call, so calling this again does not add duplicate
            // entries. A null result from the manager is treated as an empty list, which leaves
            // lstMandatoryFields empty.
            lstMandatoryFields = new List<VMMandatoryFields>();
            var mandatoryFields = new EquipmentManager().GetEquipmentRequiredFields();

            if(mandatoryFields == null)
                mandatoryFields = new List<EquipmentRequired>();

            foreach (var item in mandatoryFields)
            {
                // Only switched-on entries are handled, and the required markers are only ever
                // made visible here, never hidden. A field that is switched off keeps whatever
                // marker visibility the layout already gave it.
                if (item.IsOn)
                {
                    // Each stored field name maps to one edit text and its required marker, for
                    // example "costcen_id" to the department field and "employe_id" to the
                    // assigned engineer. Any other name is ignored.
                    switch (item.FieldName)
                    {
                        case "costcen_id":
                            InsertMandatoryData(item, etDepartment, lblDepartnment_Req);
                            break;

                        case "eqinv_id":
                            InsertMandatoryData(item, etControl, lblControl_Req);
                            break;

                        case "locatio_id":
                            InsertMandatoryData(item, etLocation, lblLocation_Req);
                            break;

                        case "eqtype_id":
                            InsertMandatoryData(item, etEQType, lblEqtype_Req);
                            break;

                        case "po_id":
                            InsertMandatoryData(item, etPO, lblPO_Req);
                            break;

                        case "eqserial":
                            InsertMandatoryData(item, etSerial, lblSerial_Req);
                            break;

                        case "employe_id":
                            InsertMandatoryData(item, etAssignedEngg, lblAssignEngg_Req);
                            break;

                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the field's required marker and records the field name, its flag and its edit text
        /// in lstMandatoryFields. Because the only callers pass switched-on items, IsMandatory is
        /// always true for these entries.
        /// </summary>
        void InsertMandatoryData(EquipmentRequired item, EditText edtControl, TextView lblControl_Req)
        {
            lblControl_Req.Visibility = ViewStates.Visible;
            VMMandatoryFields objDNameFields = new VMMandatoryFields
            {
                Caption = item.FieldName,
                IsMandatory = item.IsOn,
                TextField = edtControl,
            };
            lstMandatoryFields.Add(objDNameFields);
        }

        /// <summary>
        /// Replaces caption text with values from the dynamic-label settings. Only keys listed in
        /// the switch change a label, and unknown keys are skipped. When the settings list is null
        /// or empty, every caption keeps its layout text.
        /// </summary>
        void SetDynamicLabels()
        {
            var dynamicLabels = new SettingManager().GetDynamicLabels();

            if(dynamicLabels != null && dynamicLabels.Count > 0)
            {
                foreach (var item in dynamicLabels)
                {
                    // Each case passes its own key as the fallback text. For example, a "Serial #"
                    // entry whose value is null sets lblSerial to "Serial #".
                    switch (item.DynamicLabelKey)
                    {
                        case "Control #":
                            InsertDynamicLabel(item, lblControl, "Control #");
                            break;

                        case "Asset #":
                            InsertDynamicLabel(item, lblAsset, "Asset #");
                            break;

                        case "Serial #":
                            InsertDynamicLabel(item, lblSerial, "Serial #");
                            break;

                        case "GS1/UDI":
                            InsertDynamicLabel(item, lblUdi, "GS1/UDI");
                            break;

                        case "Model #":
                            InsertDynamicLabel(item, lblModel, "Model #");
                            break;

                        case "Manufacturer":
                            InsertDynamicLabel(item, lblManufacture, "Manufacturer");
                            break;

                        case "Device Inclusion":
                            InsertDynamicLabel(item, lblDebiceInclusion, "Device Inclusion");
                            break;

                        case "Department":
                            InsertDynamicLabel(item, lblDepartment, "Department");
                            break;

                        case "Location":
                            InsertDynamicLabel(item, lblLocation, "Location");
                            break;

                        case "Ownership":
                            InsertDynamicLabel(item, lblOwnership, "Ownership");
                            break;

                        case "Supplier":
                            InsertDynamicLabel(item, lblSupplier, "Supplier");
                            break;

                        case "Revision":
                            InsertDynamicLabel(item, lblRevision, "Revision");
                            break;

                        case "Model Name":
                            InsertDynamicLabel(item, lblModelName, "Model Name");
                            break;

                        case "Warranty Exp Date":
                            InsertDynamicLabel(item, lblWarrently, "Warranty Exp Date");
                            break;

                        case "Service Exp Date":
                            InsertDynamicLabel(item, lblServiceDate, "Service Exp Date");
                            break;

                        case "Placed in Service Date":
                            InsertDynamicLabel(item, lblStartDate, "Placed in Service Date");
                            break;

                        case "Purchase":
                            InsertDynamicLabel(item, lblPurchase, "Purchase");
                            break;

                        case "Purchase Price":
                            InsertDynamicLabel(item, lblPurchasePrice1, "Purchase Price");
                            break;

                        case "Equipment Text":
                            InsertDynamicLabel(item, lblEquipmentText, "Equipment Text");
                            break;

                        case "PO #":
                            InsertDynamicLabel(item, lblPO, "PO #");
                            break;

                        case "Work Order Notes":
                            InsertDynamicLabel(item, lblWONotes, "Work Order Notes");
                            break;

                        case "Schedule By":
                            InsertDynamicLabel(item, lblSheduleBy, "Schedule By");
                            break;

                        case "Schedule Date":
                            InsertDynamicLabel(item, lblScheduleDate, "Schedule Date");
                            break;

                        case "Assg Eng":
                            InsertDynamicLabel(item, lblCkAssign, "Assg Eng");
                            break;

                        case "Assigned Engineer":
                            InsertDynamicLabel(item, lblAssign, "Assigned Engineer");
                            break;

                        case "Equipment":
                            InsertDynamicLabel(item, lblRdEquipment, "Equipment");
                            break;

                        case "Model":
                            InsertDynamicLabel(item, lblRdModel, "Model");
                            break;

                        case "Float":
                            InsertDynamicLabel(item, lblRdFloat, "Float");
                            break;

                        case "None":
                            InsertDynamicLabel(item, lblRdNone, "None");
                            break;

                        case "Service Area":
                            InsertDynamicLabel(item, lblServiceArea, "Service Area");
                            break;

                        default:
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// Does nothing for a null item. Otherwise it writes the configured value to the label, or
        /// defString when that value is null. An empty string is not null, so it is written as is.
        /// </summary>
        void InsertDynamicLabel(DynamicLabelTordatix item, TextView label, string defString)
        {
            if (item != null)
            {
                label.Text =  item.DynamicLabelValue == null? defString : item.DynamicLabelValue;
            }
        }

        /// <summary>
        /// Binds the area list to the spinner and selects the area whose trimmed name equals the
        /// trimmed saArea value.
        /// </summary>
        void SetServiceArea()
        {
            lstAreas = new List<Areas>();
            settingsManager = new SettingManager();
            lstAreas = settingsManager.GetAreas();
            ServiceAreaListAdapter adapterList = new ServiceAreaListAdapter(Activity, Resource.Layout.layout_servicearea_spinner_item, lstAreas);
            spinnerServiceAreas.Adapter = adapterList;
            // The handler is attached before SetSelection runs below, so a programmatic selection
            // can reach SpinnerServiceAreas_ItemSelected as well.
            spinnerServiceAreas.ItemSelected += SpinnerServiceAreas_ItemSelected;

            var appPrefData = AppConstants.GetCurrentServiceAreaName();
            lstAreas = settingsManager.GetAreas();

            // Clears every IsSelected flag first, then flags each area whose name matches. For
            // example, " North " and "North" match after trimming.
            foreach (var item in lstAreas)
            {
                item.IsSelected = false;

                if (item.AreaName.Trim() == saArea.Trim())
                {
                    item.IsSelected = true;
                }
            }

            // Each flagged area is saved through SetAreaSelected and selected in the spinner. If
            // several areas share the matching name, the last one ends up selected in the spinner.
            for (int i = 0; i < lstAreas.Count; i++)
            {
                if (lstAreas[i].IsSelected)
                {
                    settingsManager.SetAreaSelected(lstAreas[i]);
                    spinnerServiceAreas.SetSelection(i);
                }
            }
        }


        /// <summary>
        /// Runs when the user picks a row. It uses e.Position as an index into lstAreas, so it
        /// relies on the list order matching the spinner rows. Afterwards exactly one area is
        /// flagged and saved through SetAreaSelected.
        /// </summary>
        void SpinnerServiceAreas_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            //Deselect all items
            foreach (var item in lstAreas)
            {
                if (item.IsSelected)
                {
                    item.IsSelected = false;
                }
            }

            //Select an item from service area list
            lstAreas[e.Position].IsSelected = true;
            settingsManager.SetAreaSelected(lstAreas[e.Position]);
        }
        /// <summary>
        /// Only toggles the spinner's Enabled property. The current selection and its flags are
        /// left unchanged.
        /// </summary>
        void SetSpinnerEnabled(Spinner spinner, bool enabled)
        {
            spinner.Enabled = enabled;
        }

        /// <summary>
        /// Fills the form from the stored record for eqinvID. When eqinvID is 0, nothing is loaded
        /// and every field keeps its current contents.
        /// </summary>
        void BindUI()
        {
            if (eqinvID != 0)
            {
                EquipmentResponse = new EquipmentManager().GetEquipmentData(eqinvID);
                // Keeps both the server id and the local id on equipmentInventory for later use
                // when the record is saved.
                equipmentInventory.EquipmentId = eqinvID;
                equipmentInventory.EquipmentLocalId = EquipmentResponse.EQInvLocalId != 0 ? EquipmentResponse.EQInvLocalId : 0;
                // Control, asset and serial values are written to AppPreferences under their own
                // keys, and then their fields are locked. A null value is stored as an empty
                // string.
                etControl.Text = EquipmentResponse.ControlId != null ? EquipmentResponse.ControlId : string.Empty;
                AppPreferences.getInstance().putUpdateEquipmentId(AppConstants.UPDATE_EQ_ID, etControl.Text);
                etControl.Enabled = false;
                etAsset.Text = EquipmentResponse.AssetId != null ? EquipmentResponse.AssetId : string.Empty;
                AppPreferences.getInstance().putUpdateEqSerialId(AppConstants.UPDATE_ASSET_ID, etAsset.Text);
                etAsset.Enabled = false;
                etSerial.Text = EquipmentResponse.SerialId != null ? EquipmentResponse.SerialId : string.Empty;
                AppPreferences.getInstance().putUpdateEqSerialId(AppConstants.UPDATE_SERIAL_ID, etSerial.Text);
                etSerial.Enabled = false;
                etUDI.Text = EquipmentResponse.GS1_UDI != null ? EquipmentResponse.GS1_UDI : string.Empty;
                etModel.Text = EquipmentResponse.ModelValue != null ? EquipmentResponse.ModelValue : string.Empty;
                // Tags hold the ids of the chosen lookup values, and Text holds what is shown.
                // Code that reads a lookup needs both to stay in step.
                etModel.Tag = EquipmentResponse.ModelId != 0 ? EquipmentResponse.ModelId : 0;

                // When a model other than the literal "NONE" is set, the manufacturer and
                // equipment-type fields are disabled. With "NONE", their enabled state is left as
                // it was.
                if (etModel.Text != "NONE")
                {
                    etManufacturer.Enabled = false;
                    etEQType.Enabled = false;
                }

                etManufacturer.Text = EquipmentResponse.ManufacturerValue != null ? EquipmentResponse.ManufacturerValue : string.Empty;
                etManufacturer.Tag = EquipmentResponse.ManufacturerId;
                etEQType.Text = EquipmentResponse.EQTypeValue != null ? EquipmentResponse.EQTypeValue : string.Empty; ;
                etEQType.Tag = EquipmentResponse.EQTypeId;
                etDepartment.Text = EquipmentResponse.DepartmentValue != null ? EquipmentResponse.DepartmentValue : string.Empty;
                etDepartment.Tag = EquipmentResponse.DepartmentId;
                etLocation.Text = EquipmentResponse.LocationValue != null ? EquipmentResponse.LocationValue : string.Empty;
                etLocation.Tag = EquipmentResponse.LocationId;
                etDeviceInclusion.Text = EquipmentResponse.DeviceIncludsionValue != null ? EquipmentResponse.DeviceIncludsionValue : string.Empty;
                etDeviceInclusion.Tag = EquipmentResponse.DeviceInclusionId;
                etOwnership.Text = EquipmentResponse.OwnershipValue != null ? EquipmentResponse.OwnershipValue : string.Empty;
                etOwnership.Tag = EquipmentResponse.OwnershipID != 0 ? EquipmentResponse.OwnershipID : 0;
                etSupplier.Text = EquipmentResponse.SupplierValue != null ? EquipmentResponse.SupplierValue : string.Empty;
                etSupplier.Tag = EquipmentResponse.SupplierId;
                etRevision.Text = EquipmentResponse.EquipmentRevision != null ? EquipmentResponse.EquipmentRevision : string.Empty;
                etModelName.Text = EquipmentResponse.ModelName != null ? EquipmentResponse.ModelName : string.Empty;
                etPurchasePrice.Text = EquipmentResponse.PurchaseCost != null ? EquipmentResponse.PurchaseCost : string.Empty;
                etPO.Text = EquipmentResponse.POValue != null ? EquipmentResponse.POValue : string.Empty;
                etPO.Tag = EquipmentResponse.POId;
                // DateTime.MinValue means no date. For example, a WarrantyDate of MinValue gives
                // an empty field, while any other date is formatted with Constants.DATE_FORMAT.
                etWarrantyDate.Text = EquipmentResponse.WarrantyDate != DateTime.MinValue ? EquipmentResponse.WarrantyDate.ToString(Constants.DATE_FORMAT) : string.Empty;
                etServiceDate.Text = EquipmentResponse.ServiceExpDate != DateTime.MinValue ? EquipmentResponse.ServiceExpDate.ToString(Constants.DATE_FORMAT) : string.Empty;
                etPurchasedate.Text = EquipmentResponse.PurchaseDate != DateTime.MinValue ? EquipmentResponse.PurchaseDate.ToString(Constants.DATE_FORMAT) : string.Empty;
                etServiceStartDate.Text = EquipmentResponse.ScheduledDate != DateTime.MinValue ? EquipmentResponse.ScheduledDate.ToString(Constants.DATE_FORMAT) : string.Empty;
                etWONotes.Text = EquipmentResponse.WorkOrderNotes != null ? EquipmentResponse.WorkOrderNotes : string.Empty;
                etEquipmentText.Text = EquipmentResponse.EquipmentText != null ? EquipmentResponse.EquipmentText : string.Empty;

                etAssignedEngg.Text = EquipmentResponse.AssignEnggValue != null ? EquipmentResponse.AssignEnggValue : string.Empty;

                // Any engineer text other than "NONE", including an empty string, ticks the assign
                // box and shows its required marker. This makes IsOtherValidation demand a real
                // engineer name.
                if (etAssignedEngg.Text != null && etAssignedEngg.Text != "NONE")
                {
                    cbAssignedEngg.Checked = true;
                    lblAssignEngg_Req.Visibility = ViewStates.Visible;
                }
                etAssignedEngg.Tag = EquipmentResponse.AssignEnggId;
                SetRadioButtonSelected(EquipmentResponse.SchedBy);

                // Only attachments that have both a name and an image are kept, and the rest are
                // dropped before sorting.
                lstAttachment = EquipmentResponse.EQAttachment;
                NewlstAttachment = new List<EQImage>();

                foreach (var item in lstAttachment)
                {
                    if (item.EquipmentName != null && item.EquipmentImage != null)
                    {
                        NewlstAttachment.Add(item);
                    }
                }
                if (NewlstAttachment != null && NewlstAttachment.Count > 0)
                {
                    ImglstAttachment = new List<EQImage>();
                    // Sorting checks the flags in a fixed order: front, then back, then
                    // inspection. An item marked both front and back becomes only the front panel.
                    // If there are several front items, the last one wins, because SetFrontPanel
                    // replaces imgFrontPanel each time.
                    foreach (var item in NewlstAttachment)
                    {
                        if (item.IsFront)
                        {
                            SetFrontPanel(item);
                        }
                        else if (item.IsBack)
                        {
                            SetBackImage(item);
                        }
                        else if (item.IsInspection)
                        {
                            // listInspectionAttachment is not re-created here, so inspection items
                            // are added to whatever the list already holds.
                            listInspectionAttachment.Add(item);
                        }
                        else if (!item.IsFront && !item.IsBack && !item.IsInspection)
                        {
                            ImglstAttachment.Add(item);
                        }
                    }
                    // The attachment grids are only built when at least one attachment survives
                    // the filter.
                    SetAttchment(ImglstAttachment, listInspectionAttachment);
                }

                cbWoCreate.Checked = EquipmentResponse.isInspectionWOCreated;
                // The work-order block is shown only when an inspection work order already exists.
                // Its fields below are filled either way.
                llWoCreate.Visibility = EquipmentResponse.isInspectionWOCreated ? ViewStates.Visible : ViewStates.Gone;
                etWoLaborInitials.Text = EquipmentResponse.LaborInitials;
                etWoLaborInitials.Tag = EquipmentResponse.LaborInitialsId;
                // The date field and the time field both come from the same IssueDate value, using
                // the date format and the time format respectively.
                etWoIssueDate.Text = EquipmentResponse.IssueDate.ToString(Constants.DATE_FORMAT);
                etWoIssueTime.Text = EquipmentResponse.IssueDate.ToString(Constants.TIME_FORMAT);
                etWoTotalTime.Text = EquipmentResponse.WOTotalTime.ToString();
                etWoStatus.Text = EquipmentResponse.WOStatus;
                etWoStatus.Tag = EquipmentResponse.WOStatusId;
                etWoActionText.Text = EquipmentResponse.WoActionText;
            }
        }

        /// <summary>
        /// Builds two separate two-column grids, one for general attachments and one for inspection
        /// results. Each grid has its own AttachmentNameAdapter, which receives this fragment as
        /// its listener.
        /// </summary>
        void SetAttchment(List<EQImage> lstAttachment, List<EQImage> listInspectionAttachment)
        {
            recyclerViewAttachments.SetLayoutManager(new GridLayoutManager(recyclerViewAttachments.Context, 2));
            attachmentAdapter = new AttachmentNameAdapter(lstAttachment, Activity, this, recyclerViewAttachments);
            recyclerViewAttachments.SetItemAnimator(new DefaultItemAnimator());
            recyclerViewAttachments.SetAdapter(attachmentAdapter);

            recyclerViewInspectionResult.SetLayoutManager(new GridLayoutManager(recyclerViewInspectionResult.Context, 2));
            adapterInspectionResult = new AttachmentNameAdapter(listInspectionAttachment, Activity, this, recyclerViewInspectionResult);
            recyclerViewInspectionResult.SetItemAnimator(new DefaultItemAnimator());
            recyclerViewInspectionResult.SetAdapter(adapterInspectionResult);
        }

        /// <summary>
        /// Copies the chosen fields into a new EQImage, so imgBackPanel is a separate object from
        /// the list item. It then shows the name text and the close icon. The shown name is the
        /// fixed BACK_PANEL text, not the attachment's own name.
        /// </summary>
        void SetBackImage(EQImage item)
        {
            imgBackPanel = new EQImage();
            imgBackPanel.EquipmentImage = item.EquipmentImage;

            imgBackPanel.EquipmentName = item.EquipmentName;
            imgBackPanel.IsBack = true;
            imgBackPanel.EQImageLocalId = item.EQImageLocalId;

            // The isBack flag is cleared once a back image is bound from the record.
            isBack = false;
            imgBackPanel.EquipmentDescription = item.EquipmentDescription;
            txtBackImgName.Visibility = ViewStates.Visible;
            imgBackClose.Visibility = ViewStates.Visible;
            txtBackImgName.Text = AppConstants.BACK_PANEL;
        }

        /// <summary>
        /// Mirrors SetBackImage for the front panel. It copies into a new EQImage, clears isFront,
        /// and shows the fixed FRONT_PANEL text with its close icon.
        /// </summary>
        void SetFrontPanel(EQImage item)
        {
            imgFrontPanel = new EQImage();
            imgFrontPanel.EquipmentImage = item.EquipmentImage;
            imgFrontPanel.IsFront = true;
            imgFrontPanel.EquipmentDescription = item.EquipmentDescription;
            imgFrontPanel.EQImageLocalId = item.EQImageLocalId;
            isFront = false;
            txtFrontImgName.Visibility = ViewStates.Visible;
            imgFrontPanel.EquipmentName = item.EquipmentName;
            imgFrontClose.Visibility = ViewStates.Visible;
            txtFrontImgName.Text = AppConstants.FRONT_PANEL;
        }

        /// <summary>
        /// Checks the radio button that matches the stored schedule-by value. "None" is compared as
        /// a literal, and the other values come from AppConstants. A value that matches nothing
        /// leaves every button unchanged.
        /// </summary>
        void SetRadioButtonSelected(string rbSelected)
        {
            if (rbSelected == "None")
            {
                rbNone.Selected = true;
                rbNone.Checked = true;
            }
            else if (rbSelected == AppConstants.MODEL)
            {
                rbModel.Selected = true;
                rbModel.Checked = true;
            }
            else if (rbSelected == AppConstants.EQTYPE)
            {
                rbEQType.Selected = true;
                rbEQType.Checked = true;
            }
            else if (rbSelected == AppConstants.LOCATION)
            {
                rbLocation.Selected = true;
                rbLocation.Checked = true;
            }
            else if (rbSelected == AppConstants.FLOAT)
            {
                rbFloat.Selected = true;
                rbFloat.Checked = true;
                // Float and Equipment scheduling need a single schedule date. Their branches show
                // that marker and fill etScheduleDate from ServiceStartDate, using an empty field
                // for MinValue.
                lblScduleOneDate_Req.Visibility = ViewStates.Visible;
                etScheduleDate.Text = EquipmentResponse.ServiceStartDate != DateTime.MinValue ? EquipmentResponse.ServiceStartDate.ToString(Constants.DATE_FORMAT) : string.Empty;
            }
            else if (rbSelected == AppConstants.DEPARTMENT)
            {
                rbDepartment.Selected = true;
                rbDepartment.Checked = true;
            }
            else if (rbSelected == AppConstants.EQUIPMENT)
            {
                rbEquipment.Selected = true;
                rbEquipment.Checked = true;
                lblScduleOneDate_Req.Visibility = ViewStates.Visible;
                etScheduleDate.Text = EquipmentResponse.ServiceStartDate != DateTime.MinValue ? EquipmentResponse.ServiceStartDate.ToString(Constants.DATE_FORMAT) : string.Empty;
            }
        }

        /// <summary>
        /// Copies the picked equipment into a parcelable and opens a new UpdateEquipmentFragment
        /// with it as the argument. Some names change on the way: EquipmentRevision becomes
        /// RevisionValue and PurchaseCost becomes PurchasePrice.
        /// </summary>
        public void GetSelectedItemFromList(VMEquipment equipment)
        {
            VMEquipParselable objEquipParclable = new VMEquipParselable
            {
                ControlId = equipment.ControlId,
                SerialId = equipment.SerialId,
                ModelId = equipment.ModelId,
                ModelValue = equipment.ModelValue,
                EQTypeId = equipment.EQTypeId,
                EQTypeValue = equipment.EQTypeValue,
                ManufacturerId = equipment.ManufacturerId,
                ManufacturerValue = equipment.ManufacturerValue,
                DepartmentId = equipment.DepartmentId,
                DepartmentValue = equipment.DepartmentValue,
                LocationId = equipment.LocationId,
                LocationValue = equipment.LocationValue,
                DeviceInclusionId = equipment.DeviceInclusionId,
                DeviceIncludsionValue = equipment.DeviceIncludsionValue,
                OwnershipValue = equipment.OwnershipValue,
                SupplierId = equipment.SupplierId,
                SupplierValue = equipment.SupplierValue,
                RevisionValue = equipment.EquipmentRevision,
                EstHours = equipment.EstHours,
                WarrantyDate = equipment.WarrantyDate,
                ServiceStartDate = equipment.ServiceStartDate,
                ServiceExpDate = equipment.ServiceExpDate,
                PurchaseDate = equipment.PurchaseDate,
                PurchasePrice = equipment.PurchaseCost,
                POId = equipment.POId,
                POValue = equipment.POValue,
                ScheduledDate = equipment.ScheduledDate,
                EquipmentText = equipment.EquipmentText,
                WorkOrderNotes = equipment.WorkOrderNotes,
                AssignEnggId = equipment.AssignEnggId,
                AssignEnggValue = equipment.AssignEnggValue,
            };

            Bundle bundle = new Bundle();
            // The receiving fragment has to read the parcelable under this same "VMEquipment" key.
            bundle.PutParcelable("VMEquipment", objEquipParclable);

            // The cast needs the hosting activity to be a MainActivity. Any other host throws
            // InvalidCastException.
            UpdateEquipmentFragment fragEquipment = new UpdateEquipmentFragment();
            fragEquipment.Arguments = bundle;
            ((MainActivity)Activity).LoadFragmentManager(fragEquipment, false);
        }

        /// <summary>
        /// Unchecks each of the seven schedule buttons except rbSelected. Passing null unchecks all
        /// seven, because no button equals null.
        /// </summary>
        public void ClearRadioGroup(RadioButton rbSelected)
        {
            if (rbEQType.Checked && rbEQType != rbSelected)
            {
                rbEQType.Checked = false;
            }
            if (rbDepartment.Checked && rbDepartment != rbSelected)
            {
                rbDepartment.Checked = false;
            }
            if (rbEquipment.Checked && rbEquipment != rbSelected)
            {
                rbEquipment.Checked = false;
            }
            if (rbFloat.Checked && rbFloat != rbSelected)
            {
                rbFloat.Checked = false;
            }
            if (rbLocation.Checked && rbLocation != rbSelected)
            {
                rbLocation.Checked = false;
            }
            if (rbModel.Checked && rbModel != rbSelected)
            {
                rbModel.Checked = false;
            }
            if (rbNone.Checked && rbNone != rbSelected)
            {
                rbNone.Checked = false;
            }

        }

        /// <summary>
        /// Shows a ProgressDialogFragment tagged "dialog_progress" that the user cannot cancel. The
        /// transaction and dialog are kept in fields rather than locals.
        /// </summary>
        void StartLoader(bool isfromAttachment)
        {
            transaction = this.FragmentManager.BeginTransaction();
            dialogFragment = new ProgressDialogFragment();
            dialogFragment.Cancelable = false;

            // Only attachment loading passes SHOW_LOADER_ACTION set to true in the dialog's
            // arguments. Other calls show the dialog with no arguments.
            if (isfromAttachment)
            {
                Bundle bundle = new Bundle();
                bundle.PutBoolean(AppConstants.SHOW_LOADER_ACTION, true);
                dialogFragment.Arguments = bundle;
            }

            dialogFragment.Show(transaction, "dialog_progress");
        }

        /// <summary>
        /// A null role list leaves the controls untouched. Otherwise the form is disabled first and
        /// re-enabled only if a role named exactly "FRMEQINVEDIT" is present. The comparison is
        /// case-sensitive, so an empty list leaves everything disabled.
        /// </summary>
        void SetRoles()
        {
            var rolesList = new SettingManager().GetRoles();
            if (rolesList != null)
            {
                disableControl = true;
                DisableControl();

                foreach (var item in rolesList)
                {
                    if (item.RoleName.Equals("FRMEQINVEDIT"))
                    {
                        // The flag is cleared before EnableControl runs, because EnableControl
                        // reads disableControl for the department and location fields.
                        disableControl = false;
                        EnableControl();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns false in two cases. The first is Equipment or Float scheduling with an empty
        /// schedule date. The second is a ticked assign box with an empty engineer or "NONE". For
        /// example, Float with a date but the engineer box ticked on "NONE" returns false.
        /// </summary>
        bool IsOtherValidation()
        {
            if (rbEquipment.Checked)

            {
                if (string.IsNullOrEmpty(etScheduleDate.Text))
                {
                    return false;
                }
            }
            else if (rbFloat.Checked)
            {
                if (string.IsNullOrEmpty(etScheduleDate.Text))
                {
                    return false;
                }
            }


            if (cbAssignedEngg.Checked)
            {
                if (string.IsNullOrEmpty(etAssignedEngg.Text) || etAssignedEngg.Text == "NONE")
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Enables the form's inputs, with two exceptions. etModelName is always disabled here.
        /// Department and location follow !disableControl, so they stay disabled if this runs while
        /// disableControl is true.
        /// </summary>
        void EnableControl()
        {
            etControl.Enabled = true;
            etSerial.Enabled = true;
            etAsset.Enabled = true;
            etUDI.Enabled = true;
            etModel.Enabled = true;
            etEQType.Enabled = true;
            etModelName.Enabled = false;
            etManufacturer.Enabled = true;
            etEQType.Enabled = true;
            etDepartment.Enabled = !disableControl;
            etLocation.Enabled = !disableControl;
            etDeviceInclusion.Enabled = true;
            etOwnership.Enabled = true;
            etSupplier.Enabled = true;
            etRevision.Enabled = true;
            etWarrantyDate.Enabled = true;
            etServiceDate.Enabled = true;
            etServiceStartDate.Enabled = true;
            etPurchasedate.Enabled = true;
            etScheduleDate.Enabled = true;
            etPO.Enabled = true;
            etBtnSelectAttachment.Enabled = true;
            etEquipmentText.Enabled = true;
            etWONotes.Enabled = true;
            etAssignedEngg.Enabled = true;
            etPurchasePrice.Enabled = true;
            imgBtnWarrantyDate.Enabled = true;
            imgBtnServiceDate.Enabled = true;
            imgBtnServiceStartDate.Enabled = true;
            imgBtnPurchaseDate.Enabled = true;
            imgBtnScheduleDate.Enabled = true;
            etManufacturer.Enabled = true;
            equipmentText.Enabled = true;
            woNotes.Enabled = true;

            rbDepartment.Enabled = true;
            rbEQType.Enabled = true;
            rbEquipment.Enabled = true;
            rbFloat.Enabled = true;
            rbLocation.Enabled = true;
            rbModel.Enabled = true;
            rbNone.Enabled = true;

            cbAssignedEngg.Enabled = true;
            btnEquipmentSave.Enabled = true;

            btnIncomingInspection.Enabled = true;
            etBtnFrontImg.Enabled = true;
            etBtnBackImg.Enabled = true;
            etBtnSelectAttachment.Enabled = true;
        }

        /// <summary>
        /// Saving runs through UpdateEquipment with the KEY_SAVE action.
        /// </summary>
        void SaveMethod()
        {
            UpdateEquipment(AppConstants.KEY_SAVE);
        }
    }
}
