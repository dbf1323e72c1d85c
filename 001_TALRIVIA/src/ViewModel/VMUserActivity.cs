/*
 * Records one labour activity on a work order, with its total hours held both as a number and as
 * display text.
 */
using System;

namespace TALRIVIA.ViewModel
{
    public class VMUserActivity
    {
        public int WorkOrderId { get; set; }
        public int EmployeeWOId { get; set; }
        public string ActionText { get; set; }
        public DateTime StartDateTime { get; set; }
        public double TotalLabourHrs { get; set; }
        public string LabourString { get; set; }
    }
}
