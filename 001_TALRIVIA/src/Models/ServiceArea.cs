/*
 * Maps the areaprop table of service areas. Its key column, corp_id, is the column name that the
 * other models map to their ServiceAreaId properties.
 */
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    [Table("areaprop")]
    public class ServiceArea
    {
        /// <summary>
        /// The caller sets this key; SQLite does not generate it.
        /// </summary>
        [PrimaryKey,Column("corp_id"),JsonProperty("corp_id")]
        public int ServiceAreaId
        {
            get; set;
        }
        [Column("areaname"),JsonProperty("areaname")]
        public string ServiceAreaName
        {
            get; set;
        }
        [Column("isbp"), JsonProperty("isbp")]
        public bool ISBP { get; set; }
        [Column("areatyp_id"), JsonProperty("areatyp_id")]
        public int AreatypId { get; set; }
        [Column("sitepro_id"), JsonProperty("sitepro_id")]
        public int SiteproId { get; set; }
        [Column("deployment_mode_id"), JsonProperty("deployment_mode_id")]
        public int DeploymentModeId { get; set; }
    }
}
