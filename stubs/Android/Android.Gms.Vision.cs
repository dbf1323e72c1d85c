// Stand-in for the Play services barcode vision binding (Android.Gms.Vision, .Barcodes): a running
// camera source sees each value the Device scans (AndroidSystem.Scan) as one barcode and hands it to
// the detector's processor.
using Android.Content;
using Android.Gms.Vision.Barcodes;
using Android.Host;
using Android.Util;
using Android.Views;

namespace Android.Gms.Vision
{
    public abstract class Detector : Java.Lang.Object
    {
        IProcessor processor;

        public void SetProcessor(IProcessor processor)
        {
            this.processor = processor;
        }

        public virtual void Release()
        {
            processor?.Release();
            processor = null;
        }

        internal abstract Java.Lang.Object Detect(string frame);

        /// <summary>
        /// Each scanned value becomes exactly one barcode, while a real detector may find none or
        /// several in a frame.
        /// </summary>
        internal void ReceiveFrame(string frame)
        {
            var items = new SparseArray();
            items.Append(0, Detect(frame));
            processor?.ReceiveDetections(new Detections(items));
        }

        public interface IProcessor
        {
            void ReceiveDetections(Detections detections);

            void Release();
        }

        public class Detections : Java.Lang.Object
        {
            public SparseArray DetectedItems { get; }

            internal Detections(SparseArray detectedItems)
            {
                DetectedItems = detectedItems;
            }
        }
    }

    public class CameraSource : Java.Lang.Object
    {
        readonly Detector detector;

        CameraSource(Detector detector)
        {
            this.detector = detector;
        }

        /// <summary>
        /// The surface holder is ignored and no camera is opened, so this stub never throws the
        /// IOException that the real Start can throw.
        /// </summary>
        public CameraSource Start(ISurfaceHolder surfaceHolder)
        {
            AndroidSystem.ScanReceived -= detector.ReceiveFrame;
            AndroidSystem.ScanReceived += detector.ReceiveFrame;
            return this;
        }

        public void Stop()
        {
            AndroidSystem.ScanReceived -= detector.ReceiveFrame;
        }

        public void Release()
        {
            Stop();
        }

        public class Builder : Java.Lang.Object
        {
            readonly Detector detector;

            public Builder(Context context, Detector detector)
            {
                this.detector = detector;
            }

            public Builder SetAutoFocusEnabled(bool autoFocusEnabled)
            {
                return this;
            }

            public CameraSource Build()
            {
                return new CameraSource(detector);
            }
        }
    }
}

namespace Android.Gms.Vision.Barcodes
{
    public enum BarcodeFormat
    {
        AllFormats = 0
    }

    public class Barcode : Java.Lang.Object
    {
        public string RawValue { get; }

        internal Barcode(string rawValue)
        {
            RawValue = rawValue;
        }
    }

    public sealed class BarcodeDetector : Detector
    {
        internal override Java.Lang.Object Detect(string frame)
        {
            return new Barcode(frame);
        }

        public class Builder : Java.Lang.Object
        {
            public Builder(Context context)
            {
            }

            public Builder SetBarcodeFormats(BarcodeFormat format)
            {
                return this;
            }

            public BarcodeDetector Build()
            {
                return new BarcodeDetector();
            }
        }
    }
}
