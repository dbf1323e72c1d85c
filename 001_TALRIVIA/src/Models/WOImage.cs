/*
 * Maps a work order's image rows to the woimg table it shares with WOAttachment. Unlike
 * WOAttachment, it sends WOSDate in JSON as wosdate and has no IsSync column.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("woimg")]
    public class WOImage
    {
        /// <summary>
        /// SQLite generates this key on insert, and it is left out of JSON.
        /// </summary>
        [PrimaryKey, AutoIncrement, Column("woimg_local_id"), JsonIgnore]
        public int WOImageLocalId
        {
            get; set;
        }
        /// <summary>
        /// Typed as string here, while WOAttachment maps the same eqimg_id column as int. Rows read
        /// through both models see the value in both forms.
        /// </summary>
        [Column("eqimg_id"), JsonProperty("eqimg_id")]
        public string EquipmentImageId
        {
            get; set;
        }
        [Column("workord_id"), JsonProperty("workord_id")]
        public int WorderId
        {
            get; set;
        }
        [Column("eqimage"), JsonProperty("eqimage")]
        public string EquipmentImage
        {
            get; set;
        }
        [Column("eqname"), JsonProperty("eqname")]
        public string EquipmentName
        {
            get; set;
        }
        [Column("eqdescr"), JsonProperty("eqdescr")]
        public string EquipmentDescription
        {
            get; set;
        }
        [Column("corp_id"),JsonProperty("corp_id")]
        public int ServiceAreaId
        {
            get; set;
        }
        [Column("wosdate"), JsonProperty("wosdate")]
        public DateTime WOSDate
        {
            get; set;
        }
    }
}
