/*
 * Lets a part-list entry be passed between Android components as a Parcel. Only Notes,
 * Description, Manufacture and ManufacturePartNo are written and read back, so PartNo, PartNumber,
 * Quantity, IsUpdate, PtReqListID and EqID arrive at their defaults on the other side.
 */
using Android.OS;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System;

namespace TALRIVIA.Droid.TALRIVIA.Classes
{
    public class VMAddPartListParselable : Java.Lang.Object, IParcelable
    {
        public VMAddPartListParselable()
        {
        }

        /// <summary>
        /// Sets no property, and both arguments are discarded.
        /// </summary>
        public VMAddPartListParselable(int v, string v1)
        {
        }

        public int PartNo { get; set; }

        public string PartNumber { get; set; }

        public double Quantity { get; set; }

        public string Notes { get; set; }

        public string Description { get; set; }

        public string Manufacture { get; set; }

        public string ManufacturePartNo { get; set; }

        public bool IsUpdate { get; set; }

        public int PtReqListID { get; set; }

        public int EqID { get; set; }

        public int DescribeContents()
        {
            return 0;
        }

        /// <summary>
        /// The write order here must match the read order in CreateFromParcel, because a Parcel
        /// stores no field names.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {

            dest.WriteString(this.Notes);
            dest.WriteString(this.Description);
            dest.WriteString(this.Manufacture);
            dest.WriteString(this.ManufacturePartNo);

        }



        /// <summary>
        /// Exposes the creator as the static CREATOR field that Android looks up to rebuild
        /// instances from a Parcel.
        /// </summary>
        [ExportField("CREATOR")]
        public static VMAddPartListParselableCreator InititalizeCreator()
        {
            return new VMAddPartListParselableCreator();
        }

        public class VMAddPartListParselableCreator : Java.Lang.Object, IParcelableCreator
        {

            public Java.Lang.Object CreateFromParcel(Parcel source)
            {
                // Reads the four strings back in the order they were written.
                return new VMAddPartListParselable
                {
                    Notes = source.ReadString(),
                    Description = source.ReadString(),
                    Manufacture = source.ReadString(),
                    ManufacturePartNo = source.ReadString()
                };
            }

            /// <summary>
            /// Returns an array of nulls of the requested size.
            /// </summary>
            public Java.Lang.Object[] NewArray(int size)
            {
                return new Java.Lang.Object[size];
            }
        }
    }

}
