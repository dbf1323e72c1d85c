/*
 * Holds a work order number, a risk value and a deviceMac string.
 */
namespace TALRIVIA.Droid.TALRIVIA.Classes
{
    public class WorkOrder
    {
        internal string deviceMac;

        public int WorkOrderNumber { get; set; }
        public int Risk { get; set; }

    }
}
