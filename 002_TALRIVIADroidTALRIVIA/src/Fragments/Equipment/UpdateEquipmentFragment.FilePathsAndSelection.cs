/*
 * Lets a user pick attachment files or images and edit their details, turns content URIs from
 * pickers into file-system paths, and receives callbacks from this fragment's dialogs. Pickers are
 * launched with StartActivityForResult. Each request code names the slot the result belongs to:
 * the multiple list, inspection results, or the single front or back image. GetActualPathFromFile
 * resolves a returned URI by checking its document authority and then its scheme, and falls back
 * to querying the `_data` column through GetDataColumn. Every dialog is given this fragment as its
 * target. Their results come back through updateResult, onYes, onEdtSelectFirst/Second,
 * UpdateAttachment and GetDesription, which write shared view fields, id fields and selection
 * flags. Draft texts kept in AppPreferences are cleared in OnDestroyView.
 */
namespace TALRIVIA.Droid.TALRIVIA.Fragments.Equipment
{
	using AlertDialog = Android.App.AlertDialog;
	using Android.App;
	using Android.Content;
	using Android.Database;
	using Android.Graphics;
	using Android.Graphics.Drawables;
	using Android.Net;
	using Android.OS;
	using Android.Provider;
	using Android.Runtime;
	using Android.Support.Design.Widget;
	using Android.Support.V4.Content;
	using Android.Support.V7.Widget;
	using Android.Text;
	using Android.Views;
	using Android.Views.InputMethods;
	using Android.Widget;
	using System.IO;
	using static global::TALRIVIA.Common.Constants;
	using System.Threading;
	using System.Text;
	using System;
	using Java.Lang;
	using global::TALRIVIA.BL;
	using global::TALRIVIA.Droid.TALRIVIA.Interfaces;
	using global::TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
	using global::TALRIVIA.ViewModel;
	using global::TALRIVIA.Models;
	using global::TALRIVIA.Droid.TALRIVIA.Classes;
	using global::TALRIVIA.Droid.TALRIVIA.AppCommonData;
	using Newtonsoft.Json;
	using static global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants;

	/// <summary>
	/// update equipment fragment.
	/// </summary>
	public partial class UpdateEquipmentFragment : Fragment, IYesAlertNoListener, View.IOnLongClickListener, SendDataFromDialogListener, IGetActionDescription, IMultiSelectAlertListner, SendAttachmentToFragListener
	{
		/// <summary>
		/// Select multiple files from galleery
		/// </summary>
		private void SelectMultipleFiles()
		{
			// Raised before the chooser opens, so the flag is already set whenever the picked
			// result comes back.
			this.isMultipleGallerySelected = true;
			Intent intent = new Intent();
			intent.SetType("*/*");
			intent.SetAction(Intent.ActionGetContent);
			intent.PutExtra(Intent.ExtraAllowMultiple, true);
			// SELECT_FILE_MULTIPLE is the request code that identifies this pick when its result
			// returns to the fragment.
			this.StartActivityForResult(Intent.CreateChooser(intent, "Select File"), SELECT_FILE_MULTIPLE);
		}

		/// <summary>
		/// Select multiple files from galleery
		/// </summary>
		private void SelectMultipleFilesInspectionResult()
		{
			this.isMultipleGallerySelected = true;
			Intent intent = new Intent();
			intent.SetType("*/*");
			intent.SetAction(Intent.ActionGetContent);
			intent.PutExtra(Intent.ExtraAllowMultiple, true);
			// This is the same chooser as SelectMultipleFiles. Only the request code
			// SELECT_FILE_INSPECTION_RESULT differs, so the two kinds of result can be told apart
			// on return.
			this.StartActivityForResult(Intent.CreateChooser(intent, "Select File"), SELECT_FILE_INSPECTION_RESULT);
		}

