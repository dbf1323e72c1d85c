/*
 * Carries one row of a work-order list as an Android parcelable so the row can be passed between
 * components. The class holds ids, visibility flags, dates and display strings. WriteToParcel
 * writes only sixteen of the strings, from ControlNumber through CategoryName, and the nested
 * creator reads them back in the same order into a fresh instance. Ids, flags and dates are not in
 * the parcel, so on the receiving side they are zero, false or DateTime.MinValue. The creator
 * reaches Java through the exported CREATOR field, which Android uses when it rebuilds the object.
 */
namespace TALRIVIA.Droid.TALRIVIA.Classes
{
    using Java.Interop;
    using System;
    using Android.Content;
    using Android.OS;
    using Android.Runtime;

    /// <summary>
    /// The Java.Lang.Object base provides the Java peer that IParcelable needs so Android can call
    /// back into this class.
    /// </summary>
    public class VMWorkOrderListParselable : Java.Lang.Object, IParcelable
    {
        /// <summary>
        /// The creator's object initializer builds instances through this parameterless
        /// constructor.
        /// </summary>
        public VMWorkOrderListParselable() { }

        /// <summary>
        /// Its arguments are not stored, so every property keeps its default value.
        /// </summary>
        public VMWorkOrderListParselable(int v, string v1)
        {
        }

        //VM
        public int WorkOrderId { get; set; }
        /// <summary>
        /// Many values come in an id, text and IsVisible group. Of each group, only the text member
        /// is written to the parcel.
        /// </summary>
        public int WorkorderNumber { get; set; }
        public bool IsVisibleWONumber { get; set; }
        public int ControlId { get; set; }
        public string ControlNumber { get; set; }
        public bool IsVisibleControl { get; set; }
        public int TypeId { get; set; }
        public int EqID { get; set; }
        public string Type { get; set; }
        public bool IsVisibleType { get; set; }
        public int ModelId { get; set; }
        public string Model { get; set; }
        public string ModelNumber { get; set; }
        public bool IsVisibleModel { get; set; }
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
        public string ColorPriority { get; set; }
        public int ManufacutrerId { get; set; }
        public string Manufacutrer { get; set; }
        public bool IsVisibleManufacutrer { get; set; }
        public string RequestText { get; set; }
        public int StatusId { get; set; }
        public string Status { get; set; }
        public bool IsVisibleStatus { get; set; }
        public int FailureId { get; set; }
        public string Failure { get; set; }
        public bool IsVisibleFailure { get; set; }
        public string WOType { get; set; }
        public int WOTypeId { get; set; }
        public bool IsWOTypeVisible { get; set; }
        /// <summary>
        /// DateTime values are not parceled, so a receiver sees DateTime.MinValue for IssueDate,
        /// DueDate and DueAfter.
        /// </summary>
        public DateTime IssueDate { get; set; }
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
        public int GroupWoId { get; set; }
        /// <summary>
        /// IsAccept and IsDecline are ints rather than bools. Like every other non-string member,
        /// they come back as 0 after a parcel round trip.
        /// </summary>
        public int IsAccept { get; set; }
        public int IsDecline { get; set; }
        public int MyProperty { get; set; }
        public int EQTypeId { get; set; }
        public int AssignEngID { get; set; }
        public int ProcedureId { get; set; }
        public string EQType { get; set; }
        public string CategoryName { get; set; }
        public int CategoryId { get; set; }
        public string SpecificName { get; set; }
        public int SpecificId { get; set; }

        public int DescribeContents()
        {
            // Zero tells Android the parcel carries no file descriptors that need special
            // handling.
            return 0;
        }

        public class VMWorkOrderListParselableCreator : Java.Lang.Object, IParcelableCreator
        {
            public Java.Lang.Object CreateFromParcel(Parcel source)
            {
                // Each read takes the next string from the parcel, so the positions must match
                // WriteToParcel exactly. For example, if ControlNumber is written as "A" and Type
                // as "B", the first read assigns "A" to ControlNumber and the second assigns "B"
                // to Type. All sixteen fields are strings, so any misordering would raise no error
                // and would silently shift values between properties.
                return new VMWorkOrderListParselable
                {
                    ControlNumber = source.ReadString(),
                    Type = source.ReadString(),
                    Model = source.ReadString(),
                    ModelNumber = source.ReadString(),
                    Department = source.ReadString(),
                    Location = source.ReadString(),
                    Speciality = source.ReadString(),
                    Intials = source.ReadString(),
                    Priority = source.ReadString(),
                    Manufacutrer = source.ReadString(),
                    Status = source.ReadString(),
                    Failure = source.ReadString(),
                    WOType = source.ReadString(),
                    EQType = source.ReadString(),
                    SpecificName = source.ReadString(),
                    CategoryName = source.ReadString()
                };
            }
            /// <summary>
            /// Android calls this when it needs an array of these objects, and each of the size
            /// slots starts as null.
            /// </summary>
            public Java.Lang.Object[] NewArray(int size)
            {
                return new Java.Lang.Object[size];
            }
        }
        /// <summary>
        /// The number and order of these writes define the parcel layout. A field added here needs
        /// a read at the same position in CreateFromParcel, or every later read picks up the wrong
        /// string. Parcel.writeString accepts null, and the matching read returns null.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteString(ControlNumber);
            dest.WriteString(Type);
            dest.WriteString(Model);
            dest.WriteString(ModelNumber);
            dest.WriteString(Department);
            dest.WriteString(Location);
            dest.WriteString(Speciality);
            dest.WriteString(Intials);
            dest.WriteString(Priority);
            dest.WriteString(Manufacutrer);
            dest.WriteString(Status);
            dest.WriteString(Failure);
            dest.WriteString(WOType);
            dest.WriteString(EQType);
            dest.WriteString(SpecificName);
            dest.WriteString(CategoryName);
        }
        /// <summary>
        /// ExportField publishes the returned creator to Java as the static CREATOR field, which
        /// Android requires to rebuild instances from a parcel.
        /// </summary>
        [ExportField("CREATOR")]
        public static VMWorkOrderListParselableCreator InititalizeCreator()
        {
            return new VMWorkOrderListParselableCreator();
        }
    }
}
