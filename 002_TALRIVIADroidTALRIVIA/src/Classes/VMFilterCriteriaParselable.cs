/*
 * Holds filter and sort criteria and can be passed between Android components as a Parcel. Only
 * AssignEngineerId, SearchPattern and ServiceAreaId travel in the parcel. The rebuilt object is
 * made with the parameterless constructor, so PageCount is 1, SortingBy is Priority and every date
 * is DateTime.MinValue.
 */
using Android.OS;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System;

namespace TALRIVIA.Droid.TALRIVIA.Classes
{
    public class VMFilterCriteriaParselable : Java.Lang.Object, IParcelable
    {
        private int v1;
        private string v2;

        /// <summary>
        /// Stores its arguments only in the private fields v1 and v2, and sets no property.
        /// </summary>
        public VMFilterCriteriaParselable(int v1, string v2)
        {
            this.v1 = v1;
            this.v2 = v2;
        }

        public VMFilterCriteriaParselable()
        {
        }

        public int AssignEngineerId { get; set; }
        public int ServiceAreaId { get; set; }
        public int PriorityId { get; set; }
        public int WoStatusId { get; set; }
        public global::TALRIVIA.ViewModel.SortBy SortedBy { get; set; }
        public int PatternBy { get; set; }
        public string SearchByText { get; set; }
        public global::TALRIVIA.ViewModel.SearchBy SearchBy { get; set; }
        /// <summary>
        /// These defaults give a new or rebuilt object the first page, an empty pattern and
        /// priority order.
        /// </summary>
        public int PageCount { get; set; } = 1;
        public string SearchPattern { get; set; } = "";
        public SortingBy SortingBy { get; set; } = SortingBy.Priority;
        public string Department { get; set; }
        public string Action { get; set; }
        public DateTime IssueStartDate { get; set; }
        public DateTime IssueEndDate { get; set; }
        public DateTime StatusStartDate { get; set; }
        public DateTime StatusEndDate { get; set; }
        public DateTime DueStartDate { get; set; }
        public DateTime DueEndDate { get; set; }

        public int DescribeContents()
        {
            return 0;
        }

        /// <summary>
        /// The order is int, string, int. CreateFromParcel must read in exactly this order, or
        /// values shift into the wrong properties.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(this.AssignEngineerId);
            dest.WriteString(this.SearchPattern);
            dest.WriteInt(this.ServiceAreaId);
        }

        /// <summary>
        /// The static CREATOR field that Android looks up when unparceling this type.
        /// </summary>
        [ExportField("CREATOR")]
        public static VMFilterCriteriaParselableCreator InititalizeCreator()
        {
            return new VMFilterCriteriaParselableCreator();
        }

        public class VMFilterCriteriaParselableCreator : Java.Lang.Object, IParcelableCreator
        {

            public Java.Lang.Object CreateFromParcel(Parcel source)
            {
                // Reads the int, string and int back into the matching properties.
                return new VMFilterCriteriaParselable { AssignEngineerId = source.ReadInt(), SearchPattern = source.ReadString(), ServiceAreaId = source.ReadInt() };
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
