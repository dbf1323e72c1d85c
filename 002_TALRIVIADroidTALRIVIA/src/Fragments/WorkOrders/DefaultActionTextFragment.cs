/*
 * Shows a bottom-aligned dialog without a title that lists preset text entries for either
 * work-order updates or equipment, depending on the Fragment argument. OnCreateView inflates the
 * layout, reads the employee id and arguments, hooks the cancel button and then fills the list.
 * The arguments must be read before ShowPopUp, because ShowPopUp picks its data source from them.
 * The adapter is given this fragment, and SetDescription is internal: it forwards a chosen text
 * with the action to the target fragment through IGetActionDescription and closes the dialog.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TALRIVIA.BL;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Models;
using System.Collections.Generic;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.Common;
using AlertDialog = Android.App.AlertDialog;
using TALRIVIA.Droid.TALRIVIA.Adapters;

namespace TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders
{
    public class DefaultActionTextFragment : DialogFragment
    {
        private Dialog dialog;
        private RecyclerView recyclerViewActionTestList;
        private int empID;
        private Activity activity;
        private List<DEFText> listForDefaultAction;
        DefaultActionListAdapter defaultActionListAdapter;
        private ImageButton btnCancel;
        string action = string.Empty;
        string fragment = string.Empty;
        String strCurrentStatus = string.Empty;
        String base64signature = string.Empty;
        String serviceAreasName = string.Empty;
        String controlId = string.Empty;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.default_action_text_dialog_layout, container, false);
            activity = Activity;
            InitView(view);
            Constants.SetDateTimeFormat();

            GetEmpInfoValue();
            getIntentValue();
            FnClickEvents();
            ShowPopUp();

            return view;
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Match-parent root aligned to the bottom; NoTitle must be requested before
            // SetContentView, because Android rejects window features requested after content is
            // set.
            RelativeLayout root = new RelativeLayout(Activity);
            RelativeLayout.LayoutParams layout = new RelativeLayout.LayoutParams(RelativeLayout.LayoutParams.MatchParent, RelativeLayout.LayoutParams.MatchParent);
            layout.AddRule(LayoutRules.AlignParentBottom);
            root.LayoutParameters = layout;
            dialog = base.OnCreateDialog(savedInstanceState);
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            dialog.SetContentView(root);

            return dialog;
        }

        private void GetEmpInfoValue()
        {
            empID = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
        }

        internal void SetDescription(string description, string fragment)
        {

            // The target fragment must implement IGetActionDescription; it receives the action
            // read from the arguments, not the fragment parameter.
            IGetActionDescription customListener = (IGetActionDescription)TargetFragment;
            customListener.GetDesription(description, action);
            // The parameter shadows the field. The back stack is popped only when the caller names
            // neither the work-order update nor the equipment source; both known sources just
            // dismiss.
            if (fragment != AppConstants.UPDATE_WO_FRAG && fragment != AppConstants.ADD_EQUIPMENT)
            {
                FragmentManager.PopBackStackImmediate();
            }

            Dismiss();

        }

        /// <summary>
        /// Missing keys leave null strings. A null fragment matches neither source in ShowPopUp, so
        /// the list stays empty.
        /// </summary>
        private void getIntentValue()
        {
            Bundle arguments = Arguments;
            if (arguments != null)
            {
                action = arguments.GetString(AppConstants.ACTION);
                fragment = arguments.GetString(AppConstants.Fragment);

            }
        }

        private void ShowPopUp()
        {
            listForDefaultAction = new List<DEFText>();
            // Any other fragment value keeps the empty list created above.
            if (fragment == AppConstants.UPDATE_WO_FRAG)
            {
                listForDefaultAction = new WorkOrderManager().GetWODefaultText();
            }
            else if (fragment == AppConstants.ADD_EQUIPMENT)
            {
                listForDefaultAction = new EquipmentManager().GetEQDefaultText();
            }

            // A null or empty result leaves the RecyclerView without an adapter, so the dialog
            // shows only its frame and cancel button.
            if (listForDefaultAction != null && listForDefaultAction.Count != 0)
            {

                defaultActionListAdapter = new DefaultActionListAdapter(listForDefaultAction, Activity, this, action, fragment);
                recyclerViewActionTestList.SetLayoutManager(new LinearLayoutManager(recyclerViewActionTestList.Context));
                recyclerViewActionTestList.SetItemAnimator(new DefaultItemAnimator());
                recyclerViewActionTestList.SetAdapter(defaultActionListAdapter);
            }
        }

        private void InitView(View view)
        {
            recyclerViewActionTestList = view.FindViewById<RecyclerView>(Resource.Id.recyclerViewActionTestList);
            btnCancel = view.FindViewById<ImageButton>(Resource.Id.btnCancelActioList);
        }

        private void FnClickEvents()
        {
            btnCancel.Click += BtnCancel_Click;
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            Dismiss();
        }
    }
}
