// Stand-in for the floating action button library (Refractored.Fab): an image button.
using Android.Content;
using Android.Util;

namespace Refractored.Fab
{
    public class FloatingActionButton : Android.Widget.ImageButton
    {
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
