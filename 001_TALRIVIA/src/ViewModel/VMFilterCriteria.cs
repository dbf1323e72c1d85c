/*
 * Holds the search, sort, date-range and paging settings for a list query. The initializers give
 * empty search text, SortingBy 2, PageCount 1 with 50 rows per page, and -1 for PriorityId and
 * WoStatusId. Any field without an initializer keeps its type default.
 */
using System;

namespace TALRIVIA.ViewModel
{
    public class VMFilterCriteria
    {
        public int AssignEngineerId { get; set; } 
        public int ServiceAreaId { get; set; }
        public string SearchPattern { get; set; } = "";
        public SortBy SortedBy { get; set; }       
        public int PatternBy { get; set; }
        public int WorkOrderBy { get; set; }
        public string Manufacturer { get; set; }
        public string EquipmentType { get; set; }
        public string SearchByText { get; set; }
        public SearchBy SearchBy { get; set; }    
        public string Department { get; set; }
        public int DepartmentId { get; set; }
        public string Action { get; set; }
        public int SortingBy { get; set; } = 2;
        /// <summary>
        /// Date bounds without a value stay at DateTime.MinValue, so readers have to treat that
        /// value as "not given".
        /// </summary>
        public DateTime IssueStartDate { get; set; }
        public DateTime IssueEndDate { get; set; }
        public DateTime StatusStartDate { get; set; }
        public DateTime StatusEndDate { get; set; }
        public DateTime DueStartDate { get; set; }
        public DateTime DueEndDate { get; set; }
        public int PageCount { get; set; } = 1;
        public int WoListCount { get; set; } = 50;

        /// <summary>
        /// These two start at -1 instead of 0, so an unset filter is not the same value as an id of
        /// 0.
        /// </summary>
        public int PriorityId { get; set; } = -1;
        public int WoStatusId { get; set; } = -1;
    }
}