		/// <summary>
		/// Gets the actual path from file.
		/// </summary>
		/// <returns>The actual path from file.</returns>
		/// <param name="uri">URI.</param>
		private string GetActualPathFromFile(Android.Net.Uri uri)
		{
			// DocumentsContract URIs exist only from KitKat (API 19) on. On older versions the
			// document branch is skipped and only the scheme checks below apply.
			bool isKitKat = Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat;
			// Document URIs also use the `content` scheme, so they must be tested before the
			// general content branch. Otherwise they would be queried directly for `_data`.
			if (isKitKat && DocumentsContract.IsDocumentUri(this.Activity, uri))
			{
				if (IsExternalStorageDocument(uri))
				{
					// An external storage document id has the form `volume:relative/path`. For
					// example, "primary:DCIM/a.jpg" splits into type "primary" and "DCIM/a.jpg",
					// which resolves to ExternalStorageDirectory + "/DCIM/a.jpg".
					string docId = DocumentsContract.GetDocumentId(uri);
					char[] chars = { ':' };
					string[] split = docId.Split(chars);
					string type = split[0];

					// Only the primary volume is resolved. Any other volume falls out of this
					// chain and reaches the final `return null`.
					if ("primary".Equals(type, System.StringComparison.CurrentCultureIgnoreCase))
					{
						return (Android.OS.Environment.ExternalStorageDirectory + "/" + split[1]);
					}
				}
				else if (IsDownloadsDocument(uri))
				{
					string id = DocumentsContract.GetDocumentId(uri);
					// The downloads document id is either a "raw:" prefixed path or a number that is
					// appended to the public downloads URI; any other id is not resolved.
					if (id != null && id.StartsWith("raw:", System.StringComparison.Ordinal))
					{
						// Dropping the four characters of "raw:" leaves the path itself. For
						// example, "raw:/storage/emulated/0/Download/a.pdf" becomes
						// "/storage/emulated/0/Download/a.pdf".
						return id.Substring(4);
					}
					long numericId;
					// A null or non-numeric id fails TryParse, so the method returns null instead
					// of throwing.
					if (!long.TryParse(id, out numericId))
					{
						return null;
					}
					Android.Net.Uri contentUri = ContentUris.WithAppendedId(Android.Net.Uri.Parse("content://downloads/public_downloads"), numericId);
					return GetDataColumn(Activity, contentUri, null, null);
				}
				else if (IsMediaDocument(uri))
				{
					// A media document id has the form `type:rowId`, for example "image:1234". The
					// type picks the MediaStore table, and "1234" is bound to `_id=?`.
					string docId = DocumentsContract.GetDocumentId(uri);
					char[] chars = { ':' };
					string[] split = docId.Split(chars);
					string type = split[0];

					// For a type other than image, video or audio, contentUri stays null and is
					// passed to the query as null.
					Android.Net.Uri contentUri = null;
					if ("image".Equals(type))
					{
						contentUri = MediaStore.Images.Media.ExternalContentUri;
					}
					else if ("video".Equals(type))
					{
						contentUri = MediaStore.Video.Media.ExternalContentUri;
					}
					else if ("audio".Equals(type))
					{
						contentUri = MediaStore.Audio.Media.ExternalContentUri;
					}

					// The row id is passed as a selection argument bound to the `?` placeholder,
					// not written into the selection text.
					string selection = "_id=?";
					string[] selectionArgs = new string[]
			{
				split[1]
			};
					return GetDataColumn(Activity, contentUri, selection, selectionArgs);
				}
			} // MediaStore (and general)
			else if ("content".Equals(uri.Scheme, System.StringComparison.CurrentCultureIgnoreCase))
			{
				// Return the remote address
				if (IsGooglePhotosUri(uri))
				{
					return uri.LastPathSegment;
				}

				// Any other content URI is queried for `_data` directly. The result is null when
				// the provider returns no row.
				return GetDataColumn(this.Activity, uri, null, null);
			} // File
			else if ("file".Equals(uri.Scheme, System.StringComparison.CurrentCultureIgnoreCase))
			{
				// A `file` URI already carries a file-system path, so no lookup is needed.
				return uri.Path;
			}

			// Callers get null for unknown schemes, unresolved document ids and non-primary
			// volumes, and must handle that.
			return null;
		}

		/// <summary>
		/// Gets the data column.
		/// </summary>
		/// <returns>The data column.</returns>
		/// <param name="context">Context.</param>
		/// <param name="uri">URI.</param>
		/// <param name="selection">Selection.</param>
		/// <param name="selectionArgs">Selection arguments.</param>
		public static string GetDataColumn(Context context, Android.Net.Uri uri, string selection, string[] selectionArgs)
		{
			// Only the `_data` column is requested, and only the first row is read. The method
			// returns null when the cursor is null or empty.
			ICursor cursor = null;
			string column = "_data";
			string[] projection = {
				column
			};

			try
			{
				// No sort order is given, so "first row" means whatever the provider returns
				// first.
				cursor = context.ContentResolver.Query(uri, projection, selection, selectionArgs, null);
				if (cursor != null && cursor.MoveToFirst())
				{
					// If the provider has no `_data` column this throws. The `finally` block still
					// closes the cursor before the exception propagates.
					int index = cursor.GetColumnIndexOrThrow(column);
					return cursor.GetString(index);
				}
			}
			finally
			{
				// The `finally` block also runs after the early return above, so the cursor is
				// closed on every path.
				if (cursor != null)
				{
					cursor.Close();
				}
			}

			return null;
		}

