/*
 * Wraps EQ2Database for parts requests: listing parts and request types, adding parts to work
 * orders, creating and updating part requests and requisitions, and linking request parts. Every
 * method assigns a new EQ2Database to the objDatabase field before using it, so nothing carried in
 * that field survives from one call to the next. Methods whose database call returns a status
 * string turn it into a bool by comparing it with "success". The other methods pass the result
 * through unchanged.
 */
using System;
using System.Collections.Generic;
using TALRIVIA.DL;
using SQLite;
using TALRIVIA.Common;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;

namespace TALRIVIA.DAL
{
    public class PartRequestHelper
    {
        /// <summary>
        /// Overwritten at the start of each method, so it holds no connection state between calls.
        /// </summary>
        EQ2Database objDatabase;

        internal PartRequestHelper()
        {
        }

        #region public functions

        internal List<Parts> GetPartsInfo()
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetPartList();
        }

        /// <summary>
        /// Returns true only when EQ2Database answers with exactly "success". The comparison is
        /// ordinal and case-sensitive, so "Success" or an error message gives false.
        /// </summary>
        internal bool InsertAddPart(PartWorkOrder partData)
        {
            objDatabase = new EQ2Database();
            if (objDatabase.InsertAddPart(partData).Equals("success"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the same "success" check as InsertAddPart, and forwards the employee id alongside
        /// the part work order.
        /// </summary>
        internal bool InsertPartRequest(PartWorkOrder partwo, int empID)
        {
            objDatabase = new EQ2Database();
            if (objDatabase.InsertPartRequest(partwo, empID).Equals("success"))
            {
                return true;
            }
            return false;
        }

        internal void DeletePartWO(int wOID)
        {
            objDatabase = new EQ2Database();
            objDatabase.DeletePartWO(wOID);
        }

        internal List<PartRequestType> GetRequestType(int index, string searchText)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetRequestType(index, searchText);
        }

        internal int UpdatePartRequestOrder(VMPartRequest partwo)
        {
            objDatabase = new EQ2Database();
            return objDatabase.UpdatePartRequestOrder(partwo);
        }

        internal Parts GetAddPartsDetails(int partNO)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetAddPartsDetails(partNO);
        }

        internal VMPartRequest GetPartRequestList(int woId, int equipmentID)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetPartRequestList(woId, equipmentID);
        }

        /// <summary>
        /// Returns EQ2Database's integer result unchanged, unlike the string-returning inserts,
        /// which are mapped to bool.
        /// </summary>
        internal int InsertPartRequestWO(PtRequest ptRequest, int assignID)
        {
            objDatabase = new EQ2Database();
            return objDatabase.InsertPartRequestWO(ptRequest, assignID);
        }

        internal bool InsertRequestParts(PtRequestParts ptRequestParts)
        {
            objDatabase = new EQ2Database();
            if (objDatabase.InsertRequestParts(ptRequestParts).Equals("success"))
            {
                return true;
            }
            return false;
        }

        internal int InsertPartRequisition(PartRequisition ptRequest)
        {
            objDatabase = new EQ2Database();
            return objDatabase.InsertPartRequisition(ptRequest);
        }

        internal int InsertPtRequisitionParts(PtRequisitionParts ptRequestParts)
        {
            objDatabase = new EQ2Database();
            return objDatabase.InsertPtRequisitionParts(ptRequestParts);
        }

        internal bool UpdatePartRequisition(VMIssueRequisition objRequisition)
        {
            objDatabase = new EQ2Database();
            return objDatabase.UpdatePartRequisition(objRequisition);
        }

        internal VMIssueRequisition GetIssueRequisitonList(int ptRequisitionID, int equipmentID)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetIssueRequisitonList(ptRequisitionID, equipmentID);
        }

        /// <summary>
        /// Always passes true as the second argument, so callers can't choose the other mode. It
        /// returns the status string itself instead of a bool.
        /// </summary>
        internal string InsertPartWorkOrder(List<PartWorkOrder> lstPartWO)
        {
            objDatabase = new EQ2Database();
            return objDatabase.InsertPartWorkOrder(lstPartWO, true);
        }

        /// <summary>
        /// Forwards the list of request ids together with a single request-parts id, in that order.
        /// </summary>
        internal bool UpdatePtReqLinker(List<int> ptReqID, int ptReqPartsID)
        {
            objDatabase = new EQ2Database();
            return objDatabase.UpdatePtReqLinker(ptReqID, ptReqPartsID);
        }

        #endregion
    }
}
