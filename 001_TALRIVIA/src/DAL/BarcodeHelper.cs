/*
 * Routes barcode and control-number lookups to the local EQ2Database. Each method builds a fresh
 * EQ2Database, keeps it in objDatabase, and returns that call's result unchanged.
 */
using TALRIVIA.DL;
using TALRIVIA.Models;
using System.Collections.Generic;

namespace TALRIVIA.DAL
{
    public class BarcodeHelper
    {
        /// <summary>
        /// Replaced on every call, so it only holds the database object from the most recent
        /// lookup; no method reads it before assigning it.
        /// </summary>
        EQ2Database objDatabase;
        internal BarcodeHelper()
        {

        }

        internal bool SearchControlNo(string barcodeNumber)
        {
            objDatabase = new EQ2Database();
            return objDatabase.SearchBarcodeControlNo(barcodeNumber);
        }
        internal List<EquipmentInventory> CheckBarCodeNoMultiple(string barcodeNumber,int id)
        {
            objDatabase = new EQ2Database();
            return objDatabase.CheckBarcodeNumberM(barcodeNumber,id);
            
        }

        internal EquipmentInventory CheckBarCodeNo(string barcodeNumber)
        {
             objDatabase = new EQ2Database();
            return objDatabase.CheckBarcodeNumber(barcodeNumber);
        }

        internal List<GroupWorkOrder> CheckWorkOrderNo(string barcodeNumber,string eqinv_id)
        {
             objDatabase = new EQ2Database();
            return objDatabase.CheckWorkOrderInGroupwo(barcodeNumber, eqinv_id);
            
        }
    }
}