		/// <summary>
		/// Determines whether this instance is external storage document.
		/// </summary>
		/// <returns><c>true</c> if this instance is external storage document; otherwise, <c>false</c>.</returns>
		/// <param name="uri">URI.</param>
		public static bool IsExternalStorageDocument(Android.Net.Uri uri)
		{
			// The authority is compared exactly, with case mattering. A null authority never
			// matches, because the literal's Equals returns false for null.
			return "com.android.externalstorage.documents".Equals(uri.Authority);
		}

		/// <summary>
		/// Determines whether this instance is downloads document.
		/// </summary>
		/// <returns><c>true</c> if this instance is downloads document; otherwise, <c>false</c>.</returns>
		/// <param name="uri">URI.</param>
		public static bool IsDownloadsDocument(Android.Net.Uri uri)
		{
			return "com.android.providers.downloads.documents".Equals(uri.Authority);
		}

		/// <summary>
		/// Determines whether this instance is media document.
		/// </summary>
		/// <returns><c>true</c> if this instance is media document; otherwise, <c>false</c>.</returns>
		/// <param name="uri">URI.</param>
		public static bool IsMediaDocument(Android.Net.Uri uri)
		{
			return "com.android.providers.media.documents".Equals(uri.Authority);
		}

		/// <summary>
		/// Determines whether this instance is google photos URI the specified uri.
		/// </summary>
		/// <returns><c>true</c> if this instance is google photos URI the specified uri; otherwise, <c>false</c>.</returns>
		/// <param name="uri">URI.</param>
		public static bool IsGooglePhotosUri(Android.Net.Uri uri)
		{
			// For Google Photos URIs, GetActualPathFromFile returns the last path segment instead
			// of querying the provider.
			return "com.google.android.apps.photos.content".Equals(uri.Authority);
		}

		/// <summary>
		/// Opens EditAttachmentFragment for the attachment at list index pos. Both EQAttachmentId
		/// and EqinvLocalId take the attachment's local id.
		/// </summary>
		internal void GetSelectedAttachment(EQImage eQAttachment, int pos)
		{
			string imgName = string.Empty;
			VMAttachment model = new VMAttachment
			{
				EQAttachmentId = eQAttachment.EQImageLocalId,
				AttachmentString = eQAttachment.EquipmentImage,
				Description = eQAttachment.EquipmentDescription,
				EqinvLocalId = eQAttachment.EQImageLocalId,
			};
			// The stored name is split at its last '.' into name and extension; a name with no
			// dot keeps the whole name and gets an empty extension.
			imgName = eQAttachment.EquipmentName;
			// For example, "pump.front.jpg" gives Name "pump.front" and Ext "jpg", because only
			// the last dot splits the name.
			int dotIndex = imgName.LastIndexOf('.');
			model.Name = dotIndex >= 0 ? imgName.Substring(0, dotIndex) : imgName;
			model.Ext = dotIndex >= 0 ? imgName.Substring(dotIndex + 1) : string.Empty;

			Bundle bundle = new Bundle();
			bundle.PutParcelable(AppConstants.KEY_VMATTACHMENT, model);
			// pos travels with the attachment so the edited result can be matched to its row.
			// UpdateAttachment's list branch indexes ImglstAttachment by that position.
			bundle.PutInt("pos", pos);
			var fragTransaction = FragmentManager.BeginTransaction();
			var editAttachmentDialog = new EditAttachmentFragment();
			editAttachmentDialog.Arguments = bundle;
			// Making this fragment the dialog's target, with request code 1, gives the dialog a
			// way to reach it when editing finishes.
			editAttachmentDialog.SetTargetFragment(this, 1);
			editAttachmentDialog.Show(fragTransaction, "dialog_Attachment");
		}

		/// <summary>
		/// Equipments the insp.
		/// </summary>
		private void EquipmentInsp()
		{
			// onYes runs this on a background thread for UPDATE_EQU_CRE_Wo_ACTION, passing the
			// incoming-inspection key to UpdateEquipment.
			this.UpdateEquipment(AppConstants.KEY_INCOM_INSP);
		}

		/// <summary>
		/// Update Application referenced data
		/// </summary>
		/// <param name="isEnable">Enable controls</param>
		private void UpdateModelReferencedFields(bool isEnable)
		{
			// When a model is chosen, type, manufacturer and model name are locked and filled from
			// that model's reference record. The record is looked up by the id held in etModel's
			// Tag.
			if (isEnable)
			{
				this.etEQType.Enabled = false;
				this.etManufacturer.Enabled = false;
				this.etModelName.Enabled = false;

				// The shared equipmentManager field is replaced with a new instance on each call.
				this.equipmentManager = new EquipmentManager();
				var model = this.equipmentManager.GetModelReferenceById(Convert.ToInt32(this.etModel.Tag));
				// If no reference record matches, the three fields stay disabled and keep their
				// previous text.
				if (model != null)
				{
					this.etEQType.Text = model.EQTypeName;
					this.etManufacturer.Text = model.ManufaturerName;
					this.etEQType.Tag = model.EQTypeId;
					this.etManufacturer.Tag = model.ManufaturerId;
					this.etModelName.Text = model.EqModelName;
				}
			}
			else
			{
				// Clearing a model resets type and manufacturer to NONE with tag 0 and unlocks
				// them. etModelName is emptied, but its Enabled state is not changed here.
				this.etEQType.Text = AppConstants.NONE;
				this.etManufacturer.Text = AppConstants.NONE;
				this.etEQType.Tag = 0;
				this.etModelName.Text = string.Empty;
				this.etManufacturer.Tag = 0;
				this.etEQType.Enabled = true;
				this.etManufacturer.Enabled = true;
			}
		}

