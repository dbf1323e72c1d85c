/*
 * Holds one pending work-order row, and isSelected marks whether the row is chosen. The explicit
 * constructor adds nothing beyond default initialization.
 */
namespace TALRIVIA.ViewModel
{
    public class VMPendingWorkOrder
    {
        public VMPendingWorkOrder()
        {

        }
        public string Status { get; set; }

        public string WONumber { get; set; }

        public string Priority { get; set; }

        public int WorkOrderId { get; set; }
        public string Signature { get; set; }
        public string WOType { get; set; }
        public bool isSelected { get; set; }
        public string ControlNumber { get; set; }
    }

}
