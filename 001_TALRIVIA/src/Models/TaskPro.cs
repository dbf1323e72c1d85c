/*
 * Maps the taskpro table. Each row places an mtask_id at a sequence position within an mproc_id
 * for a corp_id, with interval text, approval and update flags, a creator and two timestamps.
 * Every property uses the same name for its column and its JSON field.
 */
using Newtonsoft.Json;
using SQLite;
using System;

namespace TALRIVIA.Models
{
    [Table("taskpro")]
    public class TaskPro
    {
        /// <summary>
        /// The caller supplies this key; SQLite does not generate taskpro_id.
        /// </summary>
        [PrimaryKey, Column("taskpro_id"), JsonProperty("taskpro_id")]
        public int TaskProId
        {
            get; set;
        }
        [Column("sequence"), JsonProperty("sequence")]
        public int Sequence
        {
            get; set;
        }
        [Column("mproc_id"), JsonProperty("mproc_id")]
        public int ProcedureID
        {
            get; set;
        }
        [Column("mtask_id"), JsonProperty("mtask_id")]
        public int MTaskId
        {
            get; set;
        }
        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaID
        {
            get; set;
        }
        /// <summary>
        /// Kept as text rather than a number or a TimeSpan, so any parsing happens in the code that
        /// reads it.
        /// </summary>
        [Column("interval"), JsonProperty("interval")]
        public string Interval
        {
            get; set;
        }
        [Column("rowguid"), JsonProperty("rowguid")]
        public int RowGUID
        {
            get; set;
        }
        [Column("isapproved"), JsonProperty("isapproved")]
        public bool IsApproved
        {
            get; set;
        }
        [Column("createdby"), JsonProperty("createdby")]
        public string CreatedBy
        {
            get; set;
        }
        [Column("lupdated"), JsonProperty("lupdated")]
        public bool LUpdated
        {
            get; set;
        }
        [Column("time_stamp"), JsonProperty("time_stamp")]
        public DateTime TimeStamp
        {
            get; set;
        }
        /// <summary>
        /// A plain int with no declared foreign key, so nothing here checks that the mt_eqm_fq_id
        /// it holds exists.
        /// </summary>
        [Column("mt_eqm_fq_id"), JsonProperty("mt_eqm_fq_id")]
        public int MtEqFrequencyId
        {
            get; set;
        }
        [Column("createdon"), JsonProperty("createdon")]
        public DateTime CreatedOn
        {
            get; set;
        }
    }
}
