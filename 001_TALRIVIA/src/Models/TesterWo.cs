/*
 * Links an eqinv_id to a work order in the testerwo table. RowGUID, WorkOrderSDate and Notes stay
 * local through JsonIgnore. IsSync has no JSON name, so Newtonsoft serializes it under its
 * property name.
 */
using Newtonsoft.Json;
using SQLite;
using System;

namespace TALRIVIA.Models
{
    [Table("testerwo")]
    public class TesterWo
    {
        /// <summary>
        /// SQLite generates this key on insert, and it is never sent in JSON.
        /// </summary>
        [PrimaryKey, AutoIncrement, Column("testerwo_local_id"), JsonIgnore]
        public int TesterWOLocalId
        {
            get; set;
        }
        [Column("testerwo_id"), JsonProperty("testerwo_id")]
        public int TesterWOId
        {
            get; set;
        }
        [Column("eqinv_id"), JsonProperty("eqinv_id")]
        public int EquipmentId
        {
            get; set;
        }
        [Column("workord_id"), JsonProperty("workord_id")]
        public int WorkOrderId
        {
            get; set;
        }
        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId
        {
            get; set;
        }
        [Column("rowguid"), JsonIgnore]
        public int RowGUID
        {
            get; set;
        }
        [Column("wosdate"), JsonIgnore]
        public DateTime WorkOrderSDate
        {
            get; set;
        }
        [Column("cnotes"), JsonIgnore]
        public string Notes
        {
            get; set;
        }
        /// <summary>
        /// New instances start as true unless code sets the flag to false.
        /// </summary>
        [Column("is_sync")]
        public bool IsSync { get; set; } = true;
    }
}
