/*
 * Lets an attachment be passed between Android components as a Parcel that carries just its id and
 * path. The two-argument constructor stores both values in private fields and in EQAttachmentId
 * and Path. A rebuilt object therefore has those two properties set, while the name, description,
 * flags and other ids keep their defaults.
 */
using Android.OS;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace TALRIVIA.Droid.TALRIVIA.Classes
{
    public class VMAttachment : Java.Lang.Object, IParcelable
    {
        private int eqAttachmentId;
        private string attachmentPath;

        /// <summary>
        /// CreateFromParcel calls this constructor, and the private fields hold the same two values
        /// as the properties.
        /// </summary>
        public VMAttachment(int eqAttachmentId, string attachmentPath)
        {
            this.eqAttachmentId = eqAttachmentId;
            this.attachmentPath = attachmentPath;
            this.EQAttachmentId = eqAttachmentId;
            this.Path = attachmentPath;
        }
        public VMAttachment()
        {
        }

        public int EQAttachmentId { get; set; }
        public string AttachmentString { get; set; }
        public string Path { get; set; }
        public string Name { get; set; }
        public string Ext { get; set; }
        public string Count { get; set; }
        public string Description { get; set; }
        public int WOAttachmentLocalId { get; set; }

        public bool IsSync { get; set; }

        public int EqinvLocalId { get; set; }

        public bool IsFront { get; set; }
        public bool IsBack { get; set; }
        public int EqTypeId { get; set; }

        public int DescribeContents()
        {
            return 0;
        }

        /// <summary>
        /// Writes the int first and then the string, and CreateFromParcel reads them in that order
        /// as the constructor arguments.
        /// </summary>
        public void WriteToParcel(Parcel dest, [GeneratedEnum] ParcelableWriteFlags flags)
        {
            dest.WriteInt(this.EQAttachmentId);
            dest.WriteString(this.Path);
        }

        /// <summary>
        /// The static CREATOR field that Android uses to rebuild an attachment from a Parcel.
        /// </summary>
        [ExportField("CREATOR")]
        public static VMAttachmentParselableCreator InititalizeCreator()
        {
            return new VMAttachmentParselableCreator();
        }

        public class VMAttachmentParselableCreator : Java.Lang.Object, IParcelableCreator
        {

            public Java.Lang.Object CreateFromParcel(Parcel source)
            {
                // The values land in EQAttachmentId and Path.
                return new VMAttachment(source.ReadInt(), source.ReadString());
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