		/// <summary>
		/// Call Dropdown Fragment for single selection
		/// </summary>
		private void CallFragmentForSingleSelection()
		{
			// This reads strDropDownField and strSelection, so callers must set both first, as
			// EtWOStatus_Click does. The field name comes back as strField in updateResult.
			Bundle args = new Bundle();
			args.PutString(AppConstants.FIELD, this.strDropDownField);
			args.PutString(AppConstants.FRAGMENT, AppConstants.ADD_EQUIPMENT);
			args.PutString(AppConstants.KEY_SELECTION, this.strSelection);

			var fragTransaction = FragmentManager.BeginTransaction();
			var droDownFragment = new DropdownSelectionDialogFragment();
			droDownFragment.Arguments = args;
			droDownFragment.SetTargetFragment(this, 1);
			droDownFragment.Show(fragTransaction, "dialog_fragment");
		}

		/// <summary>
		/// Receives Drop down selected item.
		/// </summary>
		/// <param name="data">Value of selected item</param>
		/// <param name="id">ID of selected item</param>
		/// <param name="strField">Selected Field</param>
		public void updateResult(string data, int id, string strField)
		{
			// Each branch sets three things together: the shown text, the view's Tag and the
			// matching id field. A strField that matches no branch is ignored.
			if (strField == AppConstants.MODEL)
			{
				this.etModel.Text = data;
				this.etModel.Tag = id;
				this.modelId = id;
				// Model id 0 means no model was chosen, so the dependent fields are reset and
				// unlocked. Any other id fills them from the model reference.
				if (id == 0)
				{
					this.UpdateModelReferencedFields(false);
				}
				else
				{
					this.UpdateModelReferencedFields(true);
				}
			}
			else if (strField == AppConstants.EQTYPE)
			{
				this.etEQType.Text = data;
				this.etEQType.Tag = id;
				this.eqtypeId = id;
			}
			else if (strField == AppConstants.OWNERSHIP)
			{
				this.etOwnership.Text = data;
				this.etOwnership.Tag = id;
				this.owershipId = id;
			}
			else if (strField == AppConstants.MANUFACTURER)
			{
				this.etManufacturer.Text = data;
				this.etManufacturer.Tag = id;
				this.manufactureId = id;
			}
			else if (strField == AppConstants.DEPARTMENT)
			{
				this.etDepartment.Text = data;
				this.etDepartment.Tag = id;
				this.departmentId = id;
			}
			else if (strField == AppConstants.SUPPLIER)
			{
				this.etSupplier.Text = data;
				this.etSupplier.Tag = id;
				this.supplierId = id;
			}
			else if (strField == AppConstants.PO)
			{
				this.etPO.Text = data;
				this.etPO.Tag = id;
				this.poId = id;
			}
			else if (strField == AppConstants.LOCATION)
			{
				this.etLocation.Text = data;
				this.etLocation.Tag = id;
				this.locationId = id;
			}
			else if (strField == AppConstants.DEVICE_INCLUSION)
			{
				this.etDeviceInclusion.Text = data;
				this.etDeviceInclusion.Tag = id;
				this.deviceIncludionId = id;
			}
			else if (strField == AppConstants.ASSNG_ENG)
			{
				this.etAssignedEngg.Text = data;
				this.etAssignedEngg.Tag = id;
				this.assignEnggId = id;
			}
			else if (strField == AppConstants.REQUESTER)
			{
				// A REQUESTER selection is written into the WO labor initials field and its id.
				this.etWoLaborInitials.Text = data;
				this.woLaborInitialsId = id;
				this.etWoLaborInitials.Tag = id;
			}
			else if (strField == AppConstants.STATUS)
			{
				this.etWoStatus.Text = data;
				this.woStatusId = id;
				this.etWoStatus.Tag = id;
			}
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();
			// These keys hold draft texts that GetDesription builds up. Removing them means a
			// recreated view starts from its field text, not from an earlier draft.
			AppPreferences.getInstance().RemoveActionString(AppConstants.PREDEFINE_EQTEXT);
			AppPreferences.getInstance().RemoveActionString(AppConstants.PREDEFINE_EQNOTES);
			AppPreferences.getInstance().RemoveActionString(AppConstants.PREDEFINE_WO_ACTION_TEXT);
		}

