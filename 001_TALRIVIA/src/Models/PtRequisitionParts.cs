/*
 * Maps one part line of a requisition to the ptrequisitionparts table, with unit cost, discount
 * and tax percentages and the quantity to order. Only ServiceAreaID carries a JSON attribute, and
 * it is JsonIgnore. Newtonsoft serializes every other property under its C# name rather than its
 * column name.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("ptrequisitionparts")]
    public class PtRequisitionParts
    {
        /// <summary>
        /// SQLite generates this key on insert, independent of RequisitionPartsID (requipt_id).
        /// </summary>
        [PrimaryKey, AutoIncrement, Column("ptrequisitionparts_local_id")]
        public int RequisitionPartsLocalID
        {
            get; set;
        }
        [Column("requipt_id")]
        public int RequisitionPartsID
        {
            get; set;
        }
        [Column("corp_id"), JsonIgnore]
        public int ServiceAreaID
        {
            get; set;
        }
        [Column("unitcost")]
        public double UnitCost
        {
            get; set;
        }
        [Column("discountpercent")]
        public double DiscountPercentage
        {
            get; set;
        }
        [Column("taxpercent")]
        public double TaxPercentage
        {
            get; set;
        }
        [Column("ptrequi_id")]
        public int PTRequisitionID
        {
            get; set;
        }
        [Column("catnum")]
        public string CatalogNumber
        {
            get; set;
        }
        [Column("units_id")]
        public int UnitsID
        {
            get; set;
        }
        [Column("qty_to_order")]
        public double Quantity
        {
            get; set;
        }
    }
}
