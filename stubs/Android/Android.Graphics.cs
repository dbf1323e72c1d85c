// Stand-in for Android.Graphics and Android.Graphics.Drawables (Mono.Android): colours, typefaces
// and a Bitmap that holds an encoded image file (decoded and re-encoded through System.Drawing).
using System;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Android.Graphics
{
    public struct Color
    {
        public byte A, R, G, B;

        public Color(int r, int g, int b, int a = 255)
        {
            R = (byte)r;
            G = (byte)g;
            B = (byte)b;
            A = (byte)a;
        }

        public static Color Black => new Color(0, 0, 0);
        public static Color White => new Color(255, 255, 255);
        public static Color Red => new Color(255, 0, 0);
        public static Color LightSeaGreen => new Color(32, 178, 170);
        public static Color Transparent => new Color(0, 0, 0, 0);

        public static Color Rgb(int red, int green, int blue) => new Color(red, green, blue);

        // "#RRGGBB" or "#AARRGGBB", as Android accepts them.
        public static Color ParseColor(string colorString)
        {
            uint v;
            // Colour names such as "red" or "gray" fail here, while Android's ParseColor accepts a
            // set of them. Other bad strings throw in both.
            if (colorString == null || !colorString.StartsWith("#") || (colorString.Length != 7 && colorString.Length != 9)
                || !uint.TryParse(colorString.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v))
            {
                throw new ArgumentException("Unknown color: " + colorString);
            }
            return new Color((int)(v >> 16) & 255, (int)(v >> 8) & 255, (int)v & 255, colorString.Length == 7 ? 255 : (int)(v >> 24));
        }

        public int ToArgb() => (A << 24) | (R << 16) | (G << 8) | B;

        public override string ToString() => "#" + ToArgb().ToString("X8");
    }

    public enum PaintFlags
    {
        UnderlineText = 8
    }

    public enum TypefaceStyle
    {
        Normal = 0
    }

    public class Typeface : Java.Lang.Object
    {
        public string FamilyName { get; }

        Typeface(string familyName)
        {
            FamilyName = familyName;
        }

        public static Typeface SansSerif { get; } = new Typeface("sans-serif");
    }

    // An encoded image (the file's bytes) with its size.
    public sealed class Bitmap : Java.Lang.Object
    {
        public byte[] Bytes { get; }
        public int Width { get; }
        public int Height { get; }

        public Bitmap(byte[] bytes, int width, int height)
        {
            Bytes = bytes;
            Width = width;
            Height = height;
        }

        public sealed class CompressFormat : Java.Lang.Object
        {
            internal readonly ImageFormat Format;

            CompressFormat(ImageFormat format)
            {
                Format = format;
            }

            public static CompressFormat Jpeg { get; } = new CompressFormat(ImageFormat.Jpeg);
        }

        // Writes the image encoded in the given format at the given quality.
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using (var image = System.Drawing.Image.FromStream(new MemoryStream(Bytes)))
            {
                var codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == format.Format.Guid);
                var parameters = new EncoderParameters(1);
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
                image.Save(stream, codec, parameters);
            }
            return true;
        }
    }

    public class BitmapFactory : Java.Lang.Object
    {
        // Null when the bytes are not an image, as on Android.
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            try
            {
                var bytes = new byte[length];
                // An offset or length outside the array also gives null here, because Array.Copy
                // throws an ArgumentException. Android throws ArrayIndexOutOfBoundsException in
                // that case.
                Array.Copy(data, offset, bytes, 0, length);
                using (var image = System.Drawing.Image.FromStream(new MemoryStream(bytes)))
                {
                    return new Bitmap(bytes, image.Width, image.Height);
                }
            }
            catch (ArgumentException)
            {
                return null;
            }
        }
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
    }

    public class ColorDrawable : Drawable
    {
        public Color Color { get; }

        public ColorDrawable(Color color)
        {
            Color = color;
        }
    }
}
