/*
 * Holds one employee's feature switches. Every property is a boolean except EmployeeId and
 * CompressionPercentage, so any flag left unset reads as false, which means off.
 */
namespace TALRIVIA.ViewModel
{
    public class VMAppSettings
    {
       public int EmployeeId { get; set; }
       public bool ISEnableBilling { get; set; }
       public bool IsEOC{ get; set; }
       public bool ISEnableTaskWo { get; set; }
       public bool ISEnableWoRequiredFields { get; set; }
       public bool ISLAllowPassAllTaskWo { get; set; }
       public bool ISLCallEscelation { get; set; }
       public bool ISLEnableDpc { get; set; }
       public bool ISLEnablePartRequisite { get; set; }
       public bool ISLEnablePartRequestEdit { get; set; }
       public bool ISLEnableSignature { get; set; }
       public bool ISLItFields { get; set; }
       public bool ISLShowDueDate { get; set; }
       public bool ISLShowPartLocation { get; set; }
       public bool ISLTester { get; set; }
       public bool ISLTraining { get; set; }
       public bool ISUseContractServiceDate { get; set; }
       public bool ISWe_AllowDepartmentChange { get; set; }
       public bool ISWe_AllowLocationChange { get; set; }
       public bool ISWe_AllowPriorityChange { get; set; }
       public bool ISWe_AllowSpecialityChange { get; set; }
       public bool ISWe_AllowWoTypeChnage { get; set; }
       public bool ISWe_Show_DueAfterChange { get; set; }
       public bool ISEnableTotalHrCount { get; set; }        
       /// <summary>
       /// CompressionPercentage is a plain int with no range check, and it defaults to 0 when it is
       /// never set.
       /// </summary>
       public int CompressionPercentage { get; set; }
    }
}
