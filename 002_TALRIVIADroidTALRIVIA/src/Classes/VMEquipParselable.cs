/*
 * Wraps equipment details in a Java-bridged object that Android can flatten into a Parcel, for
 * example to hand it to another component through an Intent or Bundle. WriteToParcel writes
 * ControlId and then SerialId. The nested creator, published to Java as the CREATOR field, reads
 * those two strings back in the same order into a new instance. Every other property, including
 * the attachment list and both panel images, stays out of the parcel, so after a round trip it
 * holds its default value.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using TALRIVIA.Models;
using Java.Interop;
using System.Collections.Generic;

namespace TALRIVIA.Droid.TALRIVIA.Classes{
    /// <summary>
    /// Deriving from Java.Lang.Object gives each instance a Java peer, which IParcelable needs so
    /// the Android runtime can call DescribeContents and WriteToParcel on it.
    /// </summary>
    public class VMEquipParselable : Java.Lang.Object, IParcelable{
        public string ControlId { get; set; }
        public string AssetId { get; set; }
        public string SerialId { get; set; }
        public string GS1_UDI { get; set; }
        public int ModelId { get; set; }
        public string ModelValue { get; set; }
        public int ManufacturerId { get; set; }
        public string ManufacturerValue { get; set; }
        public int EQTypeId { get; set; }
        public string EQTypeValue { get; set; }
        public int DepartmentId { get; set; }
        public string DepartmentValue { get; set; }
        public int LocationId { get; set; }
        public string LocationValue { get; set; }
        public int DeviceInclusionId { get; set; }
        public string DeviceIncludsionValue { get; set; }
        public int SupplierId { get; set; }
        public string SupplierValue { get; set; }
        public int POId { get; set; }
        public string POValue { get; set; }
        public int AssignEnggId { get; set; }
        public string AssignEnggValue { get; set; }
        public string RevisionValue { get; set; }
        public string OwnershipValue { get; set; }        
        public string EstHours { get; set; }
        public System.DateTime WarrantyDate { get; set; }
        public System.DateTime SercviceDate { get; set; }
        public System.DateTime PurchaseDate { get; set; }        
        public string EquipmentText { get; set; }
        public string WorkOrderNotes { get; set; }
        public string PurchasePrice { get; set; }
        public System.DateTime ScheduledDate { get; set; }
        public int EQInvLocalId { get; set; }
        public System.DateTime ServiceStartDate { get; set; }
        public System.DateTime ServiceExpDate { get; set; }
        public string SchedBy { get; set; }
        public string ModelName { get; set; }
        public int EQInvId { get; set; }
        /// <summary>
        /// This list and the two image fields below are not written to the parcel, so a copy read
        /// back has null here.
        /// </summary>
        public List<EQImage> EQAttachment { get; set; }
        public EQImage imgFrontPanel;
        public EQImage imgBackPanel;
        public bool isWarranty { get; set; }
        public bool isServiceExp { get; set; }
        public bool isServiceDate { get; set; }
        public bool isPurchase { get; set; }
        public bool isSchedule { get; set; }         
        public class VMEquipParselableCreator : Java.Lang.Object, IParcelableCreator{
            public Java.Lang.Object CreateFromParcel(Parcel source){
                // The reads must follow WriteToParcel's order: the first string goes to ControlId
                // and the second to SerialId. Both are strings, so a swapped order would raise no
                // error and would just swap the two values.
                return new VMEquipParselable { ControlId = source.ReadString(), SerialId = source.ReadString() };
            }
            public Java.Lang.Object[] NewArray(int size){
                // Android calls this to size arrays of this parcelable, and every slot starts as
                // null.
                return new Java.Lang.Object[size];
            }
        }

        /// <summary>
        /// The creator's object initializer relies on this parameterless constructor.
        /// </summary>
        public VMEquipParselable() {

        }
        /// <summary>
        /// Constructor taking two values. Its arguments are not stored, so every property keeps
        /// its default: null strings and lists, zero ids, DateTime.MinValue dates and false flags.
        /// </summary>
        public VMEquipParselable(int v, string v1)
        {            
        }

        public int DescribeContents() {
            // Zero tells Android the parcel carries no file descriptors that need special
            // handling.
            return 0;
        }

        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags) {
            dest.WriteString(ControlId);
            dest.WriteString(SerialId);
        }

        /// <summary>
        /// ExportField exposes the returned creator to Java as the static CREATOR field, which
        /// Android looks up when it rebuilds this type from a parcel.
        /// </summary>
        [ExportField("CREATOR")]
        public static VMEquipParselableCreator InititalizeCreator(){
            return new VMEquipParselableCreator();
        }
    }
}
