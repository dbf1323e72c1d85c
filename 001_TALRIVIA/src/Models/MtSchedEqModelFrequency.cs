/*
 * Maps "mtschedeqmodelfreq" rows holding a frequency, an occurs count and a timestamp per
 * eqmodel_id. No property is marked PrimaryKey, so sqlite-net's key-based Update, Delete and Get
 * cannot be used with this type.
 */
using System;
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    [Table("mtschedeqmodelfreq")]
    public class MtSchedEqModelFrequency
    {
        /// <summary>
        /// Same column name as MtEqModelFrequencyId in the model parts schedule, which is how rows
        /// of the two tables line up.
        /// </summary>
        [Column("mt_eqm_fq_id")]
        [JsonProperty("mt_eqm_fq_id")]
        public int MtEqModelFrequencyId { get; set; }
        [Column("freq")]
        [JsonProperty("freq")]
        public int Frequency { get; set; }
        [Column("occurs")]
        [JsonProperty("occurs")]
        public int Occurs { get; set; }
        [Column("corp_id")]
        [JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
        /// <summary>
        /// Declared as bool, so both the column and the JSON value are read as a true/false flag.
        /// </summary>
        [Column("parentid")]
        [JsonProperty("parentid")]
        public bool ParentId { get; set; }
        [Column("time_stamp")]
        [JsonProperty("time_stamp")]
        public DateTime TimeStamp { get; set; }
        [Column("eqmodel_id")]
        [JsonProperty("eqmodel_id")]
        public int EqModelId { get; set; }
    }
}