		private void ShowAlertMessage(string msg)
		{
			// Shows a one-button alert that cannot be dismissed by tapping outside it. NONE_ACTION
			// matches no branch in onYes.
			Bundle bundle = new Bundle();
			bundle.PutString(AppConstants.ALERT_TITLE, msg);
			bundle.PutString(AppConstants.ACTION, AppConstants.NONE_ACTION);
			bundle.PutBoolean(AppConstants.IS_OK_BUTTON_SELECTED, true);
			var fragTransaction = FragmentManager.BeginTransaction();
			var customDialog = new CustomAlertDialogFragment();
			customDialog.Arguments = bundle;
			customDialog.Cancelable = false;
			customDialog.SetTargetFragment(this, 1);
			customDialog.Show(fragTransaction, "custom_dilog_fragment");
		}

		/// <summary>
		/// Get the description for paret,need,equiment descriptions
		/// </summary>
		/// <param name="des">Selectedtext</param>
		/// <param name="action">concept</param>
		public void GetDesription(string des, string action)
		{
			// Each branch appends the selected predefined text to its field and then stores the
			// field text back under its key, so the stored value mirrors the field.
			if (action == AppConstants.EQUIPMENT_TEXT)
			{
				string text = AppPreferences.getInstance().getStringAction(AppConstants.PREDEFINE_EQTEXT);
				// A null stored value is normalized to empty. A non-empty stored value only
				// decides whether the field is treated as non-empty; the appended base is always
				// the field text.
				text = (text == null) ? string.Empty : AppPreferences.getInstance().getStringAction(AppConstants.PREDEFINE_EQTEXT);
				string str = (text != string.Empty) ? AppPreferences.getInstance().getStringAction(AppConstants.PREDEFINE_EQTEXT) : this.etEquipmentText.Text;
				// For example, field "Leak" and des "Replaced seal" give "Leak\nReplaced seal",
				// while an empty field gives just des. This branch tests IsNullOrEmpty, so
				// whitespace-only equipment text is appended to rather than replaced.
				if (string.IsNullOrEmpty(str))
				{
					str = des;
				}
				else if (str != string.Empty)
				{
					str = this.etEquipmentText.Text + "\n" + des;
				}

				this.etEquipmentText.Text = str;
				AppPreferences.getInstance().putStringAction(AppConstants.PREDEFINE_EQTEXT, this.etEquipmentText.Text);
			}
			else if (action == AppConstants.EQUIPMENT_NOTES)
			{
				string text = AppPreferences.getInstance().getStringAction(AppConstants.PREDEFINE_EQNOTES);
				text = (text == null) ? string.Empty : AppPreferences.getInstance().getStringAction(AppConstants.PREDEFINE_EQNOTES);
				string str = (text != string.Empty) ? AppPreferences.getInstance().getStringAction(AppConstants.PREDEFINE_EQNOTES) : this.etWONotes.Text;

				// Notes and action text use IsNullOrWhiteSpace, so a whitespace-only value is
				// replaced by des instead of getting a newline and des added.
				if (string.IsNullOrWhiteSpace(str))
				{
					str = des;
				}
				else if (str != string.Empty)
				{
					str = this.etWONotes.Text + "\n" + des;
				}

				this.etWONotes.Text = str;
				AppPreferences.getInstance().putStringAction(AppConstants.PREDEFINE_EQNOTES, this.etWONotes.Text);
			}
			else if (action == AppConstants.WO_ACTION_TEXT)
			{
				string text = AppPreferences.getInstance().getStringAction(AppConstants.PREDEFINE_WO_ACTION_TEXT);
				text = (text == null) ? string.Empty : AppPreferences.getInstance().getStringAction(AppConstants.PREDEFINE_WO_ACTION_TEXT);
				string str = (text != string.Empty) ? AppPreferences.getInstance().getStringAction(AppConstants.PREDEFINE_WO_ACTION_TEXT) : this.etWoActionText.Text;
				if (string.IsNullOrWhiteSpace(str))
				{
					str = des;
				}
				else if (str != string.Empty)
				{
					str = this.etWoActionText.Text + "\n" + des;
				}

				this.etWoActionText.Text = str;
				AppPreferences.getInstance().putStringAction(AppConstants.PREDEFINE_WO_ACTION_TEXT, this.etWoActionText.Text);
			}
		}

