/*
 * The container that a download JSON body is deserialized into. It is not a SQLite table. Each
 * property holds one array from the payload, under the key given in its JsonProperty. The element
 * types map their own fields with Column and JsonProperty, so each list can be stored in its table
 * after deserialization. A key that is missing from the JSON leaves its property null. An empty
 * array gives an empty list. Callers therefore need to check for null before looping over a list.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace TALRIVIA.Models
{
    public class DownloadList
    {
        [JsonProperty("buildings")]
        public IList<Building> Buildings { get; set; }
        [JsonProperty("campuses")]
        public IList<Campus> Campuses { get; set; }
        [JsonProperty("contracts")]
        public IList<Contract> Contracts { get; set; }
        /// <summary>
        /// The costcens array fills a list of Department, which maps the costcen table. The
        /// property name is singular even though it holds many rows.
        /// </summary>
        [JsonProperty("costcens")]
        public IList<Department> Department { get; set; }
        /// <summary>
        /// The dcas array becomes Component objects, which map the dca table.
        /// </summary>
        [JsonProperty("dcas")]
        public IList<Component> Component { get; set; }
        [JsonProperty("deftexts")]
        public IList<DEFText> DefTexts { get; set; }
        [JsonProperty("employees")]
        public IList<Employee> Employee { get; set; }
        [JsonProperty("empwolist")]
        public IList<EmployeeWO> EmployeeWO { get; set; }
        [JsonProperty("eqclasses")]
        public IList<EquipmentClass> EqClasses { get; set; }
        /// <summary>
        /// The eqdis key fills EqDeviceInclusion objects. Here the key and the type name do not
        /// match.
        /// </summary>
        [JsonProperty("eqdis")]
        public IList<EqDeviceInclusion> EqDis { get; set; }
        [JsonProperty("eqinvlist")]
        public IList<EquipmentInventory> EqInvList { get; set; }
        [JsonProperty("eqmodels")]
        public IList<EquipmentModel> EqModels { get; set; }
        [JsonProperty("eqsystems")]
        public IList<EquipmentSystem> EqSystems { get; set; }
        [JsonProperty("eqtypes")]
        public IList<EquipmentType> EqTypes { get; set; }
        [JsonProperty("floors")]
        public IList<Floor> Floors { get; set; }
        [JsonProperty("groupeqlist")]
        public IList<GroupEq> GroupEqList { get; set; }
        [JsonProperty("groupslist")]
        public IList<Groups> GroupsList { get; set; }
        [JsonProperty("groupwolist")]
        public IList<GroupWorkOrder> GroupWoList { get; set; }
        [JsonProperty("locations")]
        public IList<Location> Locations { get; set; }
        /// <summary>
        /// The mprocs array deserializes into the Procedure type.
        /// </summary>
        [JsonProperty("mprocs")]
        public IList<Procedure> MProcs { get; set; }
        [JsonProperty("mtasks")]
        public IList<MTask> MTasks { get; set; }
        [JsonProperty("mtspecls")]
        public IList<MTSpecial> MtSpecls { get; set; }
        [JsonProperty("partslist")]
        public IList<Parts> PartsList { get; set; }
        [JsonProperty("partwolist")]
        public IList<PartWorkOrder> PartWoList { get; set; }
        [JsonProperty("pos")]
        public IList<PO> Pos { get; set; }
        [JsonProperty("proctypes")]
        public IList<ProcedureType> ProcTypes { get; set; }
        [JsonProperty("rooms")]
        public IList<Room> Rooms { get; set; }
        /// <summary>
        /// The serviceareas list is keyed by corp_id. Many other models in this list expose that
        /// same field as ServiceAreaId.
        /// </summary>
        [JsonProperty("serviceareas")]
        public IList<ServiceArea> ServiceAreas { get; set; }
        [JsonProperty("shifts")]
        public IList<Shifts> Shifts { get; set; }
        [JsonProperty("spaces")]
        public IList<Space> Spaces { get; set; }
        [JsonProperty("subcodes")]
        public IList<Subcodes> Subcodes { get; set; }
        /// <summary>
        /// This type is in the Talrivia.Models namespace, not TALRIVIA.Models.
        /// </summary>
        [JsonProperty("taskwolist")]
        public IList<Talrivia.Models.TaskWo> TaskWoList { get; set; }
        [JsonProperty("testerwolist")]
        public IList<TesterWo> TesterWoList { get; set; }
        [JsonProperty("units")]
        public IList<Units> Units { get; set; }
        [JsonProperty("vendors")]
        public IList<Vendors> Vendors { get; set; }
        [JsonProperty("wings")]
        public IList<Wing> Wings { get; set; }
        [JsonProperty("wocodes")]
        public IList<WOCodes> WoCodes { get; set; }
        [JsonProperty("woimglist")]
        public IList<WOAttachment> WoImgList { get; set; }
        [JsonProperty("wopriorlist")]
        public IList<WOPriority> WoPriorList { get; set; }
        [JsonProperty("workordlist")]
        public IList<WorkOrder> WorkOrdList { get; set; }
        [JsonProperty("wostatlist")]
        public IList<WOStatus> WoStatList { get; set; }
        [JsonProperty("wotypelist")]
        public IList<WOType> WoTypeList { get; set; }
        /// <summary>
        /// The mtsched_* keys below each map to a separate frequency, PM or parts-schedule type.
        /// Their keys mix the singular and plural forms, such as mtsched_mproc_freq against
        /// mtsched_eqinv_freqlist, so each one must be matched exactly.
        /// </summary>
        [JsonProperty("mtsched_eqmodel_freqs")]
        public IList<MtSchedEqModelFrequency> MtSchedEqModelFrequency { get; set; }
        [JsonProperty("mtsched_eqtype_freqs")]
        public IList<MtSchedEqTypeFrequency> MtSchedEqTypeFrequency { get; set; }
        [JsonProperty("mtsched_groups_freqlist")]
        public IList<MtSchedGroupsFrequency> MtSchedGroupsFrequency { get; set; }
        [JsonProperty("mtsched_groups_pmlist")]
        public IList<MtSchedGroupsPm> MtSchedGroupsPm { get; set; }
        [JsonProperty("mtsched_mproc_freq")]
        public IList<MtSchedMprocFrequency> MtSchedMprocFrequency { get; set; }
        [JsonProperty("taskprolist")]
        public IList<TaskPro> TaskPro { get; set; }
        /// <summary>
        /// The webimagelist array fills Category objects, which map the webimages table.
        /// </summary>
        [JsonProperty("webimagelist")]
        public IList<Category> Category { get; set; }
        /// <summary>
        /// The webimagespecifsiclist key is used as it appears in the payload.
        /// </summary>
        [JsonProperty("webimagespecifsiclist")]
        public IList<Specific> Specific { get; set; }
        [JsonProperty("billingcodeslist")]
        public IList<BillingCodes> BillingCodes { get; set; }
        [JsonProperty("mtsched_eqinv_freqlist")]
        public IList<MtSchedEqinvFrequency> MtSchedEqinvFrequency { get; set; }
        [JsonProperty("mtsched_eqinv_pmlist")]
        public IList<MtSchedEqinvPm> MtSchedEqinvPm { get; set; }
        [JsonProperty("ptreqtypes")]
        public IList<PartRequestType> PartRequestType { get; set; }
        [JsonProperty("mtsched_eqinv_parts_sched")]
        public IList<MtSchedEqinvPartsSchedule> MtSchedEqinvPartsSchedule { get; set; }
        [JsonProperty("mtsched_eqmodel_parts_sched")]
        public IList<MtSchedEqModelPartsSchedule> MtSchedEqModelPartsSchedule { get;set; }
        [JsonProperty("eqinv_parts_list")]
        public IList<EqinvPartsList> EqinvPartsList { get; set; }
        [JsonProperty("eqmodel_parts_list")]
        public IList<EqModelPartsList> EqModelPartsList { get; set; }
        [JsonProperty("eqcontracts")]
        public IList<EqContract> EqContract { get; set; }
        /// <summary>
        /// DeleteList entries arrive without a local id, because that field is JsonIgnored. SQLite
        /// assigns one when each entry is inserted.
        /// </summary>
        [JsonProperty("deletedlist")]
        public IList<DeleteList> DeleteList { get; set; }
        [JsonProperty("history_hourslist")]
        public IList<HistoryHourList> HistoryHourList { get; set; }
        /// <summary>
        /// userSequence is the only camelCase key in this class. Its element type is
        /// NewUserSetupResponse.
        /// </summary>
        [JsonProperty("userSequence")]
        public IList<NewUserSetupResponse> UserSequence { get; set; } 
        /// <summary>
        /// The siteprop key fills the SitepProp type. Here the key and the type name do not match.
        /// </summary>
        [JsonProperty("siteprop")]
        public IList<SitepProp> SiteProp { get; set; } 
        /// <summary>
        /// The areatype array supplies the AreaType rows that Department references through
        /// areatyp_id.
        /// </summary>
        [JsonProperty("areatype")]
        public IList<AreaType> AreaType { get; set; }
        [JsonProperty("tasktype")]
        public IList<TaskType> TaskType { get; set; }
    }
}
