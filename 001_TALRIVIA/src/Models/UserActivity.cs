/*
 * Maps the user_activity table, which records action text and a labour string against an empwo_id
 * and a workord_id.
 */
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    [Table("user_activity")]
    public class UserActivity
    {
        /// <summary>
        /// SQLite generates this key on insert, yet it is also exchanged in JSON as pkid, unlike
        /// the JsonIgnore local keys in the other models.
        /// </summary>
        [PrimaryKey, AutoIncrement, Column("pkid"), JsonProperty("pkid")]
        public int UserActicityId
        {
            get; set;
        }
        [Column("empwo_id"), JsonProperty("empwo_id")]
        public int EmployeeWOId
        {
            get; set;
        }
        [Column("workord_id"), JsonProperty("workord_id")]
        public int WorkOrderId
        {
            get; set;
        }
        [Column("atext"), JsonProperty("atext")]
        public string ActionText
        {
            get; set;
        }
        [Column("labourstring"), JsonProperty("labourstring")]
        public string LabourString
        {
            get; set;
        }
    }
}
