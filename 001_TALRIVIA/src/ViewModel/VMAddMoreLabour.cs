/*
 * Holds one labour entry for a work order: who did it, when, how long and at what cost, with its
 * component, PO and code. Amounts mix double and decimal, so arithmetic across LaborAmount and
 * LaborCost needs an explicit conversion.
 */
using System;

namespace TALRIVIA.ViewModel
{
    public class VMAddMoreLabour
    {
        public int WorkOrderId { get; set; }
        public DateTime StartDate { get; set; }
        public double LaborAmount { get; set; }
        public double TotalTime { get; set; }
        public int EmployeeId { get; set; }
        public int ServiceAreaId { get; set; }
        public string ActionText { get; set; }
        public string LabourHistory { get; set; }
        public int ComponentId { get; set; }
        public int POId { get; set; }
        public int WOCodesId { get; set; }
        public decimal Premium { get; set; }
        public bool IsBillable { get; set; }
        public decimal LaborCost { get; set; }
        public bool PartAverage { get; set; }
    }
}
