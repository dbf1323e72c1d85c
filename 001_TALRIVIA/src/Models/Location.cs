/*
 * Defines two views of the same "location" table. Location maps every column, including the
 * campus, building, wing, floor, room and space ids with their descriptions, so one row holds the
 * whole placement without joins. LocationDetails maps only a subset of those columns under the
 * same table name and key. Both rely on identical column strings, so renaming a column in one
 * class without the other splits the mapping. No attribute declares links from floor_id or the
 * other ids to their own tables; the match is by value only.
 */
using System;
using SQLite;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    [Table("location")]
    public class Location
    {
        /// <summary>
        /// The server's locatio_id is the key, so saving a second object with the same id conflicts
        /// with the existing row unless it is replaced.
        /// </summary>
        [PrimaryKey]
        [Column("locatio_id")]
        [JsonProperty("locatio_id")]
        public int LocationId { get; set; }
        [Column("descr")]
        [JsonProperty("descr")]
        public string LocationDescription { get; set; }
        [Column("campus_id")]
        [JsonProperty("campus_id")]
        public int CampusId { get; set; }
        [Column("building_id")]
        [JsonProperty("building_id")]
        public int BuildingId { get; set; }
        [Column("wing_id")]
        [JsonProperty("wing_id")]
        public int WingId { get; set; }
        [Column("floor_id")]
        [JsonProperty("floor_id")]
        public int FloorId { get; set; }
        [Column("room_id")]
        [JsonProperty("room_id")]
        public int RoomId { get; set; }
        [Column("space_id")]
        [JsonProperty("space_id")]
        public int SpaceId { get; set; }
        /// <summary>
        /// Stored as a non-nullable DateTime, so a row or JSON object without it reads as
        /// DateTime.MinValue.
        /// </summary>
        [Column("startdate")]
        [JsonProperty("startdate")]
        public DateTime StartDate { get; set; }
        /// <summary>
        /// The corp_id column is surfaced as ServiceAreaId, following the other models.
        /// </summary>
        [Column("corp_id")]
        [JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }
        [Column("active")]
        [JsonProperty("active")]
        public bool IsActive { get; set; }
        [Column("campus_descr")]
        [JsonProperty("campus_descr")]
        public string CampusDescription { get; set; }
        [Column("building_descr")]
        [JsonProperty("building_descr")]
        public string BuildingDescription { get; set; }
        [Column("wing_descr")]
        [JsonProperty("wing_descr")]
        public string WingDescription { get; set; }
        [Column("floor_descr")]
        [JsonProperty("floor_descr")]
        public string FloorDescription { get; set; }
        [Column("room_descr")]
        [JsonProperty("room_descr")]
        public string RoomDescription { get; set; }
        [Column("space_descr")]
        [JsonProperty("space_descr")]
        public string SpaceDescription { get; set; }
        /// <summary>
        /// These text columns are carried through unchanged. Nothing in this class validates or
        /// trims them.
        /// </summary>
        [Column("mnemonics")]
        [JsonProperty("mnemonics")]
        public string MNemonics { get; set; }
        [Column("cnotes")]
        [JsonProperty("cnotes")]
        public string CNotes { get; set; }
        [Column("building_cnotes")]
        [JsonProperty("building_cnotes")]
        public string BuildingCNnotes { get; set; }
        [Column("sitepro_id")]
        [JsonProperty("sitepro_id")]
        public int SiteProId { get; set; }
    }
    /// <summary>
    /// Uses the same "location" table name, so a query through this type reads only the columns
    /// listed below from the same rows. The descriptions are exposed under lower-case property
    /// names that match their column names.
    /// </summary>
    [Table("location")]
    public class LocationDetails
    {
        /// <summary>
        /// Same key column as Location, so a row read through either class refers to the same
        /// record.
        /// </summary>
        [PrimaryKey]
        [Column("locatio_id")]
        [JsonProperty("locatio_id")]
        public int LocationId { get; set; }
        [Column("descr")]
        [JsonProperty("descr")]
        public string LocationDescription { get; set; }
        [Column("campus_id")]
        [JsonProperty("campus_id")]
        public int CampusId { get; set; }
        [Column("campus_descr")]
        [JsonProperty("campus_descr")]
        public  string campus_descr { get; set; }
        [Column("building_id")]
        [JsonProperty("building_id")]
        public int BuildingId { get; set; }
        [Column("building_descr")]
        [JsonProperty("building_descr")]
        public string building_descr { get; set; }
        [Column("floor_id")]
        [JsonProperty("floor_id")]
        public int FloorId { get; set; }
        [Column("floor_descr")]
        [JsonProperty("floor_descr")]
        public string floor_descr { get; set; }
        [Column("room_id")]
        [JsonProperty("room_id")]
        public int RoomId { get; set; }
        [Column("room_descr")]
        [JsonProperty("room_descr")]
        public string room_descr { get; set; }
    }
}
