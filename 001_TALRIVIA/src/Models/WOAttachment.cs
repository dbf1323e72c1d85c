/*
 * Maps attachment rows to the woimg table, the same table and columns that WOImage uses, with
 * eqimg_id typed as int here and as string there. WOSDate stays local through JsonIgnore. IsSync
 * is serialized under its property name.
 */
using Newtonsoft.Json;
using SQLite;
using System;

namespace TALRIVIA.Models
{
    [Table("woimg")]
    public class WOAttachment
    {
        /// <summary>
        /// SQLite generates this key on insert, and it is left out of JSON. WOAttachmentId carries
        /// the shared eqimg_id.
        /// </summary>
        [PrimaryKey, AutoIncrement, Column("woimg_local_id"), JsonIgnore]
        public int WOAttachmentLocalId
        {
            get; set;
        }
        [Column("eqimg_id"), JsonProperty("eqimg_id")]
        public int WOAttachmentId
        {
            get; set;
        }
        [Column("workord_id"), JsonProperty("workord_id")]
        public int WorkOrderId
        {
            get; set;
        }
        [Column("eqimage"),JsonProperty("eqimage")]
        public string AttachmentImage
        {
            get; set;
        }
        /// <summary>
        /// Stored and exchanged as a string, unlike the int ids around it.
        /// </summary>
        [Column("training_id"), JsonProperty("training_id")]
        public string TrainingId
        {
            get; set;
        }
        [Column("eqname"), JsonProperty("eqname")]
        public string AttachmentName
        {
            get; set;
        }
        [Column("eqdescr"), JsonProperty("eqdescr")]
        public string AttachmentDescription
        {
            get; set;
        }
        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId
        {
            get; set;
        }
        [Column("wosdate"), JsonIgnore]
        public DateTime WOSDate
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
