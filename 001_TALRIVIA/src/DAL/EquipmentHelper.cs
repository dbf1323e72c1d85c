/*
 * Passes equipment, vendor, model, type, ownership and attachment requests from the rest of the
 * app to EQ2Database. Every method constructs a new EQ2Database, stores it in objDatabase and
 * forwards its arguments. Results come back as returned, except in AddNewEquipment, which turns
 * the insert's status string into a bool. Lookup lists come in overload pairs: one takes a single
 * id, and the other takes a page index and a search string. No call depends on another having run
 * first, since the field is overwritten before each use.
 */
using TALRIVIA.DL;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using System;
using System.Collections.Generic;

namespace TALRIVIA.DAL
{
    class EquipmentHelper
    {
        /// <summary>
        /// Holds only the EQ2Database built by the latest call; every method assigns it before use,
        /// so nothing carries over between calls.
        /// </summary>
        private EQ2Database objDatabase;
        internal EquipmentHelper()
        { }

        #region Equipment Models

        /// <summary>
        /// To get Equipment Model List
        /// </summary>
        /// <returns>EquipmentModel</returns>
        internal List<EquipmentModel> GetEQModelList(int _eqModelId = 0)
        {
            // The default of 0 is forwarded to GetModelList as is; what it selects is decided
            // there, not here.
            objDatabase = new EQ2Database();
            return objDatabase.GetModelList(_eqModelId);
        }
        #endregion

        #region Manufacturer - Vendors
        /// <summary>
        /// To get Manufacturer (Vendor ) List
        /// </summary>
        /// <returns>Vendors </returns>
        internal List<Vendors> GetManufacturerList(int _vendorId = 0)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetManufacturerList(_vendorId);
        }

        #endregion


        #region Save Equipment

        /// <summary>
        /// To Get Equipment List
        /// </summary>
        /// <returns>VMEquipmentListing</returns>
        internal List<VMEquipmentListing> GetEquipmentList(VMFilterCriteria filterCriteria)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetEquipmentList(filterCriteria);
        }

        /// <summary>
        /// To Get Device Inclusion List
        /// </summary>
        /// <returns>EqDeviceInclusion</returns>
        internal List<EqDeviceInclusion> GetDeviceInclusionList(Int32 _deviceInclusionId)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetDeviceInclusionList(_deviceInclusionId);
        }

        /// <summary>
        /// To Get Equipment type model list
        /// </summary>
        /// <returns>EquipmentType</returns>
        internal List<EquipmentType> GetEquipmentTypeList(int _eqID = 0)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetEquipmenttype(_eqID);
        }

        /// <summary>
        /// To get Vendor model on Vendor Id basis
        /// </summary>
        /// <returns>Vendors</returns>
        internal Vendors GetVendorById(int vendorId)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetVendorById(vendorId);
        }

        /// <summary>
        /// To get Equipment type model on Equipment type Id basis
        /// </summary>
        /// <returns>EquipmentType</returns>
        internal EquipmentType GetEQTypeById(int eqtypeId)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetEQTypeById(eqtypeId);
        }



        /// <summary>
        /// To Insert Equipment
        /// </summary>
        /// <returns>boolean</returns>
        internal bool AddNewEquipment(EquipmentInventory objEqinv, List<EQImage> lstAttachment)
        {
            objDatabase = new EQ2Database();
            // Success is an exact, case-sensitive match of the returned string with "success". Any
            // other text, such as "Success" or an error message, yields false, so the caller does
            // not receive the reason for a failed insert.
            if (objDatabase.InsertEquipement(objEqinv, lstAttachment).Equals("success"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        internal VMEQModelReference GetModelReferenceById(int modelId)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetModelReferenceById(modelId);
        }

        /// <summary>
        /// All five filters are forwarded in this order. controlNoOrSerial is one string passed as
        /// is, and GetEqInvSearcheResults decides how it is matched against control or serial
        /// numbers.
        /// </summary>
        internal List<VMEquipment> GetEqInvSearcheResults(string controlNoOrSerial, int modelId, int venderId, int eqTypeId, int costcenId)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetEqInvSearcheResults(controlNoOrSerial, modelId, venderId, eqTypeId, costcenId);
        }

        /// <summary>
        /// Returns the status text from the database layer unchanged; this helper does not
        /// interpret it.
        /// </summary>
        internal string GetValidationStatus(string controlNum, string serialNum)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetValidationStatus(controlNum, serialNum);
        }

        internal bool IsEqSaved(string controlno)
        {
            objDatabase = new EQ2Database();
            return objDatabase.IsEqSaved(controlno);
        }

        internal VMEquipment GetEquipmentByControlno(string controlno)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetEquipmentByControlno(controlno);
        }

        /// <summary>
        /// Paged overload of the Int32-based GetDeviceInclusionList: an int pageIndex plus a string
        /// search selects this one, while a single int argument goes to the id-based version.
        /// </summary>
        internal List<EqDeviceInclusion> GetDeviceInclusionList(int pageIndex, string search)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetDeviceInclusionList(pageIndex, search);
        }

        internal List<EquipmentType> GetEquipmentTypeList(int pageIndex, string search)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetEquipmenttype(pageIndex, search);
        }

        internal List<Vendors> GetManufacturerList(int pageIndex, string search)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetManufacturerList(pageIndex, search);
        }

        /// <summary>
        /// Paged counterpart of GetEQModelList(int). A call with one int always reaches the
        /// id-based overload because of its default parameter, so a search string is needed to
        /// reach this one.
        /// </summary>
        internal List<EquipmentModel> GetEQModelList(int pageIndex, string search)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetModelList(pageIndex, search);
        }

        internal List<EquipmentRequired> GetEquipmentRequiredFields()
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetEquipmentRequiredFields();
        }

        internal VMEquipment GetEquipmentData(int eqinvID)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetEquipmentData(eqinvID);
        }

        /// <summary>
        /// Unlike AddNewEquipment, the database layer already returns a bool here, so it is passed
        /// back without any string check.
        /// </summary>
        internal bool UpdateEquipment(EquipmentInventory objEquipment, List<EQImage> objAttachment)
        {
            objDatabase = new EQ2Database();
            return objDatabase.UpdateEquipment(objEquipment,objAttachment);
        }

        internal List<OwnerShip> GetOwnerShipList(int pageIndex, string search)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetOwnerShipList(pageIndex, search);
        }

        internal List<DEFText> GetEQDefaultText()
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetEQDefaultText();
        }

        /// <summary>
        /// Returns the database layer's result text unchanged, so callers must inspect the string
        /// themselves to learn the outcome.
        /// </summary>
        internal string DeleteEquipment(int eqinvID)
        {
            objDatabase = new EQ2Database();
            return objDatabase.DeleteEquipment(eqinvID);
        }

        internal Contract GetServiceDate(string ControlNo)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetServiceDate(ControlNo);
        }

        /// <summary>
        /// EQ2Database.DeleteEqAttachment catches and prints its own exceptions and this method
        /// returns nothing, so the caller gets no signal when the delete fails.
        /// </summary>
        internal void DeleteEqAttachment(EQImage item)
        {
            objDatabase = new EQ2Database();
             objDatabase.DeleteEqAttachment(item);
        }

        #endregion

    }
}
