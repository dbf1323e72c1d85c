/*
 * Carries one work-order row for a list screen: the work order's data, an IsVisible boolean for
 * most shown fields, and timer, colour, layout and button state. Row-level visibility is held as
 * the text "Visible" or "Collapsed", and colours as names such as "Black". By default the accept,
 * decline, timer, button and other rows are shown, while the completion and notation rows are
 * collapsed. DateTime fields such as IssueDate, lastSyncDate and AcceptedDate stay at
 * DateTime.MinValue until set, and every numeric field starts at 0.
 */
using System;
using Talrivia.Models;

namespace TALRIVIA.ViewModel
{
    public class VMWorkOrderListing
    {
        public int WorkOrderId { get; set; }
        public int ListCount { get; set; }   
        public int PrioritySequence { get; set; }
        public int WorkorderNumber { get; set; }
        public bool IsVisibleWONumber { get; set; }
        public int GroupWoId { get; set; }
        public int AssignEngineerId { get; set; }
        public string AssignEngineer { get; set; }
        public bool IsVisibleAssignEngineer { get; set; }
        public bool IsScheduledWorkOrder { get; set; }
        public int ControlId { get; set; }
        public string ControlNumber { get; set; }
        public bool IsVisibleControl { get; set; }
        public int TypeId { get; set; }
        public string Type { get; set; }
        public bool IsVisibleType { get; set; }
        public int ModelId { get; set; }
        public string Model { get; set; }
        public string ModelNumber { get; set; }
        public bool IsVisibleModel { get; set; }
        public bool IsVisibleModelNumber { get; set; }
        public string SerialNumber { get; set; }
        public bool IsVisibleSerial { get; set; }
        public int DepartmentId { get; set; }
        public string Department { get; set; }
        public bool IsVisibleDepartment { get; set; }
        public int LocationId { get; set; }
        public string Location { get; set; }
        public bool IsVisibleLocation { get; set; }
        public int SpecialityId { get; set; }
        public string Speciality { get; set; }
        public bool IsVisibleSpeciality { get; set; }
        public int IntialId { get; set; }
        public string Intials { get; set; }
        public bool IsVisibleIntials { get; set; }
        public int PriorityId { get; set; }
        public string Priority { get; set; }
        public bool IsVisiblePriority { get; set; }
        /// <summary>
        /// ColorPriority holds colour text for the priority, in the same string form as the label
        /// colours further down.
        /// </summary>
        public string ColorPriority { get; set; }
        public int ManufacutrerId { get; set; }
        public string Manufacutrer { get; set; }
        public bool IsVisibleManufacutrer { get; set; }
        public string RequestText { get; set; }
        public bool IsVisibleRequestText { get; set; }     
        public int StatusId { get; set; }    
        public string Status { get; set; }
        public string Asset { get; set; }
        public bool IsVisibleStatus { get; set; }
        public int FailureId { get; set; }
        public string Failure { get; set; }
        public bool IsVisibleFailure { get; set; }
        public string WOType { get; set; }
        public int WOTypeId { get; set; }
        public bool IsVisibleWOType { get; set; }
        public DateTime IssueDate { get; set; }
        public DateTime StatusDate { get; set; }
        public bool IsVisibleIssueDate { get; set; }
        public DateTime DueDate { get; set; }      
        public bool IsVisibleDueDate { get; set; }
        public DateTime DueAfter { get; set; }       
        public bool IsVisibleDueAfter { get; set; }      
        public int SAId { get; set; }
        public string SA { get; set; }
        public bool IsVisibleSA { get; set; }
        public bool IsAttachment { get; set; }
        public int AttachmentId { get; set; }
        public int ContractId { get; set; }
        public bool IsContract { get; set; }
        public bool IsNetworkConnectivity { get; set; }
        public int AgeOfDevice { get; set; }
        public bool IsVisibleEPHI { get; set; }
        public bool IsVisibleRTLS { get; set; }
        /// <summary>
        /// IsAccept and IsDecline are ints rather than bools, so they can hold values other than 0
        /// and 1.
        /// </summary>
        public int IsAccept { get; set; }
        public int IsDecline { get; set; }
        /// <summary>
        /// The "00:00:00" default reads as hours, minutes and seconds, so a row without response
        /// data still shows a zero time.
        /// </summary>
        public string RespondTime { get; set; } = "00:00:00";
        public int MyProperty { get; set; }
        /// <summary>
        /// ObjTimer is typed object, so any timer stored here has to be cast back to its own type
        /// before use.
        /// </summary>
        public  object ObjTimer { get; set; }
        public string TimerLabel { get; set; } = string.Empty;
        /// <summary>
        /// The two defaults are opposite: CompletionVisibility starts "Collapsed" and
        /// OtherVisibility starts "Visible", so a new row shows the other part and hides the
        /// completion part.
        /// </summary>
        public string CompletionVisibility { get; set; } = "Collapsed";
        public string OtherVisibility { get; set; } = "Visible";
        public string CompletionLabelColor { get; set; } = "Black";
        public string ResponseLabelColor { get; set; } = "Black";
        public string IsNotationRowVisible { get; set; } = "Collapsed";
        public string IsDeclineVisible { get; set; } = "Visible";
        public string IsAcceptVisible { get; set; } = "Visible";
        /// <summary>
        /// DisableUIInteraction starts true.
        /// </summary>
        public bool DisableUIInteraction { get; set; } = true;
        public string TimerVisibility { get; set; } = "Visible";
        public int LNotPending { get; set; }
        public string CompletionTime { get; set; }
        public int Sequence { get; set; }
        public int Time { get; set; }
        /// <summary>
        /// Time, ISEscalatedTime and TempResponseTime are plain ints; only EscalationInSec names
        /// its unit, which is seconds.
        /// </summary>
        public int ISEscalatedTime { get; set; }
        public string IsButtonRowVisible { get; set; } = "Visible";
        public DateTime lastSyncDate { get; set; }
        public DateTime AcceptedDate { get; set; }
        public int TempResponseTime { get; set; }
        public DateTime RespondedDate { get; set; }
        public bool IsCompletionTimeElapsed { get; set; }
        public bool IsResponseTimeElapsed { get; set; }
        public bool IsSynch { get; set; }
        public bool IsAgeOfDevice { get; set; }
        /// <summary>
        /// IsRTLS is a string, while IsVisibleRTLS is a bool.
        /// </summary>
        public string IsRTLS { get; set; }
        /// <summary>
        /// Is_NetworkConnectivity and IsNetworkConnectivity are separate fields, so setting one
        /// leaves the other unchanged.
        /// </summary>
        public bool Is_NetworkConnectivity { get; set; }
        public bool IsHighRisk { get; set; }
        public bool IsVendor { get; set; }
        public bool IsEPHI { get; set; }
        public bool IsLocallyCreated { get; set; }
        public string CategoryName { get; set; }
        public bool IsCategoryVisible { get; set; }
        public int CategoryId { get; set; }
        public string SpecificName { get; set; }
        public bool IsSpecificVisible { get; set; }
        public bool IsFailureView { get; set; }
        public string TimerLabelEsc { get; set; }
        public int EscalationInSec { get; set; }
        public int ParentWorkorderId { get; set; }
        public int SpecificId { get; set; }
        /// <summary>
        /// The location is split into text parts from campus down to space, with no combined field
        /// here.
        /// </summary>
        public string Campus { get; set; }
        public string Building { get; set; }
        public string Wings { get; set; }
        public string Floor { get; set; }
        public string Room { get; set; }
        public string Space { get; set; }
        public bool IsActionVisible { get; set; }
        public string Action { get; set; }
        public string Background { get; set; }
        public string LaborEng { get; set; }
        public string Custodian { get; set; }
        public string Ownership { get; set; }
        public string DeclineText { get; set; }
        /// <summary>
        /// FontSize, WidthLabel and WidthText are doubles that default to 0 until set.
        /// </summary>
        public double FontSize { get; set; }
        public DateTime lastInspectionDate { get; set; }
        public double WidthLabel { get; set; }
        public double WidthText { get; set; }
        public DateTime laborStartDate { get; set; }
        public string TimerDisplay { get; set; }
        public string WorkOrderLabelName { get; set; }
        /// <summary>
        /// GridMargin is held as text, not as a numeric or structured value.
        /// </summary>
        public string GridMargin { get; set; }
    }
}
