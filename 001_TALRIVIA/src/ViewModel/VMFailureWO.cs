/*
 * Links a task on a parent work order to a child work order. ChildWorkOrderNumber is an int, while
 * ParentWONumber is a string.
 */
using System;

namespace TALRIVIA.ViewModel
{
    public class VMFailureWO
    {
        public int ParentWOId { get; set; }
        public string ParentWONumber { get; set; }
        public string TaskName { get; set; }
        public int TaskWOID { get; set; }
        public int TaskId { get; set; }
        public string ControlNo { get; set; }
        public int ChildWorkOrderNumber { get; set; }
        public DateTime IssueDate { get; set; }
    }
}
