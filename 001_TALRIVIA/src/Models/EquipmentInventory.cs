/*
 * Maps one equipment inventory record to the SQLite table eqinv through sqlite-net attributes, and
 * to a JSON payload through Newtonsoft.Json attributes. The class holds no logic. Each property is
 * one column, and every property carries either JsonProperty or JsonIgnore. Only the JsonProperty
 * ones travel in JSON, under the key named there; the JsonIgnore ones live only in the local
 * table. So a record filled from JSON leaves every ignored column at its type default (0, null,
 * false or DateTime.MinValue) until local code sets it, and serializing a record sends only the
 * JSON-mapped subset.
 */
using System;
using Newtonsoft.Json;
using SQLite;

namespace TALRIVIA.Models
{
    /// <summary>
    /// sqlite-net uses this name instead of the class name when it creates and queries the table,
    /// so hand-written SQL against this type must say eqinv.
    /// </summary>
    [Table("eqinv")]
    public class EquipmentInventory
    {
        #region Property

        /// <summary>
        /// Local surrogate key: sqlite-net assigns it on insert, and JsonIgnore keeps it out of
        /// every payload, so it never identifies a record outside the local database. EquipmentId
        /// below carries the JSON id instead.
        /// </summary>
        [PrimaryKey, AutoIncrement, Column("eqinv_local_id"), JsonIgnore]
        public int EquipmentLocalId { get; set; }

        /// <summary>
        /// eqinv_id is a plain column, not a key, so nothing shown stops several rows from sharing
        /// a value, for example 0 on rows where it was never set.
        /// </summary>
        [Column("eqinv_id"), JsonProperty("eqinv_id")]
        public int EquipmentId { get; set; }

        [Column("controlno"), JsonProperty("controlno")]
        public string ControlNumber { get; set; }

        /// <summary>
        /// Property names here differ from their column and JSON names (corp_id read as
        /// ServiceAreaId, and below costcen_id as DepartmentId). sqlite-net LINQ queries translate
        /// the property name, but raw SQL must use the column name.
        /// </summary>
        [Column("corp_id"), JsonProperty("corp_id")]
        public int ServiceAreaId { get; set; }

        [Column("active"), JsonProperty("active")]
        public bool IsActive { get; set; }

        [Column("vendm_id"), JsonProperty("vendm_id")]
        public int VenderManufacturerId { get; set; }

        [Column("eqtype_id"), JsonProperty("eqtype_id")]
        public int EquipmentTypeId { get; set; }

        [Column("eqmodel_id"), JsonProperty("eqmodel_id")]
        public int EquipmentModelId { get; set; }

        [Column("assetno"), JsonProperty("assetno")]
        public string AssetNumber { get; set; }

        [Column("eqserial"), JsonProperty("eqserial")]
        public string EquipmentSerial { get; set; }

        /// <summary>
        /// NextDate is text, unlike the DateTime purchase, warranty and service dates below, so any
        /// ordering or comparison on it in SQL is a string comparison.
        /// </summary>
        [Column("nextdate"), JsonProperty("nextdate")]
        public string NextDate { get; set; }

        [Column("costcen_id"), JsonProperty("costcen_id")]
        public int DepartmentId { get; set; }

        /// <summary>
        /// VendorSupplierId is the first local-only column. The locatio_id, ltester, purchase,
        /// warranty, service and ownership fields that follow it are still exchanged as JSON.
        /// </summary>
        [Column("vends_id"), JsonIgnore]
        public int VendorSupplierId { get; set; }

        [Column("locatio_id"), JsonProperty("locatio_id")]
        public int LocationId { get; set; }

        [Column("ltester"), JsonProperty("ltester")]
        public bool LTester { get; set; }

        /// <summary>
        /// Non-nullable DateTime: a payload without eqpdate leaves DateTime.MinValue here, and
        /// sqlite-net then writes that to the row as a real value rather than NULL.
        /// </summary>
        [Column("eqpdate"), JsonProperty("eqpdate")]
        public DateTime EquipmentPurchaseDate { get; set; }

        [Column("eqpcost"), JsonProperty("eqpcost")]
        public double EquipmentPurchaseCost { get; set; }

        [Column("eqwdate"), JsonProperty("eqwdate")]
        public DateTime EquipmentWarrantyDate { get; set; }

        [Column("eqsdate"), JsonProperty("eqsdate")]
        public DateTime EquipmentServiceDate { get; set; }

        [Column("ownership"), JsonProperty("ownership")]
        public string Ownership { get; set; }

        [Column("eqretdate"), JsonIgnore]
        public string EquipmentRetDate { get; set; }

        [Column("po_id"), JsonIgnore]
        public int POId { get; set; }

        [Column("eqdi_id"), JsonIgnore]
        public int EquipmentDeviceInvId { get; set; }

        [Column("eqstordate"), JsonIgnore]
        public string EquipmentStorageDate { get; set; }

        [Column("lastmaint"), JsonIgnore]
        public int LastMAInt { get; set; }

