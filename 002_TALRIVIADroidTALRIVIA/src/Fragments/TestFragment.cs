/*
 * Inflates the test layout and sets its first progress bar to 85 out of 100.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using System;

namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    public class TestFragment : Android.App.Fragment
    {
        ProgressBar progress1, progress2, progress3, progress4, progress5;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_test, container, false);
            progress1 = view.FindViewById<ProgressBar>(Resource.Id.progress1);
            // Max is set before Progress, so the value 85 is measured against 100.
            progress1.Max = 100;
            progress1.Progress = 85;
            return view;
        }
    }
}
