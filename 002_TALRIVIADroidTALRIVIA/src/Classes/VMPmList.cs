/*
 * Lets a task-list entry be passed between Android components as a Parcel. Only MTTaskName and
 * Reading are written and read back, so the ids, task number, text, limits, outcome and sequence
 * come back at their defaults.
 */
using Android.OS;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System;

namespace TALRIVIA.Droid.TALRIVIA.Classes
{

    public class VMPmList : Java.Lang.Object, IParcelable
    {
        public VMPmList()
        {
        }

        /// <summary>
        /// Sets no property, and both arguments are discarded.
        /// </summary>
        public VMPmList(int v, string v1)
        {
        }

        public int MTaskId { get; set; }

        public string MTTaskName { get; set; }

        public int TaskNumber { get; set; }

        public string MTText { get; set; }

        public double Minimum { get; set; }

        public double Maximum { get; set; }

        public string Reading { get; set; }

        public int Outcome { get; set; }

        public int Sequence { get; set; }

        /// <summary>
        /// Writes the task name and then the reading, and CreateFromParcel reads the same two
        /// strings in this order.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {

            dest.WriteString(this.MTTaskName);
            dest.WriteString(this.Reading);


        }

        /// <summary>
        /// The static CREATOR field that Android uses to rebuild entries from a Parcel.
        /// </summary>
        [ExportField("CREATOR")]
        public static VMPmListCreator InititalizeCreator()
        {
            return new VMPmListCreator();
        }

        public int DescribeContents()
        {
            return 0;
        }

        /// <summary>
        /// Builds VMPmList instances from a Parcel, and arrays to hold them.
        /// </summary>
        public class VMPmListCreator : Java.Lang.Object, IParcelableCreator
        {
            private int v1;
            private string v2;

            public VMPmListCreator()
            {
            }

            public VMPmListCreator(int v1, string v2)
            {
                this.v1 = v1;
                this.v2 = v2;
            }

            public Java.Lang.Object CreateFromParcel(Parcel source)
            {
                // Reads the task name, then the reading, in the order they were written.
                return new VMPmList { MTTaskName = source.ReadString(), Reading = source.ReadString() };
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
