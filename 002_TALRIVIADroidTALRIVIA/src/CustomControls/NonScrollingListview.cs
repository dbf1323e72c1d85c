/*
 * An expandable list that measures itself tall enough to show all its rows, so it does not scroll
 * on its own.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using System.Runtime.CompilerServices;

namespace TALRIVIA.Droid.TALRIVIA.CustomControls
{
    public class NonScrollingListview : ExpandableListView
    {

        public NonScrollingListview(Context context) : base(context) { }

        public NonScrollingListview(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public NonScrollingListview(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public NonScrollingListview(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        /// <summary>
        /// The Xamarin runtime uses this constructor to wrap an existing Java instance.
        /// </summary>
        protected NonScrollingListview(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // MeasureSpec keeps its mode in the top two bits, so the size must fit in the lower
            // 30. int.MaxValue >> 2 is 536870911, which acts as an unlimited AtMost height and
            // makes the list add up the heights of all its rows.
            var heightSpec = MeasureSpec.MakeMeasureSpec(int.MaxValue >> 2, MeasureSpecMode.AtMost);
            base.OnMeasure(widthMeasureSpec, heightSpec);
        }
    }
}
