/*
 * Carries a work-order summary between Android components as a Parcel. WriteToParcel writes 23
 * values, a mix of ints and strings, and the nested creator reads them back one by one in the same
 * order. A Parcel stores no field names, so changing one side without the other shifts every later
 * value into the wrong property or type. IssueDate is the only value that changes form on the way:
 * it travels as a long date string and is parsed back.
 */
using Android.OS;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System;

namespace TALRIVIA.Droid.TALRIVIA.Classes
{
    public class WOSummaryParselable : Java.Lang.Object, IParcelable
    {
        private int v1;
        private string v2;

        public WOSummaryParselable()
        {
        }

        /// <summary>
        /// Stores its arguments only in the private fields v1 and v2, and sets no property.
        /// </summary>
        public WOSummaryParselable(int v1, string v2)
        {
            this.v1 = v1;
            this.v2 = v2;
        }

        public int WoId { get; set; }
        public string WoNo { get; set; }
        public int WoTypeNo { get; set; }
        public int EquipmentId { get; set; }
        public string ControlNo { get; set; }
        public int PartId { get; set; }
        public string WoType { get; set; }
        public DateTime IssueDate { get; set; }
        public string Priority { get; set; }
        public string Department { get; set; }
        public string Location { get; set; }
        public int ProcedureId { get; set; }
        public string Procedure { get; set; }
        public int EquId { get; set; }
        public string Request { get; set; }
        public string EQType { get; set; }
        public int LocationNo { get; set; }
        public int PriorityNo { get; set; }
        public int DepartmentNo { get; set; }
        public string Speciality { get; set; }
        public int SpecialityNo { get; set; }
        public string SerialId { get; set; }
        public int EQTypeId { get; set; }

        public int DescribeContents()
        {
            return 0;
        }

        /// <summary>
        /// Request is written after DepartmentNo rather than in declaration order, so the reader
        /// must follow this sequence and not the property list.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(this.WoId);
            dest.WriteString(this.WoNo);
            dest.WriteInt(this.WoTypeNo);
            dest.WriteInt(this.EquipmentId);
            dest.WriteString(this.ControlNo);
            dest.WriteInt(this.PartId);
            dest.WriteString(this.WoType);
            // ToLongDateString keeps only the date, in the current culture's long format, so the
            // time of day is lost: an issue time of 14:30 comes back as midnight.
            dest.WriteString(this.IssueDate.ToLongDateString());
            dest.WriteString(this.Priority);
            dest.WriteString(this.Department);
            dest.WriteString(this.Location);
            dest.WriteInt(this.ProcedureId);
            dest.WriteString(this.Procedure);
            dest.WriteInt(this.EquId);
            dest.WriteInt(this.LocationNo);
            dest.WriteInt(this.PriorityNo);
            dest.WriteInt(this.DepartmentNo);
            dest.WriteString(this.Request);
            dest.WriteString(this.EQType);
            dest.WriteString(this.Speciality);
            dest.WriteString(this.SerialId);
            dest.WriteInt(this.SpecialityNo);
            dest.WriteInt(this.EQTypeId);

        }

        /// <summary>
        /// The static CREATOR field that Android looks up to rebuild summaries from a Parcel.
        /// </summary>
        [ExportField("CREATOR")]
        public static WOSummaryParselableCreator InititalizeCreator()
        {
            return new WOSummaryParselableCreator();
        }

        public class WOSummaryParselableCreator : Java.Lang.Object, IParcelableCreator
        {
            public Java.Lang.Object CreateFromParcel(Parcel source)
            {
                // Reads back all written values in the same order as WriteToParcel.
                var summary = new WOSummaryParselable();
                summary.WoId = source.ReadInt();
                summary.WoNo = source.ReadString();
                summary.WoTypeNo = source.ReadInt();
                summary.EquipmentId = source.ReadInt();
                summary.ControlNo = source.ReadString();
                summary.PartId = source.ReadInt();
                summary.WoType = source.ReadString();
                // The parse also uses the current culture, so the round trip depends on both sides
                // sharing that culture.
                string issueDate = source.ReadString();
                DateTime parsedIssueDate;
                // If the string cannot be parsed, IssueDate stays DateTime.MinValue and reading
                // continues with Priority, which keeps the order intact.
                if (DateTime.TryParse(issueDate, out parsedIssueDate))
                {
                    summary.IssueDate = parsedIssueDate;
                }
                summary.Priority = source.ReadString();
                summary.Department = source.ReadString();
                summary.Location = source.ReadString();
                summary.ProcedureId = source.ReadInt();
                summary.Procedure = source.ReadString();
                summary.EquId = source.ReadInt();
                summary.LocationNo = source.ReadInt();
                summary.PriorityNo = source.ReadInt();
                summary.DepartmentNo = source.ReadInt();
                summary.Request = source.ReadString();
                summary.EQType = source.ReadString();
                summary.Speciality = source.ReadString();
                summary.SerialId = source.ReadString();
                summary.SpecialityNo = source.ReadInt();
                summary.EQTypeId = source.ReadInt();
                return summary;
            }

            /// <summary>
            /// The array slots start as null.
            /// </summary>
            public Java.Lang.Object[] NewArray(int size)
            {
                return new Java.Lang.Object[size];
            }
        }
    }
}
