/*
 * Holds the per-employee feature switches and shift settings that arrive in the login result's
 * "Features" list and are stored in SQLite. No Table attribute is set, so sqlite-net uses the
 * class name as the table name. No JsonProperty attributes are set either, so Newtonsoft matches
 * JSON keys to these property names (case-insensitively by default).
 */
using System;
using SQLite;

namespace TALRIVIA.Models
{
    public class Features
    {
        /// <summary>
        /// The key is generated by SQLite on insert, so it is a local row number. JSON that carries
        /// a FeaturesID value is overwritten by the generated one.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int FeaturesID { get; set; }
        public int AreaTypeId { get; set; }
        public int BpCorpId { get; set; }
        public int CorpId { get; set; }
        public int EmployeeId { get; set; }
        public bool EnableBilling { get; set; }
        public bool EnableTaskWo { get; set; }
        public bool EnableWoRequiredFields { get; set; }
        public bool IsBp { get; set; }
        public bool LAllowPassAllTaskWo { get; set; }
        public bool LCallEscelation { get; set; }
        public bool LEnableDpc { get; set; }
        public bool LEnablePartRequisite { get; set; }
        public bool LEnableSignature { get; set; }
        public bool LItFields { get; set; }
        public bool LShowDueDate { get; set; }
        public bool LShowPartLocation { get; set; }
        public bool LTester { get; set; }
        public bool LTraining { get; set; }
        public bool UseContractServiceDate { get; set; }
        public bool We_AllowDepartmentChange { get; set; }
        public bool We_AllowLocationChange { get; set; }
        public bool We_AllowPriorityChange { get; set; }
        public bool We_AllowSpecialityChange { get; set; }
        public bool We_AllowWoTypeChnage { get; set; }
        public bool We_Show_DueAfterChange { get; set; }
        public bool EnableTotalHrCount { get; set; }
        public int LTesterId { get; set; }
        /// <summary>
        /// The initializers on this and the next two properties only hold when the JSON or the row
        /// leaves the value out. For example, a missing LShiftHours deserializes as 8, not 0.
        /// </summary>
        public bool LPartRequestEdit { get; set; } = true;
        public int LEmpWorkingTime { get; set; } = 40;
        public int LShiftHours { get; set; } = 8;
        public bool IsEOC { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public string Currency { get; set; }
        public Double ExpirationTime { get; set; }
    }
}