		/// <summary>
		/// on yes button clicked of custom dilalog
		/// </summary>
		/// <param name="action">Action received from caller fragment</param>
		/// <param name="subAction">form which child Fragment , dialog was called</param>
		/// <param name="pos">Position of item in recycler View</param>
		public void onYes(string action, string subAction, int pos)
		{
			// The action names the dialog's purpose and subAction its follow-up step. Other
			// actions, including NONE_ACTION, do nothing here.
			if (action == AppConstants.UPDATE_EQU_ACTION)
			{
				if (subAction == AppConstants.KEY_SAVE)
				{
					// The navigation menu item is checked so the drawer shows the equipment
					// section before the list fragment loads.
					this.navigationView.Menu.FindItem(Resource.Id.menu_add_equipment).SetChecked(true);
					EquipmentsListFragment equipmentList = new EquipmentsListFragment();
					((MainActivity)this.Activity).LoadFragmentManager(equipmentList, false);
				}
				else if (subAction == AppConstants.KEY_INCOM_INSP)
				{
					this.navigationView.Menu.FindItem(Resource.Id.menu_work_orders).SetChecked(true);

					int equipID = 0;
					// The equipment id is looked up by control number. It stays 0 when no
					// equipment matches, and the barcode and id are passed to the new work order.
					var objEquip = new EquipmentManager().GetEquipmentByControlno(this.etControl.Text);
					if (objEquip != null)
					{
						equipID = Convert.ToInt32(objEquip.EQInvId);
					}

					Bundle bundle = new Bundle();
					bundle.PutString(AppConstants.KEY_BARCODE, this.etControl.Text);
					bundle.PutString(AppConstants.KEY_INCOM_INSP, AppConstants.KEY_INCOM_INSP);
					bundle.PutInt("equipID", equipID);
					CreateWorkOrderFragment createWorkOrderFragment = new CreateWorkOrderFragment();
					createWorkOrderFragment.Arguments = bundle;

					((MainActivity)this.Activity).LoadFragmentManager(createWorkOrderFragment, false);
				}
			}
			else if (action == AppConstants.PERMISSION_ACTION)
			{
				// Opens this app's system settings page so permissions can be granted by hand.
				Intent intent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings,
				Android.Net.Uri.Parse("package:" + Android.App.Application.Context.PackageName));

				this.StartActivity(intent);
			}
			else if (action == UPDATE_EQU_CRE_Wo_ACTION)
			{
				// The loader is shown before the save starts. The save then runs on a new thread
				// kept in saveThread, so the UI thread is not blocked by UpdateEquipment.
				this.Activity.RunOnUiThread(() => { this.StartLoader(false); });

				this.saveThreadDelegate = new ThreadStart(this.EquipmentInsp);
				this.saveThread = new System.Threading.Thread(this.saveThreadDelegate);
				this.saveThread.Start();
			}
		}

		/// <summary>
		/// on no button is selected of custom dialog
		/// </summary>
		/// <param name="action">Action received from caller fragment</param>
		/// <param name="subAction">form which child Fragment , dialog was called</param>
		public void onNo(string action, string subAction)
		{
		}

		/// <summary>
		/// On Select dialog first selection item event
		/// </summary>
		/// <param name="action">Action received from caller fragment</param>
		/// /// <param name="currentPosition">current position of selected item</param>
		public void onEdtSelectFirst(string action, int currentPosition)
		{
			// The first dialog option is the camera. Each flag records the chosen source for the
			// matching action.
			if (action == AppConstants.ATTATCHMENT_ACTION)
			{
				this.isMultipleCameraSelected = true;
				this.SelectMultipleCamera();
			}

			if (action == AppConstants.ATTATCHMENT_INSPECTION_RESULT)
			{
				this.isMultipleCameraSelected = true;
				this.SelectMultipleCameraInspectionResult();
			}

			if (action == AppConstants.FRONT_ATTATCHMENT_ACTION)
			{
				this.isFrontCameraSelected = true;
				this.SelectSingleFrontImage();
			}

			if (action == AppConstants.BACK_ATTATCHMENT_ACTION)
			{
				// EtBtnBackImg_Click's permission callback reads isBackCameraSelected to pick
				// REQUEST_CAMERA_SINGLE_BACK as the request code.
				this.isBackCameraSelected = true;
				this.SelectSingleBackImage();
			}
		}

