// Stand-in for the tooltip library binding (Com.Tooltip): a builder whose Show() puts the tooltip
// (its text by its anchor view) into the list of tooltips on screen, until Dismiss(). Looks
// (gravity, colours, corners) are not kept.
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;

namespace Com.Tooltip
{
    public sealed class Tooltip : Java.Lang.Object
    {
        public static readonly List<Tooltip> Showing = new List<Tooltip>();

        public View Anchor { get; private set; }
        public string Text { get; private set; }

        public bool IsShowing
        {
            get
            {
                lock (Showing)
                {
                    return Showing.Contains(this);
                }
            }
        }

        public void Dismiss()
        {
            lock (Showing)
            {
                Showing.Remove(this);
            }
        }

        public sealed class Builder : Java.Lang.Object
        {
            readonly Tooltip tooltip = new Tooltip();

            public Builder(View anchorView)
            {
                tooltip.Anchor = anchorView;
            }

            public Builder SetText(string text)
            {
                tooltip.Text = text;
                return this;
            }

            /// <summary>
            /// This stub ignores gravity, corner radius, cancelable, dismiss-on-click and colours;
            /// the library applies them to the tooltip it shows.
            /// </summary>
            public Builder SetGravity(int gravity)
            {
                return this;
            }

            public Builder SetCornerRadius(float radius)
            {
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                return this;
            }

            public Builder SetDismissOnClick(bool isDismissOnClick)
            {
                return this;
            }

            public Builder SetTextColor(Color color)
            {
                return this;
            }

            public Builder SetBackgroundColor(Color color)
            {
                return this;
            }

            public Tooltip Show()
            {
                lock (Showing)
                {
                    Showing.Add(tooltip);
                }
                return tooltip;
            }
        }
    }
}
