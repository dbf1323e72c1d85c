// Stand-in for Android.Views.Animations (Mono.Android): the alpha animation the app sets on a view.
namespace Android.Views.Animations
{
    public abstract class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }
    }

    public class AlphaAnimation : Animation
    {
        public float FromAlpha { get; }
        public float ToAlpha { get; }

        public AlphaAnimation(float fromAlpha, float toAlpha)
        {
            FromAlpha = fromAlpha;
            ToAlpha = toAlpha;
        }
    }
}
