/*
 * Carries work order ids along with LoginToken. It has no table or JSON attributes, so any
 * serialization uses the property names as they stand.
 */
namespace TALRIVIA.Models
{
    public class SetWorkOrderDetails
    {
        public int ControlNo { get; set; }

        public int WorkOrderType { get; set; }

        public int Procedure { get; set; }

        public int AssigEngID { get; set; }

        public int WOPriorityId { get; set; }

        public int ParentWoID { get; set; }

        public int TaskWoID { get; set; }

        public string LoginToken { get; set; }
    }
}