        [Column("opermanual"), JsonIgnore]
        public string OpertionalManual { get; set; }

        [Column("srvmanual"), JsonIgnore]
        public string SrvManual { get; set; }

        /// <summary>
        /// Alarm is one of the few nullable ints, along with DepartmentNo, EquipmentTypeDep,
        /// EquipmentClassId and TagNo, so these columns can hold NULL. The plain int properties
        /// always carry a number, 0 when never set.
        /// </summary>
        [Column("alarm"), JsonIgnore]
        public int? Alarm { get; set; }

        [Column("eqtext"), JsonIgnore]
        public string EquipmentText { get; set; }

        [Column("emerpow"), JsonIgnore]
        public string EmerPow { get; set; }

        [Column("upsupp"), JsonIgnore]
        public string UpSupp { get; set; }

        [Column("eqsched"), JsonIgnore]
        public DateTime EquipmentSchedule { get; set; }

        [Column("eqstorloc"), JsonIgnore]
        public string EquipmentStorageLocation { get; set; }

        [Column("schedby"), JsonIgnore]
        public string ScheduleBy { get; set; }

        [Column("ownership_id"), JsonIgnore]
        public int OwnershipID { get; set; }

        [Column("riskvalue"), JsonIgnore]
        public string RiskValue { get; set; }

        [Column("lrisk"), JsonIgnore]
        public string LRisk { get; set; }

        [Column("costcenno"), JsonIgnore]
        public int? DepartmentNo { get; set; }

        [Column("eqtypedep"), JsonIgnore]
        public int? EquipmentTypeDep { get; set; }

        [Column("eqclass_id"), JsonIgnore]
        public int? EquipmentClassId { get; set; }

        [Column("eqsystem_id"), JsonIgnore]
        public int EquipmentSystemId { get; set; }

        [Column("campus_id"), JsonIgnore]
        public int CampusId { get; set; }

        [Column("building_id"), JsonIgnore]
        public int BuildingId { get; set; }

        [Column("room_id"), JsonIgnore]
        public int RoomId { get; set; }

        [Column("floor_id"), JsonIgnore]
        public int FloorId { get; set; }

        [Column("space_id"), JsonIgnore]
        public int SpaceId { get; set; }

        [Column("wing_id"), JsonIgnore]
        public int WingId { get; set; }

        [Column("ecrinum"), JsonIgnore]
        public int EcriNumber { get; set; }

        [Column("lschedule"), JsonIgnore]
        public int LsShedule { get; set; }

        [Column("lfloat"), JsonIgnore]
        public int LFloat { get; set; }

        [Column("servicedate"), JsonIgnore]
        public string ServiceDate { get; set; }

        [Column("mproc_id"), JsonIgnore]
        public int ProcedureId { get; set; }

        [Column("pmproc_id"), JsonIgnore]
        public int PMProcedureId { get; set; }

        [Column("startdate"), JsonIgnore]
        public DateTime StartDate { get; set; }

        [Column("woprior_id"), JsonIgnore]
        public int WOPriorityId { get; set; }

        [Column("mydate"), JsonIgnore]
        public string MyDate { get; set; }

        [Column("lmydate"), JsonIgnore]
        public string LMyDate { get; set; }

        [Column("employe_id"), JsonIgnore]
        public int EmployeeId { get; set; }

        [Column("lemployee"), JsonIgnore]
        public int LEmployee { get; set; }

        [Column("suppenddate"), JsonIgnore]
        public string SuppendDate { get; set; }

        [Column("maxrepdate"), JsonIgnore]
        public string MaxRepDate { get; set; }

        [Column("lastproddate"), JsonIgnore]
        public string LastProdDate { get; set; }

        [Column("obsolete"), JsonIgnore]
        public int Obsolete { get; set; }

        [Column("prohibited"), JsonIgnore]
        public int Prohibited { get; set; }

        [Column("pmfreq"), JsonIgnore]
        public string PMFrequency { get; set; }

        [Column("wonotes"), JsonIgnore]
        public string WONotes { get; set; }

        [Column("lastdate"), JsonIgnore]
        public string LastDate { get; set; }

        [Column("manufacturer_ecri"), JsonIgnore]
        public string ManufacturerEcri { get; set; }

        [Column("retired_mproc_id"), JsonIgnore]
        public int RetiredProcedureId { get; set; }

        [Column("lretired_mproc_id"), JsonIgnore]
        public int LRetiredProcedureId { get; set; }

        [Column("linspect_id"), JsonIgnore]
        public int LInspectId { get; set; }

        [Column("lnetwork"), JsonIgnore]
        public int LNetwork { get; set; }

        [Column("ldicom"), JsonIgnore]
        public int LDiCom { get; set; }

        [Column("lnetwork_eqmodel"), JsonIgnore]
        public int LNetworkEquipmentModel { get; set; }

        [Column("ldicom_eqmodel"), JsonIgnore]
        public int LDiComEquipmentModel { get; set; }

        [Column("lnetwork_eqtype"), JsonIgnore]
        public int LNetworkEqType { get; set; }

