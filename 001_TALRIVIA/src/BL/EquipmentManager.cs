/*
 * Passes each equipment request from the screens straight to an EquipmentHelper and returns the
 * helper's answer unchanged. No method adds checks, caching or conversion of its own. Only
 * GetEquipmentList belongs to IEquipmentManager, so code that holds the interface can reach only
 * the listing. The add, update, delete, search and lookup methods need the class itself.
 */
using TALRIVIA.DAL;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using System.Collections.Generic;

namespace TALRIVIA.BL
{
    /// <summary>
    /// Business layer over EquipmentHelper for the equipment screens: listing and search, add,
    /// update and delete, and the lookups behind the equipment fields. Each method creates a new
    /// helper before it uses one, so no helper state is carried from call to call.
    /// </summary>
    public class EquipmentManager : IEquipmentManager
    {
        /// <summary>
        /// Shared by all methods of one instance; it holds whichever helper the most recent call
        /// created.
        /// </summary>
        EquipmentHelper objEquipmentHelper;

        public List<VMEquipmentListing> GetEquipmentList(VMFilterCriteria filterCriteria)
        {
            objEquipmentHelper = new EquipmentHelper();
            return objEquipmentHelper.GetEquipmentList(filterCriteria);
        }

        /// <summary>
        /// The equipment and the image list are the caller's own objects and go to the helper as
        /// they are; success comes back as a bool.
        /// </summary>
        public bool AddNewEquipment(EquipmentInventory objEqinv, List<EQImage> lstAttachment)
        {
            objEquipmentHelper = new EquipmentHelper();
            return objEquipmentHelper.AddNewEquipment(objEqinv, lstAttachment);
        }

        public bool UpdateEquipment(EquipmentInventory objEquipment, List<EQImage> objAttachment)
        {
            objEquipmentHelper = new EquipmentHelper();
            return objEquipmentHelper.UpdateEquipment(objEquipment, objAttachment);
        }

        /// <summary>
        /// Unlike add and update, delete answers with text rather than a bool, and that text comes
        /// straight from the helper.
        /// </summary>
        public string DeleteEquipment(int eqinvID)
        {
            objEquipmentHelper = new EquipmentHelper();
            return objEquipmentHelper.DeleteEquipment(eqinvID);
        }

        /// <summary>
        /// Returns nothing, so this layer tells the caller nothing about whether the attachment was
        /// removed.
        /// </summary>
        public void DeleteEqAttachment(EQImage item)
        {
            objEquipmentHelper = new EquipmentHelper();
            objEquipmentHelper.DeleteEqAttachment(item);
        }

        public VMEquipment GetEquipmentData(int eqinvID)
        {
            objEquipmentHelper = new EquipmentHelper();
            return objEquipmentHelper.GetEquipmentData(eqinvID);
        }

        public VMEquipment GetEquipmentByControlno(string controlno)
        {
            objEquipmentHelper = new EquipmentHelper();
            return objEquipmentHelper.GetEquipmentByControlno(controlno);
        }

        /// <summary>
        /// All five filters go to the helper in the same order, including empty text and 0 ids.
        /// </summary>
        public List<VMEquipment> GetEqInvSearcheResults(string controlNoOrSerial, int modelId, int venderId, int eqTypeId, int costcenId)
        {
            objEquipmentHelper = new EquipmentHelper();
            return objEquipmentHelper.GetEqInvSearcheResults(controlNoOrSerial, modelId, venderId, eqTypeId, costcenId);
        }

        /// <summary>
        /// Empty text when neither number is taken, otherwise the message to show.
        /// </summary>
        public string GetValidationStatus(string controlNum, string serialNum)
        {
            objEquipmentHelper = new EquipmentHelper();
            return objEquipmentHelper.GetValidationStatus(controlNum, serialNum);
        }

        public VMEQModelReference GetModelReferenceById(int modelId)
        {
            objEquipmentHelper = new EquipmentHelper();
            return objEquipmentHelper.GetModelReferenceById(modelId);
        }

        public List<EquipmentRequired> GetEquipmentRequiredFields()
        {
            objEquipmentHelper = new EquipmentHelper();
            return objEquipmentHelper.GetEquipmentRequiredFields();
        }

        public List<DEFText> GetEQDefaultText()
        {
            objEquipmentHelper = new EquipmentHelper();
            return objEquipmentHelper.GetEQDefaultText();
        }

        /// <summary>
        /// Takes a control number, not an eqinv id, and returns the helper's Contract for it.
        /// </summary>
        public Contract GetServiceDate(string ControlNo)
        {
            objEquipmentHelper = new EquipmentHelper();
            return objEquipmentHelper.GetServiceDate(ControlNo);
        }

        /// <summary>
        /// One-int overload; the (page index, search) overload below calls the helper overload with
        /// the same signature.
        /// </summary>
        public List<Vendors> GetManufacturerList(int vendorId)
        {
            objEquipmentHelper = new EquipmentHelper();
            return objEquipmentHelper.GetManufacturerList(vendorId);
        }

        public List<Vendors> GetManufacturerList(int pageIndex, string search)
        {
            objEquipmentHelper = new EquipmentHelper();
            return objEquipmentHelper.GetManufacturerList(pageIndex, search);
        }

        /// <summary>
        /// The paged lookups pass the page index and search text through untouched, null text
        /// included.
        /// </summary>
        public List<EquipmentType> GetEquipmentTypeList(int pageIndex, string search)
        {
            objEquipmentHelper = new EquipmentHelper();
            return objEquipmentHelper.GetEquipmentTypeList(pageIndex, search);
        }

        public List<EquipmentModel> GetEQModelList(int pageIndex, string search)
        {
            objEquipmentHelper = new EquipmentHelper();
            return objEquipmentHelper.GetEQModelList(pageIndex, search);
        }

        public List<EqDeviceInclusion> GetDeviceInclusionList(int pageIndex, string search)
        {
            objEquipmentHelper = new EquipmentHelper();
            return objEquipmentHelper.GetDeviceInclusionList(pageIndex, search);
        }

        public List<OwnerShip> GetOwnerShipList(int pageIndex, string search)
        {
            objEquipmentHelper = new EquipmentHelper();
            return objEquipmentHelper.GetOwnerShipList(pageIndex, search);
        }
    }
}
