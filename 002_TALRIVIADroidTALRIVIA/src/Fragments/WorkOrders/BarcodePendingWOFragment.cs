/*
 * Shows pending work orders as a full-screen dialog holding a list. OnCreateDialog gives the
 * dialog a window without a title, holding an empty full-size layout. OnCreateView inflates the
 * list layout, finds its views, sets the activity toolbar title and fills the RecyclerView through
 * BarcodePendingWOAdapter. OnStart then stretches the window to full size, and Cancel starts
 * MainActivity.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using TALRIVIA.Droid.TALRIVIA.Activities;
using TALRIVIA.Droid.TALRIVIA.Adapters;
using MainActivity = TALRIVIA.Droid.MainActivity;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders
{
    public class BarcodePendingWOFragment : DialogFragment
    {
        /// <summary>
        /// Set in OnCreateDialog and again in OnStart from the Dialog property.
        /// </summary>
        private Dialog dialog;
        private TextView tvWorkOrder, tvWorkoder_Value, tvControl, tv_ControlValue;
        private TextView txtTitleToolbar;
        private RecyclerView recyclerViewHourList;

        private ImageButton btnCancel;

        private Activity activity;

        /// <summary>
        /// Built in showdata each time the view is created.
        /// </summary>
        private BarcodePendingWOAdapter PendingListAdapter;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.barcode_pending_WO_list, container, false);
            activity = Activity;
            InitViews(view);

            btnCancel.Click += BtnCancel_Click;

            showdata();
            return view;
        }
        public override void OnStart()
        {
            // The size is set here because Dialog.Window belongs to the dialog that OnCreateDialog
            // has already created by this point.
            base.OnStart();
            dialog = Dialog;
            // Dialog is null when the DialogFragment is not shown as a dialog, and then no sizing
            // is done.
            if (dialog != null)
            {
                // MatchParent for both sides makes the window fill the screen.
                int width = ViewGroup.LayoutParams.MatchParent;
                int height = ViewGroup.LayoutParams.MatchParent;
                dialog.Window.SetLayout(width, height);
            }
        }
        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            RelativeLayout dimView = new RelativeLayout(Activity) as RelativeLayout;
            RelativeLayout.LayoutParams layoutParams = new RelativeLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            layoutParams.AddRule(LayoutRules.AlignParentBottom);
            dimView.LayoutParameters = layoutParams;

            dialog = base.OnCreateDialog(savedInstanceState);
            // RequestFeature has to come before SetContentView, because Android rejects window
            // features once content is set.
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            dialog.SetContentView(dimView);

            return dialog;
        }

        /// <summary>
        /// Method to set rcview,layouttype and adapter.
        /// </summary>
        private void showdata()
        {

            // This fixed id is passed straight to the adapter's constructor.
            int id = 112211;
            PendingListAdapter = new BarcodePendingWOAdapter(id, Activity);
            // The RecyclerView needs a layout manager to place rows; the default
            // LinearLayoutManager stacks them vertically.
            recyclerViewHourList.SetLayoutManager(new LinearLayoutManager(recyclerViewHourList.Context));
            recyclerViewHourList.SetItemAnimator(new DefaultItemAnimator());
            recyclerViewHourList.SetAdapter(PendingListAdapter);
            // Tells the list to draw whatever the new adapter holds.
            PendingListAdapter.NotifyDataSetChanged();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            // Starts MainActivity with a plain intent; the dialog is not dismissed here.
            Intent i = new Intent(Application.Context, typeof(MainActivity));
            StartActivity(i);
        }

        /// <summary>
        /// Initializing the views in the layout.
        /// </summary>
        /// <param name="view">Current view</param>
        private void InitViews(View view)
        {
            recyclerViewHourList = view.FindViewById<RecyclerView>(Resource.Id.recyclerViewHourListBarcode);
            btnCancel = view.FindViewById<ImageButton>(Resource.Id.btnCancel);
            // The title is set on the host activity's toolbar, not inside the dialog.
            txtTitleToolbar =Activity.FindViewById<TextView>(Resource.Id.toolbar_title);
            txtTitleToolbar.Text = "Pending Work Order";
        }
    }
}
