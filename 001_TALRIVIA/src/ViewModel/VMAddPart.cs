/*
 * Describes one part line, which VMPartRequest and VMIssueRequisition both hold in lists. Total is
 * a stored value that nothing here derives from UnitCost, Quantity, DiscountPercentage and
 * TaxPercentage. PartNo is an integer while PartNumber is text.
 */
namespace TALRIVIA.ViewModel
{
    public class VMAddPart
    {
        public int PartNo { get; set; }
        public string PartNumber { get; set; }
        public double Quantity { get; set; }
        public int PtReqListID { get; set; }
        public string Notes { get; set; }
        public string Description { get; set; }
        public string Manufacturer { get; set; }
        public string ManufacturePartNo { get; set; }
        public bool IsUpdate { get; set; }
        public bool IsSaved { get; set; }
        public double UnitCost { get; set; }
        public double DiscountPercentage { get; set; }
        public double TaxPercentage { get; set; }
        public double Total { get; set; }
        public string CatalogNumber { get; set; }
        public int ServiceAreaID { get; set; }
        public int RequisitionPartsID { get; set; }
        public string CurrencySymbol { get; set; }
    }
}
