/*
 * Maps task types to JSON by the listed names. It has no Table attribute, so SQLite names its
 * table TaskType after the class.
 */
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    public class TaskType
    {
        /// <summary>
        /// SQLite generates this local key, and it is left out of JSON, so tasktyp_id is the only
        /// id exchanged.
        /// </summary>
        [PrimaryKey, AutoIncrement, Column("tasktype_local_id"), JsonIgnore]
        public int TaskTypeLocalId
        {
            get; set;
        }
        [Column("tasktyp_id"), JsonProperty("tasktyp_id")]
        public int TaskTypeId
        {
            get; set;
        }
        [Column("mttypename"), JsonProperty("mttypename")]
        public int MTTypeName
        {
            get; set;
        }
        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId
        {
            get; set;
        }
        [Column("areatyp_id"), JsonProperty("areatyp_id")]
        public int AreaTypeId
        {
            get; set;
        }
    }
}
