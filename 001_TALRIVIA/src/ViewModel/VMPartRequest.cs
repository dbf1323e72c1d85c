/*
 * Holds a part request: who asked, for which equipment, department, work order and location, with
 * contact data and VMAddPart lines. Requester and Department are int ids, with RequesterName and
 * DepartmentName as their display text. AddPartList is null until it is assigned.
 */
using System;
using System.Collections.Generic;

namespace TALRIVIA.ViewModel
{
    public class VMPartRequest
    {
        public int Requester { get; set; }
        public int EquipmentID { get; set; }
        public int Department { get; set; }
        public string DepartmentName { get; set; }
        public DateTime RequestDate { get; set; }
        public int RequestTypeID { get; set; }
        public string RequestType { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string PRNotes { get; set; }
        public int WOID { get; set; }
        public int LocationID { get; set; }
        public int AssignID { get; set; }
        public int PtRequestLocalID { get; set; }
        public int PtRequestID { get; set; }
        public List<VMAddPart> AddPartList { get; set; }
        public int ServiceAreaID { get; set; }
        public string RequesterName { get; set; }
        public bool IsIssueRequisition { get; set; }
    }
}
