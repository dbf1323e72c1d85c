/*
 * Maps one costcen row to the Department class. The costcen columns are renamed as department id,
 * name and number, and the class also carries a start date, corp_id, active flag, sitepro_id and
 * areatyp_id.
 */
using System;
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    [Table("costcen")]
    public class Department
    {
        [PrimaryKey]
        [Column("costcen_id"), JsonProperty("costcen_id")]
        public int DepartmentId { get; set; }
        [Column("dptname"), JsonProperty("dptname")]
        public string DepartmentName { get; set; }
        /// <summary>
        /// costcenno is a string, not a number, so leading zeros and letters are kept.
        /// </summary>
        [Column("costcenno"), JsonProperty("costcenno")]
        public string DepartmentNumber { get; set; }
        /// <summary>
        /// A missing startdate leaves DateTime.MinValue, because the type is not nullable.
        /// </summary>
        [Column("startdate"), JsonProperty("startdate")]
        public DateTime StartDate { get; set; }
        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
        [Column("active"), JsonProperty("active")]
        public bool IsActive { get; set; }
        [Column("sitepro_id"), JsonProperty("sitepro_id")]
        public int SiteProId { get; set; }
        /// <summary>
        /// The column name areatyp_id is the same as the primary-key column of the AreaType model.
        /// </summary>
        [Column("areatyp_id"), JsonProperty("areatyp_id")]
        public int AreatypeId { get; set; }
    }
}