        [Column("ldicom_eqtype"), JsonIgnore]
        public int LDiComEquipmentType { get; set; }

        [Column("lnetwork_final"), JsonIgnore]
        public int LNetworkFinal { get; set; }

        [Column("ldicom_final"), JsonIgnore]
        public int LDiComFinal { get; set; }

        [Column("pnewage"), JsonIgnore]
        public int PneWage { get; set; }

        [Column("lignorerisk"), JsonIgnore]
        public int LignoreRisk { get; set; }

        [Column("lignorerisk_final"), JsonIgnore]
        public string LIgnoreRiskFinal { get; set; }

        [Column("nignorereason_final"), JsonIgnore]
        public string NIgnoreReasonFinal { get; set; }

        [Column("nignorereason"), JsonIgnore]
        public string NIgnoreReason { get; set; }

        [Column("lloaner"), JsonIgnore]
        public string LLoaner { get; set; }

        [Column("ignorereason"), JsonIgnore]
        public string IgnoreReason { get; set; }

        [Column("ignorereason_final"), JsonIgnore]
        public string IgnoreReasonFinal { get; set; }

        [Column("gs1_udi"), JsonIgnore]
        public string Gs1Udi { get; set; }

        [Column("gmdnnum"), JsonIgnore]
        public string GmdnNumber { get; set; }

        [Column("gmdnname"), JsonIgnore]
        public string GmdnName { get; set; }

        [Column("ephi_mproc_id"), JsonIgnore]
        public int EPHIProcedureId { get; set; }

        [Column("eqrevision"), JsonIgnore]
        public string EquipmentRevision { get; set; }

        [Column("phi"), JsonIgnore]
        public string PHI { get; set; }

        [Column("llibrary"), JsonIgnore]
        public string LLibrary { get; set; }

        [Column("tagno"), JsonIgnore]
        public int? TagNo { get; set; }

        [Column("lnobackup"), JsonIgnore]
        public string LNoBackup { get; set; }

        [Column("lada"), JsonIgnore]
        public string Lada { get; set; }

        [Column("modelname"), JsonIgnore]
        public string ModelName { get; set; }

        /// <summary>
        /// IsSynch is an int, not a bool, and JsonIgnore keeps payloads from touching it, so only
        /// local code sets its value.
        /// </summary>
        [Column("isSynch"), JsonIgnore]
        public int IsSynch { get; set; }

        /// <summary>
        /// Three names diverge here: column rtls_tagno, JSON key rtls_tag, and property IsRTLS,
        /// which is a string. A payload must use rtls_tag to fill it.
        /// </summary>
        [Column("rtls_tagno"), JsonProperty("rtls_tag")]
        public string IsRTLS { get; set; }


        /// <summary>
        /// The column and JSON key differ (networkconectivity against network_connectivity), as do
        /// is_highrisk and high_risk below. Each side must keep its own spelling, or existing rows
        /// or incoming payloads stop binding to the property.
        /// </summary>
        [Column("networkconectivity"), JsonProperty("network_connectivity")]
        public bool IsNetworkConnectivity { get; set; }


        [Column("is_highrisk"), JsonProperty("high_risk")]
        public bool IsHighRisk { get; set; }


        [Column("is_vendor"), JsonIgnore]
        public bool IsVendor { get; set; }

        /// <summary>
        /// IsLocallyCreated and IsAttachment are local-only flags, which sqlite-net stores as
        /// integer 0 or 1.
        /// </summary>
        [Column("islocallycreated"), JsonIgnore]
        public bool IsLocallyCreated { get; set; }

        [Column("is_attachment"), JsonIgnore]
        public bool IsAttachment { get; set; }

        /// <summary>
        /// last_inspection_date is the last JSON-mapped property. It is a string, so it keeps
        /// whatever text deserialization produces, with no date type enforced.
        /// </summary>
        [Column("last_inspection_date"), JsonProperty("last_inspection_date")]
        public string LastInspectionDate { get; set; }

        /// <summary>
        /// IssueDate reads column wosdate. Every property from here to the end of the class is
        /// JsonIgnore.
        /// </summary>
        [Column("wosdate"), JsonIgnore]
        public DateTime IssueDate { get; set; }

        [Column("wostatus_id"), JsonIgnore]
        public int WOStatusId { get; set; }

        [Column("wostatus"), JsonIgnore]
        public string WOStatus { get; set; }

        [Column("empinit_id"), JsonIgnore]
        public int LaborInitialsId { get; set; }

        [Column("empinit"), JsonIgnore]
        public string LaborInitials { get; set; }

        [Column("totaltime"), JsonIgnore]
        public double WOTotalTime { get; set; }

        [Column("lwocreated"), JsonIgnore]
        public bool isInspectionWOCreated { get; set; }

        /// <summary>
        /// The blank line after this attribute does not detach it: it still applies to
        /// WoActionText, mapping it to column atext.
        /// </summary>
        [Column("atext"), JsonIgnore]

        public string WoActionText { get; set; }
        #endregion
    }
}
