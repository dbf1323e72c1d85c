/*
 * Holds one equipment list row, with its identifying numbers, display text and flags for local
 * creation and sync state.
 */
namespace TALRIVIA.ViewModel
{
    public class VMEquipmentListing
    {       
        public int EqinvID { get; set; }
        public string ControlNo { get; set; }
        public string AssetNo { get; set; }
        public string SerialNo { get; set; }
        public string Manufacturer { get; set; }
        public string EqType { get; set; }
        public string ServiceAreaName { get; set; }
        public bool IsLocallyCreated { get; set; }
        public bool IsSync { get; set; }
    }
}