		/// <summary>
		/// On Select dialog second selection item event
		/// </summary>
		/// <param name="action">Action received from caller fragment</param>
		/// /// <param name="currentPosition">current position of selected item</param>
		public void onEdtSelectSecond(string action, int currentPosition)
		{
			// The second dialog option is the file or photo picker for the same four actions.
			if (action == AppConstants.ATTATCHMENT_ACTION)
			{
				this.isMultipleGallerySelected = true;
				this.SelectMultipleFiles();
			}

			if (action == AppConstants.ATTATCHMENT_INSPECTION_RESULT)
			{
				this.isMultipleCameraSelected = true;
				this.SelectMultipleFilesInspectionResult();
			}

			if (action == AppConstants.FRONT_ATTATCHMENT_ACTION)
			{
				this.isFrontFileCameraSelected = true;

				Intent intent = new Intent();
				intent.SetType("image/*");
				intent.SetAction(Intent.ActionGetContent);
				this.StartActivityForResult(Intent.CreateChooser(intent, "Select File"), SELECT_FILE_SINGLE_FRONT);
			}

			if (action == AppConstants.BACK_ATTATCHMENT_ACTION)
			{
				this.isBackFileCameraSelected = true;

				Intent intent = new Intent();
				intent.SetType("image/*");
				intent.SetAction(Intent.ActionGetContent);
				this.StartActivityForResult(Intent.CreateChooser(intent, "Select File"), SELECT_FILE_SINGLE_BACK);
			}
		}

		/// <summary>
		/// On Select dialog third selection item event
		/// </summary>
		/// <param name="action">Action received from caller fragment</param>
		/// <param name="currentPosition">current position of selected item</param>
		public void onEdtSelectThird(string action, int currentPosition)
		{
		}

		public void UpdateAttachment(VMAttachment attachment, int pos, string panel)
		{
			// "Front" and "Back" update that panel's image object and label, so the panel object
			// must already exist. Any other panel value, including null, treats pos as an index
			// into ImglstAttachment and refreshes that adapter row.
			if (panel == "Front")
			{
				this.imgFrontPanel.EquipmentDescription = attachment.Description;
				this.imgFrontPanel.EquipmentName = attachment.Name;
				this.imgFrontPanel.EquipmentImage = attachment.AttachmentString;
				this.imgFrontPanel.EQImageLocalId = attachment.EqinvLocalId;
				this.txtFrontImgName.Text = attachment.Name;
			}
			else if (panel == "Back")
			{
				this.imgBackPanel.EquipmentDescription = attachment.Description;
				this.imgBackPanel.EquipmentName = attachment.Name;
				this.imgBackPanel.EquipmentImage = attachment.AttachmentString;
				this.imgBackPanel.EQImageLocalId = attachment.EqinvLocalId;

				this.txtBackImgName.Text = attachment.Name;
			}
			else
			{
				this.ImglstAttachment[pos].EquipmentDescription = attachment.Description;
				this.ImglstAttachment[pos].EquipmentName = attachment.Name;
				this.ImglstAttachment[pos].EquipmentImage = attachment.AttachmentString;
				this.ImglstAttachment[pos].EQImageLocalId = attachment.EqinvLocalId;

				this.attachmentAdapter.NotifyItemChanged(pos);
			}
		}

		/// <summary>
		/// Gets the back image close_ click.
		/// </summary>
		private void ImgBackClose_Click(object sender, EventArgs e)
		{
			if (this.imgBackPanel != null)
			{
				// Only an attachment with a stored local id (greater than 0) is deleted through
				// EquipmentManager. One that was never saved is simply dropped.
				if (this.imgBackPanel.EQImageLocalId > 0)
				{
					new EquipmentManager().DeleteEqAttachment(this.imgBackPanel);
				}

				this.txtBackImgName.Text = string.Empty;
				this.txtBackImgName.Visibility = ViewStates.Gone;
				this.imgBackClose.Visibility = ViewStates.Gone;

				this.imgBackPanel = new EQImage();
				// A null panel is what EtBtnBackImg_Click reads as a free slot, allowing a new
				// back image to be chosen.
				this.imgBackPanel = null;
			}
		}

		/// <summary>
		/// Gets the front image close_ click.
		/// </summary>
		private void ImgFrontClose_Click(object sender, EventArgs e)
		{
			if (this.imgFrontPanel != null)
			{
				// Same steps as the back panel: delete it if it was stored, hide the label and
				// close button, then free the slot.
				if (this.imgFrontPanel.EQImageLocalId > 0)
				{
					new EquipmentManager().DeleteEqAttachment(this.imgFrontPanel);
				}

				this.txtFrontImgName.Text = string.Empty;
				this.txtFrontImgName.Visibility = ViewStates.Gone;
				this.imgFrontClose.Visibility = ViewStates.Gone;

				this.imgFrontPanel = new EQImage();
				this.imgFrontPanel = null;
			}
		}

