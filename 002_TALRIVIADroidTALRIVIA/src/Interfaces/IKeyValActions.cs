/*
 * Declares callback contracts that let one component hand a user's choice or loaded data back to
 * another: search and filter picks, yes/no alert answers, selected outcomes and procedures,
 * signatures, location and attachment updates, and paged or sorted lists. Every method returns
 * void, so all results travel through the arguments. The internal interfaces can be implemented
 * only inside this assembly.
 */
using Android.Content;
using System.Collections.Generic;

namespace TALRIVIA.Droid.TALRIVIA.Interfaces
{
    /// <summary>
    /// Both selections arrive as plain ints rather than enum values, so the implementer maps them
    /// itself; OnClear carries no data.
    /// </summary>
    public interface ISearchAction
    {
        void OnSearchByClicked(int selectedSearchBy);
        void OnFilterClicked(int selectedFilter);
        void OnClear();
    }
    public interface IPerFormPMGetData
    {
        void GetPerFormPmList(List<global::TALRIVIA.Models.PmTask> lstPMTask);
    }
    public interface IGetSelectedOutcomeCallback
    {
        void SelectedOutcomeCallback(int position, global::TALRIVIA.Models.Outcome outcome);
    }
    public interface IParsacable
    {
        void GetParsableList(Classes.VMEquipParselable mEquipParselable);
    }
    public interface IGetSortedList
    {
        void GetSortedList(IList<string> workOrderListItem);
    }
    /// <summary>
    /// This variant adds employee and group ids and an EOC flag to onYes, while onNo keeps only the
    /// two action strings.
    /// </summary>
    internal interface IYesAlertNoListenerAccept
    {
        void onYes(string action, string subAction, int emp, int group,bool EOC);
        void onNo(string action, string subAction);
    }
    internal interface IGetActionDescription
    {
        void GetDesription(string des, string action);
    }
    /// <summary>
    /// Both answers carry a barcode and its tag in place of a list position.
    /// </summary>
    public interface IYesAlertNoListenerForActivity
    {
        void onYes(string action,string barcode, int barcodeTag);
        void onNo(string action, string barcode, int barcodeTag);
    }
    /// <summary>
    /// Only the yes answer carries a position; a no answer needs just the action strings.
    /// </summary>
    public interface IYesAlertNoListener
    {
        void onYes(string action, string subAction, int pos);
        void onNo(string action, string subAction);
    }

    public interface SendDataFromDialogListener
    {
        void updateResult(string data, int id, string strField);
    }
    /// <summary>
    /// Adds an id beside the position, so the yes answer can name both the row and its record.
    /// </summary>
    internal interface IYesAlertNoListenerDelete
    {
        void onYes(string action, string subAction, int pos, int id);
        void onNo(string action, string subAction);
    }

    public interface FragmentCallback
    {
        void GetAddPartList(global::TALRIVIA.ViewModel.VMAddPart vMAddParts, int pos);
    }
   
    /// <summary>
    /// One implementer receives two separate updates: a priority hour count for the due date and a
    /// room description.
    /// </summary>
    public interface PriorityHours
    {
        void SetDueDate(int priorityHours);
        void SetRoomDescription(string roomdesc);
    }

    public interface SendDataFromDialogLocation
    {
        void UpdateLocation(int id, string desc, string roomdesc);
    }

    public interface SaveTaskInterface
    {
        void SaveTaskToList(Classes.VMTask task);
    }

    public interface SaveInvPartsTaskInterface
    {
        void SaveInvPartsTaskToList(Classes.VMTask task);
    }

    internal interface SendAttachmentToFragListener
    {
        void UpdateAttachment(Classes.VMAttachment attachment, int pos, string panel);
    }

    public interface WriteLogFile
    {
        void writelog(string data);
    }
    public interface IGetSelectedProcedure
    {
        void GetProcedureForPMTasks( int procId);
    }

    public interface FragmentBackPressedListener
    {
        void backPressed();
    }

    public interface OnLoadMoreListener
    {
        void OnLoadMore();
    }

    public interface IOnGroupSelectedListener
    {
        void OnCallPartRequest(int groupId);
    }

    /// <summary>
    /// The signature is passed as a base64 string.
    /// </summary>
    public interface IGetSignatureString
    {
        void GetSignatureData(string base64sign);
    }

    /// <summary>
    /// Same as the plain signature callback, plus a status string sent with the signature.
    /// </summary>
    public interface IGetDailySignatureString
    {
        void GetDailySignatureData(string base64sign,string status);
    }

    /// <summary>
    /// One callback per selectable field, each given the action and the current position.
    /// </summary>
    public interface IMultiSelectAlertListner
    {
        void onEdtSelectFirst(string action, int currentPosition);
        void onEdtSelectSecond(string action, int currentPosition);
        void onEdtSelectThird(string action, int currentPosition);
        void onEdtSelectFour(string action, int currentPosition);
    }
    public interface SendMultipleListFromFragListener
    {
        /// <summary>
        /// The updated selections arrive as a JavaList of KeyValData together with the name of the
        /// field they belong to.
        /// </summary>
        void updateResultForMultipleSelection(Android.Runtime.JavaList<AppCommonData.KeyValData> lstUpdated, string strField);
    }
    /// <summary>
    /// The caller supplies the Activity, the item position and whether a network connection is
    /// available.
    /// </summary>
    public interface IGetDeclineList
    {
        void GetDeclineList(Android.App.Activity activity, int itemPosition, bool IsNetConnection);
    }
    public interface IGetPMTaskVisibility
    {
        void GetWorkOrderType(int WoType);
    }
}
