// Stand-in for the signature pad control (Xamarin.Controls.SignaturePadView): keeps the strokes
// drawn on it (a tap by the Device signs with one stroke across the pad) and renders them into a
// Bitmap through System.Drawing.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Widget;
using Color = Android.Graphics.Color;

namespace Xamarin.Controls
{
    public class SignaturePadView : RelativeLayout
    {
        const int DefaultWidth = 600, DefaultHeight = 200;
        readonly List<PointF[]> strokes = new List<PointF[]>();

        public TextView Caption { get; }
        public TextView SignaturePrompt { get; }
        public ImageView BackgroundImageView { get; }
        public Color BackgroundColor { get; set; } = Color.White;
        public Color StrokeColor { get; set; } = Color.Black;

        public SignaturePadView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            BackgroundImageView = new ImageView(context);
            Caption = new TextView(context) { Text = "Sign here" };
            SignaturePrompt = new TextView(context) { Text = "X" };
            AddView(BackgroundImageView);
            AddView(Caption);
            AddView(SignaturePrompt);
            // A click adds one fixed zigzag stroke of nine points across the 600 by 200 area,
            // unlike the library view, which builds strokes from the user's touch moves.
            Click += (sender, e) => AddStroke(Enumerable.Range(0, 9)
                .Select(i => new PointF(DefaultWidth * (i + 1) / 10f, DefaultHeight * (i % 2 == 0 ? 0.7f : 0.3f))).ToArray());
        }

        public bool IsBlank => strokes.Count == 0;

        // Every stroke's points, strokes separated by PointF.Empty.
        public PointF[] Points => strokes.SelectMany((s, i) => i == 0 ? s : new[] { PointF.Empty }.Concat(s)).ToArray();

        void AddStroke(PointF[] points)
        {
            strokes.Add(points);
        }

        // The strokes on the fill colour, cropped to them (with a margin) when asked; none for a blank pad.
        public Android.Graphics.Bitmap GetImage(Color strokeColor, Color fillColor, bool shouldCrop, bool keepAspectRatio)
        {
            if (IsBlank)
                return null;
            var all = strokes.SelectMany(s => s).ToList();
            var bounds = shouldCrop && all.Count > 0
                ? RectangleF.FromLTRB(all.Min(p => p.X) - 10, all.Min(p => p.Y) - 10, all.Max(p => p.X) + 10, all.Max(p => p.Y) + 10)
                : new RectangleF(0, 0, DefaultWidth, DefaultHeight);
            using (var image = new System.Drawing.Bitmap((int)Math.Ceiling(bounds.Width), (int)Math.Ceiling(bounds.Height)))
            using (var graphics = Graphics.FromImage(image))
            using (var pen = new Pen(System.Drawing.Color.FromArgb(strokeColor.ToArgb()), 3))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(System.Drawing.Color.FromArgb(fillColor.ToArgb()));
                graphics.TranslateTransform(-bounds.X, -bounds.Y);
                foreach (var stroke in strokes.Where(s => s.Length > 1))
                {
                    graphics.DrawLines(pen, stroke);
                }
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                return new Android.Graphics.Bitmap(stream.ToArray(), image.Width, image.Height);
            }
        }
    }
}