		private void TxtBackImgName_Click(object sender, EventArgs e)
		{
			// This needs imgBackPanel to be set. The name shown in the dialog is the BACK_PANEL
			// constant, and "Back" in the bundle routes the edit to the back branch of
			// UpdateAttachment.
			VMAttachment model = new VMAttachment
			{
				EQAttachmentId = Convert.ToInt32(this.imgBackPanel.EquipmentImageId),
				AttachmentString = this.imgBackPanel.EquipmentImage,
				Description = this.imgBackPanel.EquipmentDescription,
				EqinvLocalId = this.imgBackPanel.EQImageLocalId,
				Name = AppConstants.BACK_PANEL
			};

			Bundle bundle = new Bundle();
			bundle.PutParcelable(AppConstants.KEY_VMATTACHMENT, model);
			bundle.PutString("panel", "Back");

			var fragTransaction = FragmentManager.BeginTransaction();
			var editAttachmentDialog = new EditAttachmentFragment();
			editAttachmentDialog.Arguments = bundle;
			editAttachmentDialog.SetTargetFragment(this, 1);
			editAttachmentDialog.Show(fragTransaction, "dialog_Attachment");
		}

		private void EtBtnBackImg_Click(object sender, EventArgs e)
		{
			// A new back image is offered only while the slot is empty, and only when storage-read
			// and camera permissions are both granted. The choice then returns through
			// onEdtSelectFirst or onEdtSelectSecond with BACK_ATTATCHMENT_ACTION.
			this.isBack = true;

			if (this.imgBackPanel == null)
			{
				if (ContextCompat.CheckSelfPermission(this.Activity, Android.Manifest.Permission.ReadExternalStorage) == Android.Content.PM.Permission.Granted && ContextCompat.CheckSelfPermission(this.Activity, Android.Manifest.Permission.Camera) == Android.Content.PM.Permission.Granted)
				{
					Bundle bundle = new Bundle();
					bundle.PutString(AppConstants.ALERT_TITLE, "Please Select the option to upload attachment.");
					bundle.PutString(AppConstants.ACTION, AppConstants.BACK_ATTATCHMENT_ACTION);
					bundle.PutString(AppConstants.OPTION_ONE, "Camera");
					bundle.PutString(AppConstants.OPTION_TWO, "Photos");

					var fragTransaction = FragmentManager.BeginTransaction();
					var customDialog = new CustomAlertDialogFragmentForMultiSelect();
					customDialog.Arguments = bundle;
					customDialog.SetTargetFragment(this, 1);
					customDialog.Show(fragTransaction, "custom_dilog_for_multiselect");
				}
				else
				{
					string[] requiredPermissions = new string[] { Android.Manifest.Permission.WriteExternalStorage, Android.Manifest.Permission.Camera };
					Snackbar.Make(this.rlMain, "File storage access is required to select image.", Snackbar.LengthIndefinite)
							.SetAction("OK", a =>
							{
								// The request code saved for after the permission request comes
								// from whichever back-source flag is set. If neither flag is set,
								// currentRequestCode keeps its earlier value.
								if (this.isBackCameraSelected)
								{
									this.currentRequestCode = REQUEST_CAMERA_SINGLE_BACK;
								}
								else if (this.isBackFileCameraSelected)
								{
									this.currentRequestCode = SELECT_FILE_SINGLE_BACK;
								}

								// The permission outcome arrives in the fragment's
								// permission-result callback under WRITE_FILE_REQUEST.
								this.RequestPermissions(requiredPermissions, AppConstants.WRITE_FILE_REQUEST);
							})
							.Show();
				}
			}
			else
			{
				this.ShowAlertMessage("You could only select single image for this category.");
			}
		}

		private void EtWOStatus_Click(object sender, EventArgs e)
		{
			// The service contract date is checked before the status dropdown opens. The chosen
			// status returns through updateResult's STATUS branch.
			this.CheckServiceContractDate();
			this.strDropDownField = AppConstants.STATUS;
			this.strSelection = AppConstants.SINGLE;
			this.CallFragmentForSingleSelection();
		}

		private void EtWOLaborInitials_Click(object sender, EventArgs e)
		{
			this.CheckServiceContractDate();
			this.strDropDownField = AppConstants.REQUESTER;
			this.strSelection = AppConstants.SINGLE;
			this.CallFragmentForSingleSelection();
		}

		private void ImgBtnWOIssueDate_Click(object sender, EventArgs e)
		{
			DatePickerFragment frag = DatePickerFragment.NewInstance(delegate (DateTime time)
			{
				// Only the date part of the picked value is shown, formatted with DATE_FORMAT.
				this.etWoIssueDate.Text = time.Date.ToString(global::TALRIVIA.Common.Constants.DATE_FORMAT);
			});

			frag.Show(FragmentManager, DatePickerFragment.TAG);
		}

		private void ImgBtnWOIssueTime_Click(object sender, EventArgs e)
		{
			TimePickerDialogFragment frag = TimePickerDialogFragment.NewInstance(delegate (DateTime time)
			{
				// The picked time is formatted with dateTimeFormatNew into the issue time field.
				this.etWoIssueTime.Text = time.ToString(global::TALRIVIA.Common.Constants.dateTimeFormatNew);
			});

			frag.Show(FragmentManager, DatePickerFragment.TAG);
		}
	}
}
