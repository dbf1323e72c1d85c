/*
 * Shows a transparent, non-cancelable loading dialog with a spinner and an optional line of text.
 * The arguments bundle decides the text. SHOW_LOADER_ACTION sets whether the text is visible. The
 * "CrateWO" key, when it holds the literal checked below, clears the text. The COMPRESSION_LIMIT
 * preference replaces the text with the compression percentage. RetainInstance keeps the fragment
 * across configuration changes, and OnDestroyView keeps the retained dialog from being closed when
 * its view is torn down.
 */
namespace TALRIVIA.Droid.TALRIVIA.Fragments
{
    using Android.App;
    using Android.Content;
    using Android.Content.Res;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Android.Widget;
    using global::TALRIVIA.Droid.TALRIVIA.AppCommonData;
    using static global::TALRIVIA.Droid.TALRIVIA.AppCommonData.AppConstants;

    public class ProgressDialogFragment : DialogFragment
    {
        private ProgressBar progressBar;
        private TextView progressText;
        bool showloader;
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            RetainInstance = true;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.custom_progress_dialog_fragment, container, false);
            progressBar = view.FindViewById<ProgressBar>(Resource.Id.pbLoader);
            progressText = view.FindViewById<TextView>(Resource.Id.txtLoader);
            getIntentValue();
            return view;
        }
        /// <summary>
        /// Without arguments, the text keeps its layout defaults.
        /// </summary>
        private void getIntentValue()
        {
            var bundle = Arguments;
            if (bundle != null)
            {
                showloader = bundle.GetBoolean(SHOW_LOADER_ACTION);
                var str = bundle.GetString("CrateWO");
                // The compression flag comes from AppPreferences, not the bundle. It is read on
                // every call, even when the work-order key is absent.
                bool compressionLimit = Classes.AppPreferences.getInstance().GetBoolean(AppConstants.COMPRESSION_LIMIT);
                if (str == "truee")
                {
                    if (showloader)
                        progressText.Visibility = Android.Views.ViewStates.Visible;
                    else
                        progressText.Visibility = Android.Views.ViewStates.Gone;
                    progressText.Text = string.Empty;
                }
                // This branch runs after the work-order branch, so when both apply, the
                // compression message overwrites the empty text. For example, a limit of 40 gives
                // "Compressing the image by 40% .".
                if (compressionLimit)
                {
                    if (showloader)
                        progressText.Visibility = Android.Views.ViewStates.Visible;
                    else
                        progressText.Visibility = Android.Views.ViewStates.Gone;
                    int compressionvalue = AppConstants.getcomressionLimit();
                    progressText.Text = "Compressing the image by " + compressionvalue + "% .";
                }
            }
        }
        public override void OnStart()
        {
            base.OnStart();

            // The window background is made transparent so only the layout's own content is drawn.
            // Back presses and outside touches cannot close the dialog, so the caller has to
            // dismiss it.
            Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
            Dialog.SetCancelable(false);
            Dialog.SetCanceledOnTouchOutside(false);
        }

        public override void OnDestroyView()
        {
            // Clearing the dismiss message before base.OnDestroyView stops the retained dialog
            // from sending it when the view is destroyed during a configuration change.
            if (Dialog != null && RetainInstance)
            {
                Dialog.SetDismissMessage(null);
            }

            base.OnDestroyView();
        }
    }
}
