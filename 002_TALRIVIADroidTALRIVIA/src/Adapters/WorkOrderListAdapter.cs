/*
 * Binds a RecyclerView of work-order cards. Each card shows the order number, a priority colour, a
 * configurable set of label/value columns and status icons. For escalation and response states it
 * also shows a live countdown. Time comes from one shared counter, globalTimeInSec, which a
 * System.Timers.Timer advances by time_interval seconds per tick. Row countdowns and the 3-second
 * sweep in RemoveItemFromList subtract that counter from each order's Time; the sweep drops
 * expired orders, reports their PriorityIds through WorkOrderManager.EscalateWO and refreshes the
 * list. Row taps go through ItemViewHolder to OnClick, which checks acceptance with the server
 * through GlobalManager before opening a screen. Icon and request-text taps call
 * WorkOrdersListFragment methods directly.
 */
using System;
using Android.App;
using Android.OS;
using Android.Support.V7.Widget;
using System.Collections.Generic;
using Android.Views;
using Android.Widget;
using Android.Content;
using System.Timers;
using TALRIVIA.Models;
using TALRIVIA.Common;
using Android.Graphics;
using TALRIVIA.Droid.TALRIVIA.Interfaces;
using TALRIVIA.BL;
using Android.Util;
using TALRIVIA.Droid.TALRIVIA.AppCommonData;
using TALRIVIA.Droid.TALRIVIA.Classes;
using TALRIVIA.Droid.TALRIVIA.Fragments.WorkOrders;
using TALRIVIA.ViewModel;
using WorkOrder = TALRIVIA.Models.WorkOrder;
using TALRIVIA.Droid.TALRIVIA.Fragments;
using System.Threading.Tasks;
using Android.Support.V4.App;

namespace TALRIVIA.Droid.TALRIVIA.Adapters
{
    /// <summary>
    /// State is shared between UI callbacks and timer-driven code. workOrderListings is the same
    /// list object handed to every ItemViewHolder, so removals made by RemoveItemFromList are seen
    /// at once by the holders, the running countdowns and every click handler. All of these index
    /// that list by position.
    /// </summary>
    public class WorkOrderListAdapter : RecyclerView.Adapter, IYesAlertNoListener
    {
        /// <summary>
        /// Held by reference, not copied. The caller's list is changed in place when
        /// RemoveItemFromList drops expired orders, so the code that passed it in sees the removals
        /// too.
        /// </summary>
        public List<VMWorkOrderListing> workOrderListings;
        private Activity activity;
        private List<Areas> lstAreas;

        /// <summary>
        /// serviceAreaId and WorkOrderId are overwritten on every bind, and serviceAreaId again in
        /// GetSelectedItemFromListAsync, where the bundles read it. globalTimeInSec is the
        /// adapter-wide elapsed-seconds counter. selectedSaId keeps the last selected service area
        /// across clicks and starts at 0.
        /// </summary>
        private int serviceAreaId, WorkOrderId, lstCount, globalTimeInSec, selectedSaId;
        private SettingManager settingsManager;
        public Areas currentlstAreas;
        internal int workOrderId;
        public static bool isOffline = false;

        /// <summary>
        /// Not the flag the countdowns read. CountDown.OnTick and OnBindViewHolder use
        /// AppConstants.isPaused instead.
        /// </summary>
        public static bool isPaused = false;

        public WorkOrdersListFragment WorkOrdersListFragment;
        RecyclerView mRecyclerViewWOList;
        /// <summary>
        /// Ordered column labels, copied from the caller at construction. Index i selects the i-th
        /// label/value slot in the card, and the label text picks the field that GetTextNameByItem
        /// reads.
        /// </summary>
        List<string> sortWorkOrderListItem;
        System.Timers.Timer timerObj;
        System.Threading.Timer escalationTimer;
        List<WOPriority> priorityList;
        /// <summary>
        /// PriorityIds of orders removed in the current sweep. RemoveItemFromList fills it, passes
        /// it to EscalateWO and then clears it, so each sweep reports only its own removals. Two
        /// removed orders with the same PriorityId give two entries.
        /// </summary>
        List<int> lstItemsPriorId;
        VMFilterCriteriaParselable vmFilterCriteriaParselable;
        /// <summary>
        /// Employee app settings. They are reloaded on every non-declined bind and on every sweep,
        /// so a change to ISLCallEscelation takes effect without recreating the adapter.
        /// </summary>
        VMAppSettings objGetAppSetting;
        /// <summary>
        /// Tick length, in seconds, of the shared clock. With 0, no timers are created and the
        /// timer lines are hidden.
        /// </summary>
        int time_interval;
        private int TickCount1 = 0;
        private bool limit = false;
        string work_order_no, corp_id;
        private Dialog dialog;

        /// <summary>
        /// Leaves every field but time_interval unset. time_interval comes from the stored
        /// SettingsInfo, or is -1 when there is none. No timers are started here, so an adapter
        /// built this way has no clock and no sweep.
        /// </summary>
        public WorkOrderListAdapter()
        {
            time_interval = GetTimeIntervals();
        }

        /// <summary>
        /// Reads the employee id from AppPreferences to load app settings and keeps references to
        /// the list, fragment, RecyclerView and filter. It copies the column labels into a new
        /// list; that copy throws if sortWorkOrderListItem is null. When time_interval is non-zero
        /// it starts the clock timer and the 3-second sweep.
        /// </summary>
        public WorkOrderListAdapter(List<VMWorkOrderListing> lstWO, Activity activity,WorkOrdersListFragment workOrdersListFragment, RecyclerView mRecyclerViewWOList, IList<string> sortWorkOrderListItem,  List<WOPriority> priorityList, VMFilterCriteriaParselable vmFilterCriteriaParselable, int time_interval)
        {
            int empID = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
            objGetAppSetting = new SettingManager().GetAppSettingsDetails(empID);
            workOrderListings = lstWO;
            this.activity = activity;
            WorkOrdersListFragment = workOrdersListFragment;
            this.mRecyclerViewWOList = mRecyclerViewWOList;
            this.sortWorkOrderListItem = new List<string>(sortWorkOrderListItem);
            this.vmFilterCriteriaParselable = vmFilterCriteriaParselable;
            this.time_interval = time_interval;
            this.lstCount = lstWO.Count;
            this.priorityList = priorityList;
            lstItemsPriorId = new List<int>();
            // globalTimeInSec restarts at 0 for each adapter, so remaining times are measured from
            // when this adapter was built. Example: time_interval 5 gives a 5000 ms interval, and
            // after three elapsed ticks globalTimeInSec is 15.
            if (time_interval != 0)
            {
                globalTimeInSec = 0;
                timerObj = new System.Timers.Timer();
                timerObj.Interval = time_interval * 1000;
                timerObj.Elapsed += TimerObj_Elapsed;
                timerObj.Start();
                ContinueTimerForGivenTime();
            }
        }

        /// <summary>
        /// Starts a System.Threading.Timer that fires immediately and then every 3 seconds, running
        /// RemoveItemFromList on the UI thread, where the list is read.
        /// </summary>
        public void ContinueTimerForGivenTime()
        {
            // With a zero due time the first sweep runs as soon as the timer is created, so orders
            // already overdue when the list loads are removed straight away.
            TimeSpan startTimeSpan = TimeSpan.Zero;
            // Create a TimeSpan object that represents the period of time between I.E notifications.
            TimeSpan periodTimeSpan = TimeSpan.FromSeconds(3);
            escalationTimer = new System.Threading.Timer((e) =>
            {
                activity.RunOnUiThread(RemoveItemFromList);
            }, null, startTimeSpan, periodTimeSpan);
        }

        /// <summary>
        /// A new adapter replaces this one on every reload, and the list screen drops it when its
        /// view goes; both timers stop with it.
        /// </summary>
        public override void OnDetachedFromRecyclerView(RecyclerView recyclerView)
        {
            base.OnDetachedFromRecyclerView(recyclerView);
            // The null-conditional calls cover adapters built with time_interval 0, where neither
            // timer was created.
            timerObj?.Dispose();
            escalationTimer?.Dispose();
        }

        /// <summary>
        /// Runs on a thread-pool thread every time_interval seconds. The counter moves in whole
        /// steps: with time_interval 10 it reads 0, 10, 20 and so on. Every remaining time derived
        /// from it therefore changes only once per step, even though row countdowns tick every
        /// second.
        /// </summary>
        private void TimerObj_Elapsed(object sender, ElapsedEventArgs e)
        {
            globalTimeInSec = globalTimeInSec + time_interval;
        }

        /// <summary>
        /// Zero when the list reference is null; otherwise the live count, which drops as the sweep
        /// removes orders.
        /// </summary>
        public override int ItemCount
        {
            get
            {
                if (workOrderListings == null)
                    return 0;

                return workOrderListings.Count;
            }
        }
        public string Requestvalue
        {
            get;
            private set;
        }
        /// <summary>
        /// Rebinds a possibly recycled card in four stages. First it styles the card by state:
        /// declined, accepted with state 3 or 2, or unaccepted with state 1 or 0. Next, when
        /// time_interval is non-zero, it starts a CountDown. Then it fills the configured columns,
        /// the number, control number and colour. Last come the icon row, its tags and its click
        /// handlers.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vh = holder as ItemViewHolder;
            // The holder's current AdapterPosition replaces the passed position. Every tag and
            // list lookup below uses it.
            position = vh.AdapterPosition;
            if (vh == null)
                return;

            // The value view carries the row position in its plain Tag; the other views use
            // resource-id keyed tags set further down.
            vh.escalation_value.Tag = position;
            Log.Debug("tagTimer", ((int)position).ToString()+" OnBindViewHolder");
            var milliSeconds = 0;
            // Declined orders get a grey, inert card. No countdown is started on this path and the
            // escalation texts are hidden.
            if (workOrderListings[position].IsDecline == 1)
            {
                // Inside this branch IsDecline is 1, so each conditional takes its declined side.
                // The delete button is disabled and gone, the timer line invisible, offlineMode
                // visible, and the escalation label and value gone.
                vh.btnDelete.Enabled = workOrderListings[position].IsDecline == 1 ? false : true;
                vh.timerline.Visibility = (workOrderListings[position].IsDecline == 1) ? ViewStates.Invisible : ViewStates.Visible;
                vh.offlineMode.Visibility = (workOrderListings[position].IsDecline == 1) ? ViewStates.Visible : ViewStates.Gone;
                vh.escalation_label.Visibility = (workOrderListings[position].IsDecline == 1) ? ViewStates.Gone : ViewStates.Visible;
                vh.escalation_value.Visibility = (workOrderListings[position].IsDecline == 1) ? ViewStates.Gone : ViewStates.Visible;
                vh.btnDelete.Visibility = (workOrderListings[position].IsDecline == 1) ? ViewStates.Gone : ViewStates.Visible;
                if (time_interval == 0)
                {
                    vh.timerline.Visibility = ViewStates.Invisible;
                }
                if (workOrderListings[position].IsDecline == 1)
                {
                    vh.work_order_list.SetBackgroundColor(Color.ParseColor("#D3D3D3"));
                }
                else
                {
                    vh.work_order_list.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                }
            }
            else
            {
                // Settings are reread on each bind of a non-declined card, so the timer line
                // follows the current ISLCallEscelation value.
                int empID = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
                objGetAppSetting = new SettingManager().GetAppSettingsDetails(empID);
                // IsDecline is not 1 on this path, so this sets the white background. That clears
                // any grey left by a declined order that used this holder before.
                if (workOrderListings[position].IsDecline == 1)
                {
                    vh.work_order_list.SetBackgroundColor(Color.ParseColor("#D3D3D3"));
                }
                else
                {
                    vh.work_order_list.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                }
                // Accepted orders are styled only for states 3 and 2. For any other state
                // milliSeconds stays 0, so the countdown below starts from no remaining time.
                if (workOrderListings[position].IsAccept == 1)
                {                    
                    vh.timerline.Visibility = (workOrderListings[position].IsDecline == 1) ? ViewStates.Invisible : ViewStates.Visible;
                    if (time_interval == 0)
                    {
                        vh.timerline.Visibility = ViewStates.Invisible;
                    }
                    vh.btnDelete.Visibility = (workOrderListings[position].IsDecline == 1) ? ViewStates.Gone : ViewStates.Visible;
                    vh.btnDelete.Enabled = workOrderListings[position].IsDecline == 1 ? false : true;
                    // State 3 shows final figures rather than a countdown: RespondTime and
                    // CompletionTime as stored, each turned red when its elapsed flag is set.
                    // milliSeconds stays 0, and the Tick handler below updates only states 1 and
                    // 2, so these texts are left alone.
                    if (workOrderListings[position].ISEscalatedTime.Equals(3))
                    {
                        vh.offlineMode.Visibility = workOrderListings[position].IsNetworkConnectivity == true ? ViewStates.Visible : ViewStates.Gone;
                        vh.completion_value.Visibility = ViewStates.Visible;
                        vh.completion_label.Visibility = ViewStates.Visible;
                        vh.escalation_label.Text = "Responded In";
                        vh.completion_label.Text = "Completed In";
                        vh.escalation_value.Text = workOrderListings[vh.AdapterPosition].RespondTime;
                        vh.completion_value.Text = workOrderListings[vh.AdapterPosition].CompletionTime;
                        // Colours go back to black first, so a recycled holder does not keep red
                        // from an earlier order; the elapsed flags then override them.
                        vh.escalation_value.SetTextColor(Color.Black);
                        vh.completion_value.SetTextColor(Color.Black);
                        if (workOrderListings[position].IsResponseTimeElapsed)
                        {
                            vh.escalation_value.SetTextColor(Color.Red);
                        }
                        if (workOrderListings[position].IsCompletionTimeElapsed)
                        {
                            vh.completion_value.SetTextColor(Color.Red);
                        }
                    }
                    else if (workOrderListings[position].ISEscalatedTime.Equals(2))
                    {
                        // State 2 for an accepted order counts down the response time. The
                        // completion fields are hidden and Time, in seconds, becomes milliSeconds:
                        // Time 900 gives 900000.
                        vh.offlineMode.Visibility = workOrderListings[position].IsNetworkConnectivity == true ? ViewStates.Visible : ViewStates.Gone;
                        vh.completion_value.Visibility = ViewStates.Gone;
                        vh.completion_label.Visibility = ViewStates.Gone;
                        vh.escalation_value.SetTextColor(Color.Black);
                        vh.completion_value.SetTextColor(Color.Black);
                        vh.escalation_label.Text = "Response Time";
                        milliSeconds = (workOrderListings[vh.AdapterPosition].Time) * 1000;
                    }
                }
                else if (workOrderListings[position].ISEscalatedTime == 1)
                {
                    // State 1 is reached only for orders that are not accepted. It counts down the
                    // escalation time the same way state 2 does, from Time in seconds.
                    vh.offlineMode.Visibility = (workOrderListings[position].IsNetworkConnectivity == true) ? ViewStates.Visible : ViewStates.Gone;
                    vh.escalation_label.Visibility = (workOrderListings[position].IsDecline == 1) ? ViewStates.Gone : ViewStates.Visible;
                    vh.escalation_value.Visibility = (workOrderListings[position].IsDecline == 1) ? ViewStates.Gone : ViewStates.Visible;
                    vh.timerline.Visibility = (workOrderListings[position].IsDecline == 1) ? ViewStates.Invisible : ViewStates.Visible;
                    vh.completion_value.Visibility = ViewStates.Gone;
                    vh.completion_label.Visibility = ViewStates.Gone;
                    vh.escalation_label.Text = "Escalation Time";
                    milliSeconds = (workOrderListings[vh.AdapterPosition].Time) * 1000;
                    vh.completion_value.SetTextColor(Color.Black);
                    // The timer line appears only when the settings have ISLCallEscelation true
                    // and time_interval is non-zero. With no settings loaded, the line keeps the
                    // visibility set a few lines above.
                    if (objGetAppSetting != null)
                    {
                        vh.timerline.Visibility = (objGetAppSetting.ISLCallEscelation==true)? ViewStates.Visible : ViewStates.Invisible; // hide timer line
                        if (time_interval == 0)
                        {
                            vh.timerline.Visibility = ViewStates.Invisible;
                        }
                    }
                    vh.escalation_value.SetTextColor(Color.Black);
                    if (workOrderListings[position].IsDecline == 1)
                    {
                        vh.escalation_label.Visibility = ViewStates.Gone;
                        vh.escalation_value.Visibility = ViewStates.Gone;
                    }
                }
                else if (workOrderListings[position].ISEscalatedTime == 0)
                {
                    // State 0 shows no escalation text. Only the timer line's visibility is
                    // decided, with the same settings rule as state 1.
                    if (objGetAppSetting != null)
                    {
                        vh.timerline.Visibility = (objGetAppSetting.ISLCallEscelation == true) ? ViewStates.Visible : ViewStates.Invisible; // hide timer line
                        if (time_interval == 0)
                        {
                            vh.timerline.Visibility = ViewStates.Invisible;
                        }
                    }
                }

                // Countdowns exist only while the clock runs. Remaining time is the order's Time
                // minus the shared elapsed seconds: Time 600 with globalTimeInSec 30 gives 600000
                // - 30000 = 570000 ms.
                if (time_interval != 0)
                {
                    // Clears the static pause flag that every CountDown checks on each tick, so
                    // the timer started below is not cancelled. The flag is shared, so timers of
                    // other rows that are still running keep ticking too.
                    AppConstants.isPaused = false;
                    int time;

                    if (globalTimeInSec >= 0)
                    {
                        time = milliSeconds - (globalTimeInSec * 1000);
                    }
                    else
                    {
                        time = milliSeconds;
                    }
                    vh.escalation_value.Tag = position;
                    // A recycled holder may still own the timer of the order it showed before.
                    // Cancelling it stops that timer from writing into this card.
                    if (vh.cdtimer != null)
                    {
                        vh.cdtimer.Cancel();
                    }

                    // An order that is already due, or that never set milliSeconds, still gets a
                    // timer of fixed length 604800 ms. This keeps the Tick handler running for the
                    // card.
                    if (time <= 0)
                    {
                        vh.cdtimer = new CountDown(604800, 1000);
                    }
                    else
                    {
                        if(limit)
                        {
                            TickCount1--;
                        }
                        if(TickCount1>=50)
                        {
                            limit = true;
                            TickCount1--;
                        }
                        if(!limit)
                        {
                            TickCount1++;
                        }
                    Log.Debug("***********************************&&&&&&&&&&&&&&", "TickCount "+TickCount1);
                        // Otherwise the timer runs for exactly the remaining milliseconds and
                        // ticks every 1000 ms.
                        vh.cdtimer = new CountDown(time, 1000);
                    }
                    // The handler ignores millisUntilFinished and recomputes from milliSeconds and
                    // the live globalTimeInSec field, so the display follows the shared clock
                    // rather than this timer's own count. With time_interval 5, the shown value
                    // changes on every fifth tick.
                    vh.cdtimer.Tick += (e) =>
                    {
                        int secondsRemaining = 0;
                        if (globalTimeInSec >= 0)
                        {
                            time = milliSeconds - (globalTimeInSec * 1000);
                        }
                        else
                        {
                            time = milliSeconds;
                        }

                        Log.Debug("countdown ", " Tick" + time);
                        secondsRemaining = time / 1000;
                        // The list can shrink under a running timer when the sweep removes orders,
                        // so the index is checked before use.
                        if (workOrderListings.Count > position)
                        {
                            // Only states 2 and 1 show a running value; state 3 keeps the figures
                            // set during the bind.
                            if (workOrderListings[position].ISEscalatedTime.Equals(2) || workOrderListings[position].ISEscalatedTime.Equals(1))
                            {
                                vh.escalation_value.Text = Constants.GetTimeFormatFromSeconds(secondsRemaining);
                                // At 120 seconds or less the value blinks, flipping between red
                                // and black on each 1000 ms tick. isBlink lives on the holder, so
                                // the phase carries over from tick to tick. Example: three ticks
                                // in a row show red, black, red.
                                if (secondsRemaining <= 120)
                                {
                                    if (!vh.isBlink)
                                    {
                                        vh.isBlink = true;
                                        vh.escalation_value.SetTextColor(Color.Red);
                                    }
                                    else
                                    {
                                        vh.isBlink = false;
                                        vh.escalation_value.SetTextColor(Color.Black);
                                    }
                                }
                            }
                        }
                    };
                    vh.cdtimer.Finish += () =>
                    {
                        NotifyItemChanged(position);
                    };
                    vh.cdtimer.Start();


                    vh.SetData(workOrderListings[position]);
                    if (time_interval == 0)
                    {
                        vh.timerline.Visibility = ViewStates.Invisible;
                        vh.cdtimer.Dispose();
                        vh.cdtimer = null;
                    }
                }
                else
                {
                    // With time_interval 0 no new timer is created. If the holder still has one,
                    // the shared pause flag is set so that timer cancels itself on its next tick,
                    // and the timer line is hidden.
                    if (time_interval == 0)
                    {
                        if (vh.cdtimer != null)
                        {
                            AppConstants.isPaused = true;
                            vh.timerline.Visibility = ViewStates.Invisible;

                        }
                    }
                }
            }

            // Columns are laid out by position in the label list: the i-th label fills the i-th
            // label/value slot of the card. There are 25 slots, indexes 0 to 24; labels beyond the
            // 25th get no slot.
            if (sortWorkOrderListItem != null)
            {
                for (int i = 0; i < sortWorkOrderListItem.Count; i++)
                {
                    switch (i)
                    {
                        // Pattern for every slot: both views are shown. If the label is "Request
                        // Text", it is coloured and made tappable, and the row position is stored
                        // under the slot's own resource id so the matching TxtNN_Click handler can
                        // find the order. The value text comes from GetTextNameByItem.
                        case 0:
                            {
                                vh.Txt01.Visibility = ViewStates.Visible;
                                vh.Txt02.Visibility = ViewStates.Visible;

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt01, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt01.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt01.SetTag(Resource.Id.txt_01, position);
                                    vh.Txt01.Click -= Txt01_Click;
                                    vh.Txt01.Click += Txt01_Click;
                                }
                                vh.Txt01.Text = sortWorkOrderListItem[i];
                                vh.Txt02.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 1:
                            {
                                vh.Txt20.Visibility = ViewStates.Visible;
                                vh.Txt21.Visibility = ViewStates.Visible;

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt20, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt20.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt20.SetTag(Resource.Id.txt_20, position);
                                    vh.Txt20.Click -= Txt20_Click;
                                    vh.Txt20.Click += Txt20_Click;
                                }
                                vh.Txt20.Text = sortWorkOrderListItem[i];
                                vh.Txt21.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        // From this slot on, the label text is set before the request-text check.
                        // The result is the same, since the check reads only the label string.
                        case 2:
                            {
                                vh.Txt30.Visibility = ViewStates.Visible;
                                vh.Txt31.Visibility = ViewStates.Visible;
                                vh.Txt30.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt30, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt30.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt30.SetTag(Resource.Id.txt_30, position);
                                    vh.Txt30.Click -= Txt30_Click;
                                    vh.Txt30.Click += Txt30_Click;
                                }
                                vh.Txt31.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 3:
                            {
                                vh.Txt40.Visibility = ViewStates.Visible;
                                vh.Txt41.Visibility = ViewStates.Visible;
                                vh.Txt40.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt40, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt40.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt40.SetTag(Resource.Id.txt_40, position);
                                    vh.Txt40.Click -= Txt40_Click;
                                    vh.Txt40.Click += Txt40_Click;
                                }
                                vh.Txt41.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 4:
                            {
                                vh.Txt50.Visibility = ViewStates.Visible;
                                vh.Txt51.Visibility = ViewStates.Visible;
                                vh.Txt50.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt50, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt50.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt50.SetTag(Resource.Id.txt_50, position);
                                    vh.Txt50.Click -= Txt50_Click;
                                    vh.Txt50.Click += Txt50_Click;
                                }
                                vh.Txt51.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 5:
                            {
                                vh.Txt60.Visibility = ViewStates.Visible;
                                vh.Txt61.Visibility = ViewStates.Visible;
                                vh.Txt60.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt60, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt60.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt60.SetTag(Resource.Id.txt_60, position);
                                    vh.Txt60.Click -= Txt60_Click;
                                    vh.Txt60.Click += Txt60_Click;
                                }
                                vh.Txt61.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 6:
                            {
                                vh.Txt70.Visibility = ViewStates.Visible;
                                vh.Txt71.Visibility = ViewStates.Visible;
                                vh.Txt70.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt70, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt70.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt70.SetTag(Resource.Id.txt_70, position);
                                    vh.Txt70.Click -= Txt70_Click;
                                    vh.Txt70.Click += Txt70_Click;
                                }
                                vh.Txt71.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 7:
                            {
                                vh.Txt80.Visibility = ViewStates.Visible;
                                vh.Txt81.Visibility = ViewStates.Visible;
                                vh.Txt80.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt80, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt80.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt80.SetTag(Resource.Id.txt_80, position);
                                    vh.Txt80.Click -= Txt80_Click;
                                    vh.Txt80.Click += Txt80_Click;
                                }
                                vh.Txt81.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 8:
                            {
                                vh.Txt90.Visibility = ViewStates.Visible;
                                vh.Txt91.Visibility = ViewStates.Visible;
                                vh.Txt90.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt90, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt90.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt90.SetTag(Resource.Id.txt_90, position);
                                    vh.Txt90.Click -= Txt90_Click;
                                    vh.Txt90.Click += Txt90_Click;
                                }
                                vh.Txt91.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 9:
                            {
                                vh.Txt100.Visibility = ViewStates.Visible;
                                vh.Txt101.Visibility = ViewStates.Visible;
                                vh.Txt100.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt100, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt100.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt100.SetTag(Resource.Id.txt_100, position);
                                    vh.Txt100.Click -= Txt100_Click;
                                    vh.Txt100.Click += Txt100_Click;
                                }
                                vh.Txt101.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 10:
                            {
                                vh.Txt110.Visibility = ViewStates.Visible;
                                vh.Txt111.Visibility = ViewStates.Visible;
                                vh.Txt110.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt110, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt110.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt110.SetTag(Resource.Id.txt_110, position);
                                    vh.Txt110.Click -= Txt110_Click;
                                    vh.Txt110.Click += Txt110_Click;
                                }
                                vh.Txt111.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 11:
                            {
                                vh.Txt120.Visibility = ViewStates.Visible;
                                vh.Txt121.Visibility = ViewStates.Visible;
                                vh.Txt120.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt120, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt120.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt120.SetTag(Resource.Id.txt_120, position);
                                    vh.Txt120.Click -= Txt120_Click;
                                    vh.Txt120.Click += Txt120_Click;
                                }
                                vh.Txt121.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 12:
                            {
                                vh.Txt130.Visibility = ViewStates.Visible;
                                vh.Txt131.Visibility = ViewStates.Visible;
                                vh.Txt130.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt130, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt130.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt130.SetTag(Resource.Id.txt_130, position);
                                    vh.Txt130.Click -= Txt130_Click;
                                    vh.Txt130.Click += Txt130_Click;
                                }
                                vh.Txt131.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 13:
                            {
                                vh.Txt140.Visibility = ViewStates.Visible;
                                vh.Txt141.Visibility = ViewStates.Visible;
                                vh.Txt140.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt140, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt140.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt140.SetTag(Resource.Id.txt_140, position);
                                    vh.Txt140.Click -= Txt140_Click;
                                    vh.Txt140.Click += Txt140_Click;
                                }
                                vh.Txt141.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 14:
                            {
                                vh.Txt150.Visibility = ViewStates.Visible;
                                vh.Txt151.Visibility = ViewStates.Visible;
                                vh.Txt150.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt150, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt150.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt150.SetTag(Resource.Id.txt_150, position);
                                    vh.Txt150.Click -= Txt150_Click;
                                    vh.Txt150.Click += Txt150_Click;
                                }
                                vh.Txt151.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 15:
                            {
                                vh.Txt160.Visibility = ViewStates.Visible;
                                vh.Txt161.Visibility = ViewStates.Visible;
                                vh.Txt160.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt160, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt160.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt160.SetTag(Resource.Id.txt_160, position);
                                    vh.Txt160.Click -= Txt160_Click;
                                    vh.Txt160.Click += Txt160_Click;
                                }
                                vh.Txt161.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 16:
                            {
                                vh.Txt170.Visibility = ViewStates.Visible;
                                vh.Txt171.Visibility = ViewStates.Visible;
                                vh.Txt170.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt170, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt170.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt170.SetTag(Resource.Id.txt_170, position);
                                    vh.Txt170.Click -= Txt170_Click;
                                    vh.Txt170.Click += Txt170_Click;
                                }
                                vh.Txt171.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 17:
                            {
                                vh.Txt180.Visibility = ViewStates.Visible;
                                vh.Txt181.Visibility = ViewStates.Visible;
                                vh.Txt180.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt180, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt180.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt180.SetTag(Resource.Id.txt_180, position);
                                    vh.Txt180.Click -= Txt180_Click;
                                    vh.Txt180.Click += Txt180_Click;
                                }
                                vh.Txt181.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 18:
                            {
                                vh.Txt190.Visibility = ViewStates.Visible;
                                vh.Txt191.Visibility = ViewStates.Visible;
                                vh.Txt190.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt190, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt190.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt190.SetTag(Resource.Id.txt_190, position);
                                    vh.Txt190.Click -= Txt190_Click;
                                    vh.Txt190.Click += Txt190_Click;
                                }
                                vh.Txt191.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        // This slot's pair is Txt200 and Txt210, unlike the NN0/NN1 naming of most
                        // slots; its click handler is Txt200_Click.
                        case 19:
                            {
                                vh.Txt200.Visibility = ViewStates.Visible;
                                vh.Txt210.Visibility = ViewStates.Visible;
                                vh.Txt200.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt200, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt200.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt200.SetTag(Resource.Id.txt_200, position);
                                    vh.Txt200.Click -= Txt200_Click;
                                    vh.Txt200.Click += Txt200_Click;
                                }
                                vh.Txt210.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        // Slot 20 pairs Txt220 with Txt230 and uses Txt220_Click.
                        case 20:
                            {
                                vh.Txt220.Visibility = ViewStates.Visible;
                                vh.Txt230.Visibility = ViewStates.Visible;
                                vh.Txt220.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt220, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt220.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt220.SetTag(Resource.Id.txt_220, position);
                                    vh.Txt220.Click -= Txt220_Click;
                                    vh.Txt220.Click += Txt220_Click;
                                }
                                vh.Txt230.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 21:
                            {
                                vh.Txt240.Visibility = ViewStates.Visible;
                                vh.Txt241.Visibility = ViewStates.Visible;
                                vh.Txt240.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt240, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt240.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt240.SetTag(Resource.Id.txt_240, position);
                                    vh.Txt240.Click -= Txt240_Click;
                                    vh.Txt240.Click += Txt240_Click;
                                }
                                vh.Txt241.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 22:
                            {
                                vh.Txt250.Visibility = ViewStates.Visible;
                                vh.Txt251.Visibility = ViewStates.Visible;
                                vh.Txt250.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt250, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt250.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt250.SetTag(Resource.Id.txt_250, position);
                                    vh.Txt250.Click -= Txt250_Click;
                                    vh.Txt250.Click += Txt250_Click;
                                }
                                vh.Txt251.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        case 23:
                            {
                                vh.Txt260.Visibility = ViewStates.Visible;
                                vh.Txt261.Visibility = ViewStates.Visible;
                                vh.Txt260.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt260, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt260.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt260.SetTag(Resource.Id.txt_260, position);
                                    vh.Txt260.Click -= Txt260_Click;
                                    vh.Txt260.Click += Txt260_Click;
                                }
                                vh.Txt261.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                        // Last slot; a label list longer than 25 entries leaves the rest
                        // undisplayed.
                        case 24:
                            {
                                vh.Txt270.Visibility = ViewStates.Visible;
                                vh.Txt271.Visibility = ViewStates.Visible;
                                vh.Txt270.Text = sortWorkOrderListItem[i];

                                bool isRequestTextColumn = checkIfrequestText(sortWorkOrderListItem[i], vh.Txt270, position);
                                if (isRequestTextColumn == true)
                                {
                                    vh.Txt270.SetTextColor(Color.ParseColor("#69D2AA"));
                                    vh.Txt270.SetTag(Resource.Id.txt_270, position);
                                    vh.Txt270.Click -= Txt270_Click;
                                    vh.Txt270.Click += Txt270_Click;
                                }
                                vh.Txt271.Text = GetTextNameByItem(sortWorkOrderListItem[i], position);
                                break;
                            }
                    }
                }
                // These adapter fields take the values of whichever row was bound last.
                serviceAreaId = workOrderListings[position].SAId;
                // Locally created orders get the temporary-list label; the others get the normal
                // list label.
                vh.work_order_label.Text = workOrderListings[position].IsLocallyCreated == true ? AppConstants.TEMP_WO_List : AppConstants.WO_LIST;
                WorkOrderId = workOrderListings[position].WorkOrderId;
                var val = workOrderListings[position].WorkorderNumber.ToString();
                // A number containing "-" loses its first character, so "-42" is shown as "42".
                // Negative numbers are the ones GetSelectedItemFromListAsync opens without a
                // server check.
                var wo_value = Convert.ToString(val).Contains("-") ? Convert.ToString(val).Substring(1, Convert.ToString(val).Length - 1) : Convert.ToString(val);
                vh.WorkOrderNO.Text = wo_value.ToString();
                vh.Txt10.Text = "Control #";
                vh.Txt11.Text = workOrderListings[position].ControlNumber != null ? workOrderListings[position].ControlNumber.ToString() : workOrderListings[position].ControlNumber;
                // ColorPriority is trimmed and upper-cased before parsing, so " #00ff00" becomes
                // "#00FF00". A value that Color.ParseColor rejects throws and the indicator falls
                // back to white, as it does for a null or empty value.
                var color = workOrderListings[position].ColorPriority;

                if (!string.IsNullOrEmpty(color))
                {
                    try
                    {
                        vh.ColorIndicator.SetBackgroundColor(Color.ParseColor(color.Trim().ToUpper()));
                    }

                    catch (Exception e)
                    {
                        vh.ColorIndicator.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                    }
                }
                else
                {
                    vh.ColorIndicator.SetBackgroundColor(Color.ParseColor("#FFFFFF"));
                }
            }
            // Each icon and button stores the row position under its own resource-id key, which
            // its click handler reads back. The attachment icon stores WorkOrderId instead, so
            // Attachment_Click finds the order by id even if the sweep has shifted positions since
            // the bind.
            vh.Txt11.SetTag(Resource.Id.txt_11, position);
            vh.btnDelete.SetTag(Resource.Id.btnDelete, position);
            vh.attachment.SetTag(Resource.Id.attachment, workOrderListings[position].WorkOrderId);
            vh.ageOfDevice.SetTag(Resource.Id.ageOfDevice, position);
            vh.vender.SetTag(Resource.Id.vender, position);
            vh.ephi.SetTag(Resource.Id.ephi, position);
            vh.location.SetTag(Resource.Id.location, position);
            vh.network.SetTag(Resource.Id.network, position);
            vh.highRisk.SetTag(Resource.Id.highRisk, position);

            // Each icon appears only when its flag is set; the location icon depends on IsRTLS
            // being a non-empty string.
            vh.ageOfDevice.Visibility = (workOrderListings[position].IsAgeOfDevice) ? ViewStates.Visible : ViewStates.Gone;
            vh.vender.Visibility = (workOrderListings[position].IsVendor) ? ViewStates.Visible : ViewStates.Gone;
            vh.ephi.Visibility = (workOrderListings[position].IsEPHI) ? ViewStates.Visible : ViewStates.Gone; 
            vh.location.Visibility = (!string.IsNullOrEmpty(workOrderListings[position].IsRTLS)) ? ViewStates.Visible : ViewStates.Gone;
            vh.highRisk.Visibility = (workOrderListings[position].IsHighRisk) ? ViewStates.Visible : ViewStates.Gone;
            vh.network.Visibility = (workOrderListings[position].Is_NetworkConnectivity) ? ViewStates.Visible : ViewStates.Gone; ;
            // For non-declined orders the delete button is shown only for locally created ones.
            // This overrides the visibility chosen in the state branches above.
            if (workOrderListings[position].IsDecline == 0)
            {
                vh.btnDelete.Visibility = (workOrderListings[position].IsLocallyCreated) ? ViewStates.Visible : ViewStates.Gone;
            }
            vh.tv_isschedule.Visibility = (workOrderListings[position].IsScheduledWorkOrder) ? ViewStates.Visible : ViewStates.Gone;
            vh.attachment.Visibility = (workOrderListings[position].IsAttachment) ? ViewStates.Visible : ViewStates.Gone;

            //Seperation View Of Attachment and vender,Ephi, Location

            vh.view_horizontal.Visibility = ViewStates.Gone;

            // The separator is shown when at least one icon in the row is visible. The else-if
            // chain just stops at the first visible one, so the order of checks does not change
            // the result.
            if (vh.ageOfDevice.Visibility == ViewStates.Visible)
            {
                vh.view_horizontal.Visibility = ViewStates.Visible;
            }
            else if (vh.vender.Visibility == ViewStates.Visible)
            {
                vh.view_horizontal.Visibility = ViewStates.Visible;
            }
            else if (vh.ephi.Visibility == ViewStates.Visible)
            {
                vh.view_horizontal.Visibility = ViewStates.Visible;
            }
            else if (vh.location.Visibility == ViewStates.Visible)
            {
                vh.view_horizontal.Visibility = ViewStates.Visible;
            }
            else if (vh.highRisk.Visibility == ViewStates.Visible)
            {
                vh.view_horizontal.Visibility = ViewStates.Visible;
            }
            else if (vh.network.Visibility == ViewStates.Visible)
            {
                vh.view_horizontal.Visibility = ViewStates.Visible;
            }
            else if (vh.attachment.Visibility == ViewStates.Visible)
            {
                vh.view_horizontal.Visibility = ViewStates.Visible;
            }
            // Each handler is detached before it is attached because holders are reused. Without
            // the removal, a card bound n times would fire the handler n times per tap.
            vh.ageOfDevice.Click -= AgeOfDevice_Click;
            vh.ageOfDevice.Click += AgeOfDevice_Click;
            vh.vender.Click -= Vender_Click;
            vh.vender.Click += Vender_Click;
            vh.ephi.Click -= Ephi_Click;
            vh.ephi.Click += Ephi_Click;
            vh.location.Click -= Location_Click;
            vh.location.Click += Location_Click;
            vh.highRisk.Click -= HighRisk_Click;
            vh.highRisk.Click += HighRisk_Click;
            vh.network.Click -= Network_Click;
            vh.network.Click += Network_Click;
            vh.btnDelete.Click -= BtnDelete_Click;
            vh.btnDelete.Click += BtnDelete_Click;
            vh.attachment.Click -= Attachment_Click;
            vh.attachment.Click += Attachment_Click;
            vh.Txt11.Click -= Txt11_Click;
            vh.Txt11.Click += Txt11_Click;
        }

        /// <summary>
        /// Reads TimeInterval from the stored SettingsInfo and returns -1 when no settings exist.
        /// Only the parameterless constructor uses it.
        /// </summary>
        private int GetTimeIntervals()
        {
            SettingManager objSettingManager = new SettingManager();
            SettingsInfo settingsInfo = objSettingManager.GetSettings();
            if (settingsInfo != null)
                return settingsInfo.TimeInterval;
            else
                return -1;
        }

        /// <summary>
        /// Reads the position tag set during the bind, trims the order's RequestText and asks the
        /// fragment to show it. A null, empty or whitespace-only text shows nothing. The sender
        /// must be the TextView that carries the txt_01 keyed tag.
        /// </summary>
        private void Txt01_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_01);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
            
        }

        /// <summary>
        /// Same as Txt01_Click, for slot 1 and its txt_20 tag.
        /// </summary>
        private void Txt20_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_20);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        /// <summary>
        /// Same as Txt01_Click, for slot 2 and its txt_30 tag. Each later handler follows this
        /// pattern with its own slot's key.
        /// </summary>
        private void Txt30_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_30);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt40_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_40);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt50_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_50);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt60_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_60);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt70_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_70);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt80_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_80);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt90_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_90);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt100_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_100);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt110_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_110);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt120_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_120);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt130_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_130);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt140_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_140);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        /// <summary>
        /// Unlike the other request-text handlers, the text is not trimmed. Whitespace-only text is
        /// therefore still passed to ShowRequestText, exactly as stored.
        /// </summary>
        private void Txt150_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_150);
            string requestText = workOrderListings[postion].RequestText;
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt160_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_160);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt170_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_170);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt180_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_180);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt190_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_190);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        /// <summary>
        /// Slot 19 handler; its tag key is txt_200, matching the Txt200 label.
        /// </summary>
        private void Txt200_Click(object sender, EventArgs e)
        {
            var position = (int)((TextView)sender).GetTag(Resource.Id.txt_200);
            string requestText = string.IsNullOrEmpty(workOrderListings[position].RequestText) ? string.Empty : workOrderListings[position].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt220_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_220);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt240_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_240);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt250_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_250);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt260_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_260);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }

        private void Txt270_Click(object sender, EventArgs e)
        {
            var postion = (int)((TextView)sender).GetTag(Resource.Id.txt_270);
            string requestText = string.IsNullOrEmpty(workOrderListings[postion].RequestText) ? string.Empty : workOrderListings[postion].RequestText.Trim();
            if (!string.IsNullOrEmpty(requestText))
            {
                WorkOrdersListFragment.ShowRequestText(requestText);
            }
        }
        /// <summary>
        /// Only the label decides: it must exactly match "Request Text", including case. The
        /// TextView and position arguments do not change the result.
        /// </summary>
        private bool checkIfrequestText(string sortWorkOrderListItem, TextView txt, int position)
        {
            if (sortWorkOrderListItem == "Request Text")
            { return true; }
            return false;
        }

        /// <summary>
        /// The control-number value opens the device history for the order's service area and
        /// control number through the fragment.
        /// </summary>
        private void Txt11_Click(object sender, EventArgs e)
        {
            var position = (int)((TextView)sender).GetTag(Resource.Id.txt_11);
            int serviceAreaId = workOrderListings[position].SAId;
            string controlNo = workOrderListings[position].ControlNumber;

            // An order without a control number, or with AppConstants.Group or AppConstants.NONE,
            // has no device history, so the tap is ignored. Declined orders also ignore it.
            if (controlNo != null && !controlNo.Equals(AppConstants.Group) && !controlNo.Equals(AppConstants.NONE) && workOrderListings[position].IsDecline == 0)
            {
                WorkOrdersListFragment.GetControlIdHistory(serviceAreaId, controlNo);
            }
        }

        /// <summary>
        /// Deletion is handed to the fragment with both the order id and its list position;
        /// declined orders are ignored. The bind shows this button only for locally created,
        /// non-declined orders.
        /// </summary>
        private void BtnDelete_Click(object sender, EventArgs e)
        {
            var position = (int)((Button)sender).GetTag(Resource.Id.btnDelete);
            int workOrderId = workOrderListings[position].WorkOrderId;
            if (workOrderListings[position].IsDecline == 0)
            {
                WorkOrdersListFragment.DeleteWorkOrder(workOrderId, position);
            }
        }

        /// <summary>
        /// Passes the service area, ControlId and AssignEngineerId to the fragment's
        /// network-connectivity view; declined orders ignore the tap.
        /// </summary>
        private void Network_Click(object sender, EventArgs e)
        {
            var position = (int)((ImageView)sender).GetTag(Resource.Id.network);
            int serviceAreaId = workOrderListings[position].SAId;
            int controlId = workOrderListings[position].ControlId;
            int employeId = workOrderListings[position].AssignEngineerId;
            if (workOrderListings[position].IsDecline == 0)
            {
                WorkOrdersListFragment.DislayNetworkConnectivity(serviceAreaId, controlId, employeId);
            }
        }

        /// <summary>
        /// The high-risk, location and EPHI handlers look up the order by their keyed position tag.
        /// Each passes SAId and WorkOrderId to its own fragment view and ignores declined orders.
        /// </summary>
        private void HighRisk_Click(object sender, EventArgs e)
        {
            var position = (int)((ImageView)sender).GetTag(Resource.Id.highRisk);
            int serviceAreaId = workOrderListings[position].SAId;
            int workOrderId = workOrderListings[position].WorkOrderId;
            if (workOrderListings[position].IsDecline == 0)
            {
                WorkOrdersListFragment.DisplayHighRisk(serviceAreaId, workOrderId);
            }
        }

        private void Location_Click(object sender, EventArgs e)
        {
            var position = (int)((ImageView)sender).GetTag(Resource.Id.location);
            int serviceAreaId = workOrderListings[position].SAId;
            int workOrderId = workOrderListings[position].WorkOrderId;
            if (workOrderListings[position].IsDecline == 0)
            {
                WorkOrdersListFragment.DisplayRTLS(serviceAreaId, workOrderId);
            }
        }

        private void Ephi_Click(object sender, EventArgs e)
        {
            var position = (int)((ImageView)sender).GetTag(Resource.Id.ephi);
            int serviceAreaId = workOrderListings[position].SAId;
            int workOrderId = workOrderListings[position].WorkOrderId;
            if (workOrderListings[position].IsDecline == 0)
            {
                WorkOrdersListFragment.DisplayEphi(serviceAreaId, workOrderId);
            }
        }

        /// <summary>
        /// The vendor view is keyed by ManufacutrerId rather than by the work order.
        /// </summary>
        private void Vender_Click(object sender, EventArgs e)
        {
            var position = (int)((ImageView)sender).GetTag(Resource.Id.vender);
            int vendorId = workOrderListings[position].ManufacutrerId;
            if (workOrderListings[position].IsDecline == 0)
            {
                WorkOrdersListFragment.DisplayVender(vendorId);
            }
        }

        /// <summary>
        /// Opens the age-of-device history for the order's ControlId when the order is not
        /// declined.
        /// </summary>
        private void AgeOfDevice_Click(object sender, EventArgs e)
        {
            var position = (int)((ImageView)sender).GetTag(Resource.Id.ageOfDevice);
            if (workOrderListings != null)
            {
                string ageOfDatemessage1 = new WorkOrderManager().GetAgeOfDeviceMessage(workOrderListings[position].ControlId);
                int controlId = workOrderListings[position].ControlId;
                if (workOrderListings[position].IsDecline == 0)
                {
                    WorkOrdersListFragment.GetAgeOfDeviceHistory(controlId);
                }
            }
        }

        /// <summary>
        /// Finds the order by the WorkOrderId stored in the tag rather than by position. It then
        /// opens the attachment history with that id and the order's ControlId.
        /// </summary>
        private void Attachment_Click(object sender, EventArgs e)
        {
            var workOrderId = (int)((ImageView)sender).GetTag(Resource.Id.attachment);
            var position = workOrderListings.FindIndex(c => c.WorkOrderId == workOrderId);
            if (workOrderListings != null)
            {
                string ageOfDatemessage1 = new WorkOrderManager().GetAgeOfDeviceMessage(workOrderListings[position].ControlId);
                int controlId = workOrderListings[position].ControlId;
                if (workOrderListings[position].IsDecline == 0)
                {
                    WorkOrdersListFragment.GetAttachmentHistory(workOrderId, controlId);
                }
            }
        }

        /// <summary>
        /// Every holder gets OnClick as its row-tap callback and the same list object as this
        /// adapter, so its position lookups see the current contents.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            //take note to “false” below so that the view doesn’t automatically attach to the viewgroup
            //change your view below to match your layout name

            //work order List item xml design card - 1
            var itemView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.list_item_work_orders, parent, false);
            var vh = new ItemViewHolder(itemView, OnClick, WorkOrdersListFragment,activity,workOrderListings);
            return vh;
        }

        /// <summary>
        /// Runs every 3 seconds on the UI thread, started by ContinueTimerForGivenTime. It
        /// only acts when the employee's app settings have ISLCallEscelation set. Each order not in
        /// state 2 or 3 whose remaining time has run out is dropped from the list, and its
        /// PriorityId is collected for EscalateWO.
        /// </summary>
        public void RemoveItemFromList()
        {
            bool isLstUpdate = false;
            int empID = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);

            objGetAppSetting = new SettingManager().GetAppSettingsDetails(empID);
            
            int arg = 0;
            if (objGetAppSetting != null)
            {
                if (objGetAppSetting.ISLCallEscelation==true)
                {
                    for (int i = 0; i < workOrderListings.Count; i++)
                    {
                        try
                        {
                            // An order expires when its Time, in seconds, is no larger than the
                            // shared elapsed seconds. Time 20 with globalTimeInSec 20 gives 0, so
                            // it is removed; Time 25 stays until the clock reaches 25.
                            if (workOrderListings[i].ISEscalatedTime != 3 && workOrderListings[i].ISEscalatedTime != 2 && ((workOrderListings[i].Time) - (globalTimeInSec)) <= 0)
                            {
                                lstItemsPriorId.Add(workOrderListings[i].PriorityId);
                                workOrderListings.Remove(workOrderListings[i]);
                                // Stepping back after Remove makes the loop recheck index i, which
                                // now holds the next order. Without it, the order after each
                                // removed one would be skipped.
                                i--;
                                isLstUpdate = true;
                            }
                        }
                        catch (Exception e)
                        {

                        }
                    }
                    // EscalateWO runs only when this pass removed something. The id list is
                    // cleared afterwards so later sweeps do not resend these ids.
                    if (isLstUpdate == true)
                    {
                        if (lstItemsPriorId.Count > 0)
                        {
                            WorkOrderManager objWOManager = new WorkOrderManager();
                            objWOManager.EscalateWO(lstItemsPriorId);
                            Log.Debug("TimerItem", "DB_UPDATED");
                        }
                        lstItemsPriorId.Clear();

                        // NotifyDataSetChanged touches the RecyclerView and must run on the UI
                        // thread, so the call is posted through the activity.
                        activity.RunOnUiThread(() => {
                            NotifyData();
                        });
                        isLstUpdate = false;

                    }
                }
            }
        }

        /// <summary>
        /// Full-list refresh: RecyclerView rebinds the visible cards, and each bind replaces the
        /// card's CountDown using the current clock.
        /// </summary>
        private void NotifyData()
        {
            NotifyDataSetChanged();
        }

        private void TimerEscalation_Elapsed(object sender, ElapsedEventArgs e)
        {
        }

        /// <summary>
        /// Maps a column label to the text shown for the row. Most string fields fall back to
        /// AppConstants.NONE when null or empty. Category, Specific, Labor Engg, Ownership and
        /// Custodian fall back only on null, so an empty string shows as empty. Request Text,
        /// Service Area, Assigned Engg and Action are returned as stored. An unknown label gives an
        /// empty string.
        /// </summary>
        private string GetTextNameByItem(string item, int position)
        {
            string switch_on = string.Empty;
            string textName = string.Empty;
            switch (item)
            {
                case "Asset #":
                    {
                        switch_on = !string.IsNullOrEmpty(workOrderListings[position].Asset) ? workOrderListings[position].Asset.ToString().Trim() : AppConstants.NONE;
                        break;
                    }
                case "Serial #":
                    {
                        switch_on = !string.IsNullOrEmpty(workOrderListings[position].SerialNumber) ? workOrderListings[position].SerialNumber.ToString().Trim() : AppConstants.NONE;
                        break;
                    }
                case "EQ Type":
                    {
                        switch_on = !string.IsNullOrEmpty(workOrderListings[position].Type) ? workOrderListings[position].Type.ToString().Trim() : AppConstants.NONE;
                        break;
                    }
                case "Model #":
                    {
                        switch_on = !string.IsNullOrEmpty(workOrderListings[position].ModelNumber) ? workOrderListings[position].ModelNumber : AppConstants.NONE;
                        break;
                    }
                case "Wotype":
                    {
                        switch_on = !string.IsNullOrEmpty(workOrderListings[position].WOType) ? workOrderListings[position].WOType : AppConstants.NONE;
                        break;
                    }
                case "Issue Date":
                    {
                        // Date columns print the date, a space, then the time, using
                        // Constants.DATE_FORMAT and Constants.hh_mm_TIME_FORMAT.
                        switch_on = Convert.ToDateTime(workOrderListings[position].IssueDate).Date.ToString(Constants.DATE_FORMAT) + " " + Convert.ToDateTime(workOrderListings[position].IssueDate).ToString(Constants.hh_mm_TIME_FORMAT);
                        break;
                    }
                case "Request Text":
                    {
                        switch_on = workOrderListings[position].RequestText;
                        break;
                    }
                case "Model Name":
                    {
                        switch_on = !string.IsNullOrEmpty(workOrderListings[position].Model) ? workOrderListings[position].Model.ToString() : AppConstants.NONE;
                        break;
                    }
                case "Priority":
                    {
                        switch_on = !string.IsNullOrEmpty(workOrderListings[position].Priority) ? workOrderListings[position].Priority : AppConstants.NONE;
                        break;
                    }
                case "Status":
                    {
                        switch_on = !string.IsNullOrEmpty(workOrderListings[position].Status) ? workOrderListings[position].Status : AppConstants.NONE;
                        break;
                    }
                case "Manufacturer":
                    {
                        switch_on = !string.IsNullOrEmpty(workOrderListings[position].Manufacutrer) ? workOrderListings[position].Manufacutrer : AppConstants.NONE;
                        break;
                    }
                case "Department":
                    {
                        switch_on = !string.IsNullOrEmpty(workOrderListings[position].Department) ? workOrderListings[position].Department : AppConstants.NONE;
                        break;
                    }
                case "Location":
                    {
                        switch_on = !string.IsNullOrEmpty(workOrderListings[position].Location) ? workOrderListings[position].Location : AppConstants.NONE;
                        break;
                    }
                case "Service Area":
                    {
                        switch_on = workOrderListings[position].SA;
                        break;
                    }
                case "Assigned Engg":
                    {
                        switch_on = workOrderListings[position].AssignEngineer;
                        break;
                    }
                case "Category":
                    {
                        switch_on = workOrderListings[position].CategoryName != null ? workOrderListings[position].CategoryName : AppConstants.NONE;
                        break;
                    }
                case "Specific":
                    {
                        switch_on = workOrderListings[position].SpecificName != null ? workOrderListings[position].SpecificName : AppConstants.NONE;
                        break;
                    }
                case "Action":
                    {
                        switch_on = workOrderListings[position].Action;
                        break;
                    }
                case "Status Date":
                    {
                        switch_on = Convert.ToDateTime(workOrderListings[position].StatusDate).Date.ToString(Constants.DATE_FORMAT) + " " + Convert.ToDateTime(workOrderListings[position].StatusDate).ToString(Constants.hh_mm_TIME_FORMAT);
                        break;
                    }
                // A Due Date whose date part equals DateTime.MinValue, the default of an unset
                // DateTime, is shown empty instead of formatted.
                case "Due Date":
                    {
                        var datetime = workOrderListings[position].DueDate;
                        if (datetime.Date != DateTime.MinValue)
                        {
                            switch_on = Convert.ToDateTime(workOrderListings[position].DueDate).Date.ToString(Constants.DATE_FORMAT) + " " + Convert.ToDateTime(workOrderListings[position].DueDate).ToString(Constants.hh_mm_TIME_FORMAT);
                        }
                        else
                        {
                            switch_on = string.Empty;
                        }
                        break;
                    }
                case "Labor Engg":
                    {
                        switch_on = workOrderListings[position].LaborEng != null ? workOrderListings[position].LaborEng : AppConstants.NONE;
                        break;
                    }
                case "Labor Start Date":
                    {
                        switch_on = Convert.ToDateTime(workOrderListings[position].laborStartDate).Date.ToString(Constants.DATE_FORMAT) + " " + Convert.ToDateTime(workOrderListings[position].laborStartDate).ToString(Constants.hh_mm_TIME_FORMAT);
                        break;
                    }
                case "Ownership":
                    {
                        switch_on = workOrderListings[position].Ownership != null ? workOrderListings[position].Ownership : AppConstants.NONE;
                        break;
                    }
                case "Custodian":
                    {
                        switch_on = workOrderListings[position].Custodian != null ? workOrderListings[position].Custodian : AppConstants.NONE;
                        break;
                    }
                case "Last Inspection Date":
                    {
                        switch_on = Convert.ToDateTime(workOrderListings[position].lastInspectionDate).Date.ToString(Constants.DATE_FORMAT) + " " + Convert.ToDateTime(workOrderListings[position].lastInspectionDate).ToString(Constants.hh_mm_TIME_FORMAT);
                        break;
                    }
            }
            textName = switch_on;
            return textName;
        }
        /// <summary>
        /// Row-tap handler passed to every holder; declined orders are ignored. The order's SAId is
        /// compared with the selected service area. A match takes the same-area path with
        /// UPDATE_WO_FRAG; anything else takes the other-area path.
        /// </summary>
        private void OnClick(int pos)
        {
            Console.WriteLine("position: ", pos);
            if (workOrderListings[pos].IsDecline == 0)
            {
                lstAreas = new List<Areas>();
                settingsManager = new SettingManager();
                lstAreas = settingsManager.GetAreas();

                currentlstAreas = settingsManager.GetSelectedArea();

                // When no area is selected, selectedSaId keeps the value from an earlier click, or
                // 0 on the first one, and the comparison below uses that.
                if (currentlstAreas.IsSelected)
                {
                    selectedSaId = currentlstAreas.Id;
                }
                if (workOrderListings[pos].SAId == selectedSaId)//for checking same service area
                {
                    bool isSameServiceArea = true;//for update method same  as list method of getting details
                    activity.RunOnUiThread(() => {

                        StartLoader(WorkOrdersListFragment);
                    });
                    // The returned task is not awaited. The method runs until its first await and
                    // finishes later, so OnClick returns while the server check is still pending.
                    GetSelectedItemFromListAsync(pos, workOrderListings[pos], AppConstants.UPDATE_WO_FRAG, vmFilterCriteriaParselable, isSameServiceArea);
                }
                else //for changing service area
                {
                    activity.RunOnUiThread(() => {

                        StartLoader(WorkOrdersListFragment);
                    });
                    bool isSameServiceArea = false;
                    GetSelectedItemFromListAsync(pos, workOrderListings[pos], AppConstants.WORK_ORDERLIST, vmFilterCriteriaParselable, isSameServiceArea);
                }
            }
        }
        /// <summary>
        /// Getting selected workorders list
        /// </summary>
        private async Task GetSelectedItemFromListAsync(int position,VMWorkOrderListing vMWorkOrderListing, string fragmentName,VMFilterCriteriaParselable vMFilterCriteria, bool isSameServiceArea)
        {
            // Copies the tapped listing into a VMWorkOrderListParselable for the bundle, then
            // decides what to open. Orders with a negative WorkorderNumber open
            // UpdateWorkOrderFragment at once. Others are checked with CallCheckAcceptAsync: a
            // null reply means not present, "success" with accessflag 0 and a non-zero employe_id
            // means another employee holds it, and any other reply opens the update screen.
            VMWorkOrderListParselable objVMWorkOrderList = new VMWorkOrderListParselable
            {
                WorkorderNumber = vMWorkOrderListing.WorkorderNumber,
                IsVisibleWONumber = vMWorkOrderListing.IsVisibleWONumber,
            };
            objVMWorkOrderList.IsVisibleWONumber = vMWorkOrderListing.IsVisibleWONumber;
            objVMWorkOrderList.ControlId = vMWorkOrderListing.ControlId;
            objVMWorkOrderList.ControlNumber = vMWorkOrderListing.ControlNumber;
            objVMWorkOrderList.IsVisibleControl = vMWorkOrderListing.IsVisibleControl;
            objVMWorkOrderList.TypeId = vMWorkOrderListing.TypeId;
            objVMWorkOrderList.Type = vMWorkOrderListing.Type;
            objVMWorkOrderList.IsVisibleType = vMWorkOrderListing.IsVisibleType;
            objVMWorkOrderList.ModelId = vMWorkOrderListing.ModelId;
            objVMWorkOrderList.Model = vMWorkOrderListing.Model;
            objVMWorkOrderList.ModelNumber = vMWorkOrderListing.ModelNumber;
            objVMWorkOrderList.IsVisibleModel = vMWorkOrderListing.IsVisibleModel;
            objVMWorkOrderList.SerialNumber = vMWorkOrderListing.SerialNumber;
            objVMWorkOrderList.IsVisibleSerial = vMWorkOrderListing.IsVisibleSerial;
            objVMWorkOrderList.DepartmentId = vMWorkOrderListing.DepartmentId;
            objVMWorkOrderList.Department = vMWorkOrderListing.Department;
            objVMWorkOrderList.IsVisibleDepartment = vMWorkOrderListing.IsVisibleDepartment;
            objVMWorkOrderList.LocationId = vMWorkOrderListing.LocationId;
            objVMWorkOrderList.Location = vMWorkOrderListing.Location;
            objVMWorkOrderList.IsVisibleLocation = vMWorkOrderListing.IsVisibleLocation;
            objVMWorkOrderList.IsVisibleSerial = vMWorkOrderListing.IsVisibleSerial;
            objVMWorkOrderList.SpecialityId = vMWorkOrderListing.SpecialityId;
            objVMWorkOrderList.Speciality = vMWorkOrderListing.Speciality;
            objVMWorkOrderList.IsVisibleSpeciality = vMWorkOrderListing.IsVisibleSpeciality;
            objVMWorkOrderList.IntialId = vMWorkOrderListing.IntialId;
            objVMWorkOrderList.Intials = vMWorkOrderListing.Intials;
            objVMWorkOrderList.PriorityId = vMWorkOrderListing.PriorityId;
            objVMWorkOrderList.Priority = vMWorkOrderListing.Priority;
            objVMWorkOrderList.IsVisiblePriority = vMWorkOrderListing.IsVisiblePriority;
            objVMWorkOrderList.ColorPriority = vMWorkOrderListing.ColorPriority;
            objVMWorkOrderList.ManufacutrerId = vMWorkOrderListing.ManufacutrerId;
            objVMWorkOrderList.Manufacutrer = vMWorkOrderListing.Manufacutrer;
            objVMWorkOrderList.IsVisibleManufacutrer = vMWorkOrderListing.IsVisibleManufacutrer;
            objVMWorkOrderList.RequestText = vMWorkOrderListing.RequestText;
            objVMWorkOrderList.StatusId = vMWorkOrderListing.StatusId;
            objVMWorkOrderList.Status = vMWorkOrderListing.Status;
            objVMWorkOrderList.IsVisibleStatus = vMWorkOrderListing.IsVisibleStatus;
            objVMWorkOrderList.FailureId = vMWorkOrderListing.FailureId;
            objVMWorkOrderList.Failure = vMWorkOrderListing.Failure;
            objVMWorkOrderList.WOType = vMWorkOrderListing.WOType;
            objVMWorkOrderList.WOTypeId =  vMWorkOrderListing.WOTypeId;
            objVMWorkOrderList.IsWOTypeVisible = vMWorkOrderListing.IsVisibleWOType;
            objVMWorkOrderList.IssueDate = vMWorkOrderListing.IssueDate;
            objVMWorkOrderList.DueDate = vMWorkOrderListing.DueDate;
            objVMWorkOrderList.IsVisibleDueDate = vMWorkOrderListing.IsVisibleDueDate;
            objVMWorkOrderList.DueAfter = vMWorkOrderListing.DueAfter;
            objVMWorkOrderList.IsVisibleSA = vMWorkOrderListing.IsVisibleSA;
            objVMWorkOrderList.IsAttachment = vMWorkOrderListing.IsAttachment;
            objVMWorkOrderList.SA = vMWorkOrderListing.SA.ToString();
            objVMWorkOrderList.SAId = vMWorkOrderListing.SAId;
            objVMWorkOrderList.AttachmentId = vMWorkOrderListing.AttachmentId;
            objVMWorkOrderList.ContractId = vMWorkOrderListing.ContractId;
            objVMWorkOrderList.IsContract = vMWorkOrderListing.IsContract;
            objVMWorkOrderList.IsNetworkConnectivity = vMWorkOrderListing.IsNetworkConnectivity;
            objVMWorkOrderList.AgeOfDevice = vMWorkOrderListing.AgeOfDevice;
            objVMWorkOrderList.IsVisibleEPHI = vMWorkOrderListing.IsVisibleEPHI;
            objVMWorkOrderList.IsVisibleRTLS = vMWorkOrderListing.IsVisibleRTLS;
            objVMWorkOrderList.GroupWoId = vMWorkOrderListing.GroupWoId;
            objVMWorkOrderList.IsAccept = vMWorkOrderListing.IsAccept;
            objVMWorkOrderList.IsDecline = vMWorkOrderListing.IsDecline;
            objVMWorkOrderList.MyProperty = vMWorkOrderListing.MyProperty;
            objVMWorkOrderList.WorkOrderId = vMWorkOrderListing.WorkOrderId;
            objVMWorkOrderList.RequestText = vMWorkOrderListing.RequestText;
            objVMWorkOrderList.AssignEngID = vMWorkOrderListing.AssignEngineerId;
            // Stored in the adapter field because every bundle below reads serviceAreaId from
            // there.
            serviceAreaId = vMWorkOrderListing.SAId;

            objVMWorkOrderList.SpecificId = vMWorkOrderListing.SpecificId;
            objVMWorkOrderList.SpecificName = vMWorkOrderListing.SpecificName;
            objVMWorkOrderList.CategoryName = vMWorkOrderListing.CategoryName;
            objVMWorkOrderList.CategoryId = vMWorkOrderListing.CategoryId;

            UpdateWorkOrderFragment.isLoallyAccepted = 0;// to make false the acccept from local after click on WO again

            if (isSameServiceArea)
            {

                if (fragmentName == AppConstants.UPDATE_WO_FRAG)
                {
                    WorkOrderManager objWOManager = new WorkOrderManager();

                    activity.RunOnUiThread(() => {
                        StartLoader(WorkOrdersListFragment);
                    });

                    int empID = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
                    string deviceId = AppPreferences.getInstance().getString(AppConstants.DEVICE_ID);
                    var objTempEmployeInfo = new ProfileManager().GetEmployeeInfo(empID);
                    string token = AppPreferences.getInstance().getString(AppConstants.LOGIN_TOKEN);
                    // Login details come from AppPreferences and the locally stored employee
                    // profile, with UserHostAddress fixed to "local". GetEmployeeInfo must return
                    // a profile, since its UserName is read.
                    LoginParameter objLoginParameter = new LoginParameter
                    {
                        UserName = objTempEmployeInfo.UserName,
                        DeviceMac = deviceId,
                        EmployeeID = empID,
                        UserHostAddress = "local",
                        LoginToken = token,
                    };

                    GlobalManager objGlobalManager = new GlobalManager();
                    int saID = objVMWorkOrderList.SAId;
                    int woNum = objVMWorkOrderList.WorkorderNumber;
                    // A negative number skips the server check and goes straight to the update
                    // screen.
                    if (objVMWorkOrderList.WorkorderNumber < 0)
                    {
                        UpdateWorkOrderFragment objUpdateWorkOrderFragment = new UpdateWorkOrderFragment();
                        Bundle bundle = new Bundle();
                        // The bundle carries the order under "VMWorkOder", the footer flag,
                        // serviceAreaId, the filter criteria, and under "Fragment" the route the
                        // update screen was opened from.
                        bundle.PutParcelable("VMWorkOder", objVMWorkOrderList);
                        bundle.PutBoolean("IsShowFooter", false);
                        bundle.PutInt("serviceAreaId", serviceAreaId);
                        bundle.PutParcelable("FilterCriteria", vmFilterCriteriaParselable);
                        bundle.PutString("Fragment", AppConstants.UPDATE_WORK_ORDER);
                        objUpdateWorkOrderFragment.Arguments = bundle;
                        ((MainActivity)activity).LoadFragmentManager(objUpdateWorkOrderFragment, true);
                    }
                    else
                    {
                        // The server call is the only await on this path; everything after it
                        // continues when the reply arrives.
                        var res = await objGlobalManager.CallCheckAcceptAsync(saID, woNum, objLoginParameter);
                        WOAccess objGetAcceptedWO = res;
                        if (objGetAcceptedWO != null)
                        {
                            // result is compared case-sensitively with "success" and must not be
                            // null here.
                            if (objGetAcceptedWO.result.Equals("success"))
                            {
                                // accessflag 0 with a non-zero employe_id is handled as the order
                                // being held by that employee. The user is told, the local record
                                // takes that employee id with IsSynchData 0, and the fragment
                                // refreshes the row at this position.
                                if (objGetAcceptedWO.accessflag == 0 && objGetAcceptedWO.employe_id != 0)
                                {
                                    try
                                    {
                                        activity.RunOnUiThread(() => {

                                            StartLoader(WorkOrdersListFragment);
                                        });

                                        string employee_name = string.Empty;
                                        // The full name needs both first and last name. If either
                                        // is null or empty, the initials are shown instead; for
                                        // example a first name with an empty last name shows
                                        // empinit.
                                        if (string.IsNullOrEmpty(objGetAcceptedWO.empfname) || string.IsNullOrEmpty(objGetAcceptedWO.emplname))
                                        {
                                            employee_name = objGetAcceptedWO.empinit;
                                        }
                                        else
                                        {
                                            employee_name = objGetAcceptedWO.empfname.Trim() + " " + objGetAcceptedWO.emplname.Trim();
                                        }

                                        WorkOrdersListFragment.showAlertAccept(objGetAcceptedWO.wonumber.ToString().Trim(), employee_name.Trim());

                                        // This local record carries only the employee and work
                                        // order ids plus IsSynchData 0; UpdateWorkOrderForAccpted
                                        // is posted to the UI thread.
                                        WorkOrder worder = new WorkOrder();
                                        worder.EmployeeId = objGetAcceptedWO.employe_id;
                                        worder.WorkOrderId = objVMWorkOrderList.WorkOrderId;
                                        worder.IsSynchData = 0;
                                        activity.RunOnUiThread(() => {
                                            objWOManager.UpdateWorkOrderForAccpted(worder);
                                        });

                                        WorkOrdersListFragment.GetWOListUpdateAccepted(position, objVMWorkOrderList.WorkOrderId);
                                        activity.RunOnUiThread(() => {

                                            StopLoader(WorkOrdersListFragment);
                                        });
                                    }
                                    catch (Exception ex)
                                    {
                                        Constants.PrintErrorMessage(ex);
                                    }
                                }
                                else
                                {
                                    // Any other successful reply lets the order open normally on
                                    // the update screen.
                                    UpdateWorkOrderFragment objUpdateWorkOrderFragment = new UpdateWorkOrderFragment();
                                    Bundle bundle = new Bundle();
                                    bundle.PutParcelable("VMWorkOder", objVMWorkOrderList);
                                    bundle.PutBoolean("IsShowFooter", false);
                                    bundle.PutInt("serviceAreaId", serviceAreaId);
                                    bundle.PutParcelable("FilterCriteria", vmFilterCriteriaParselable);
                                    bundle.PutString("Fragment", AppConstants.UPDATE_WORK_ORDER);
                                    objUpdateWorkOrderFragment.Arguments = bundle;
                                    ((MainActivity)activity).LoadFragmentManager(objUpdateWorkOrderFragment, true);
                                }
                            }
                            else
                            {
                                UpdateWorkOrderFragment objUpdateWorkOrderFragment = new UpdateWorkOrderFragment();
                                Bundle bundle = new Bundle();
                                bundle.PutParcelable("VMWorkOder", objVMWorkOrderList);
                                bundle.PutBoolean("IsShowFooter", false);
                                bundle.PutInt("serviceAreaId", serviceAreaId);
                                bundle.PutParcelable("FilterCriteria", vmFilterCriteriaParselable);
                                bundle.PutString("Fragment", AppConstants.UPDATE_WORK_ORDER);
                                objUpdateWorkOrderFragment.Arguments = bundle;
                                ((MainActivity)activity).LoadFragmentManager(objUpdateWorkOrderFragment, true);
                            }

                        }
                        else
                        {

                            // A null reply is treated as the order not existing on the server. The
                            // alert is shown, the local record is written with EmployeeId 0 and
                            // the row refreshed.
                            activity.RunOnUiThread(() => {

                                StartLoader(WorkOrdersListFragment);
                            });
                            WorkOrdersListFragment.showAlertAcceptNotPresent("This work order is not present at HEMS Enterprise.");
                            WorkOrder worder = new WorkOrder();
                            worder.EmployeeId = 0;
                            worder.WorkOrderId = objVMWorkOrderList.WorkOrderId;
                            worder.IsSynchData = 0;
                            activity.RunOnUiThread(() => {
                                objWOManager.UpdateWorkOrderForAccpted(worder);
                            });

                            WorkOrdersListFragment.GetWOListUpdateAccepted(position, objVMWorkOrderList.WorkOrderId);

                            activity.RunOnUiThread(() => {
                                StopLoader(WorkOrdersListFragment);
                            });
                        }
                    }
                    
                    
                }
                else if (fragmentName == AppConstants.WORK_ORDERLIST)
                {
                // Loads a fresh WorkOrdersListFragment with the order in its bundle. Here the
                // route is stored under the lowercase key "fragment", whereas the update-screen
                // bundles use "Fragment".
                activity.RunOnUiThread(() => {
                    StartLoader(WorkOrdersListFragment);
                });
                    WorkOrdersListFragment workOrdersListFragment = new WorkOrdersListFragment();
                    Bundle bundle = new Bundle();
                    bundle.PutParcelable("VMWorkOder", objVMWorkOrderList);
                    bundle.PutBoolean("IsShowFooter", false);
                    bundle.PutInt("serviceAreaId", serviceAreaId);
                    bundle.PutParcelable("FilterCriteria", vmFilterCriteriaParselable);
                    bundle.PutString("fragment", AppConstants.WORK_ORDERLIST);
                    workOrdersListFragment.Arguments = bundle;
                    ((MainActivity)activity).LoadFragmentManager(workOrdersListFragment, true);
                activity.RunOnUiThread(() => {
                    StopLoader(WorkOrdersListFragment);
                });
                }
            }
            else if (!isSameServiceArea)
            { // in this case the listview still showing the old data
                // The other-area flow mirrors the same-area one, but the update screen gets
                // AppConstants.UPDATE_WORK_ORDER_SA as its "Fragment" value. Negative-number
                // orders are the exception and still get UPDATE_WORK_ORDER.
                WorkOrderManager objWOManager = new WorkOrderManager();
                int empID = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
                string deviceId = AppPreferences.getInstance().getString(AppConstants.DEVICE_ID);
                var objTempEmployeInfo = new ProfileManager().GetEmployeeInfo(empID);
                string token = AppPreferences.getInstance().getString(AppConstants.LOGIN_TOKEN);
                LoginParameter objLoginParameter = new LoginParameter
                {
                    UserName = objTempEmployeInfo.UserName,
                    DeviceMac = deviceId,
                    EmployeeID = empID,
                    UserHostAddress = "local",
                    LoginToken = token,
                };

                GlobalManager objGlobalManager = new GlobalManager();
                int saID = objVMWorkOrderList.SAId;
                int woNum = objVMWorkOrderList.WorkorderNumber;

                if (objVMWorkOrderList.WorkorderNumber < 0)
                {
                    UpdateWorkOrderFragment objUpdateWorkOrderFragment = new UpdateWorkOrderFragment();
                    Bundle bundle = new Bundle();
                    bundle.PutParcelable("VMWorkOder", objVMWorkOrderList);
                    bundle.PutBoolean("IsShowFooter", false);
                    bundle.PutInt("serviceAreaId", serviceAreaId);
                    bundle.PutParcelable("FilterCriteria", vmFilterCriteriaParselable);
                    bundle.PutString("Fragment", AppConstants.UPDATE_WORK_ORDER);
                    objUpdateWorkOrderFragment.Arguments = bundle;
                    ((MainActivity)activity).LoadFragmentManager(objUpdateWorkOrderFragment, true);
                }
                else
                {
                    var res = await objGlobalManager.CallCheckAcceptAsync(saID, woNum, objLoginParameter);
                    WOAccess objGetAcceptedWO = res;
                    if (objGetAcceptedWO != null)
                    {
                        if (objGetAcceptedWO.result.Equals("success"))
                        {
                            if (objGetAcceptedWO.accessflag == 0 && objGetAcceptedWO.employe_id != 0)
                            {
                                try
                                {
                                    activity.RunOnUiThread(() => {
                                       
                                        StartLoader(WorkOrdersListFragment);
                                    });

                                    string employee_name = string.Empty;
                                    if (string.IsNullOrEmpty(objGetAcceptedWO.empfname) || string.IsNullOrEmpty(objGetAcceptedWO.emplname))
                                    {
                                        employee_name = objGetAcceptedWO.empinit;
                                    }
                                    else
                                    {
                                        employee_name = objGetAcceptedWO.empfname.Trim() + " " + objGetAcceptedWO.emplname.Trim();
                                    }

                                    WorkOrdersListFragment.showAlertAccept(objGetAcceptedWO.wonumber.ToString().Trim(), employee_name.Trim());

                                    WorkOrder worder = new WorkOrder();
                                    worder.EmployeeId = objGetAcceptedWO.employe_id;
                                    worder.WorkOrderId = objVMWorkOrderList.WorkOrderId;
                                    worder.IsSynchData = 0;
                                    activity.RunOnUiThread(() => {
                                        objWOManager.UpdateWorkOrderForAccpted(worder);
                                    });

                                    WorkOrdersListFragment.GetWOListUpdateAccepted(position, objVMWorkOrderList.WorkOrderId);
                                    activity.RunOnUiThread(() => {

                                        StopLoader(WorkOrdersListFragment);
                                    });
                                }
                                catch (Exception ex)
                                {
                                    Constants.PrintErrorMessage(ex);
                                }
                            }
                            else
                            {
                                activity.RunOnUiThread(() => {

                                    StartLoader(WorkOrdersListFragment);
                                });
                                UpdateWorkOrderFragment objUpdateWorkOrderFragment = new UpdateWorkOrderFragment();
                                Bundle bundle = new Bundle();
                                bundle.PutParcelable("VMWorkOder", objVMWorkOrderList);
                                bundle.PutBoolean("IsShowFooter", false);
                                bundle.PutInt("serviceAreaId", serviceAreaId);
                                bundle.PutParcelable("FilterCriteria", vmFilterCriteriaParselable);
                                bundle.PutString("Fragment", AppConstants.UPDATE_WORK_ORDER_SA);
                                objUpdateWorkOrderFragment.Arguments = bundle;
                                ((MainActivity)activity).LoadFragmentManager(objUpdateWorkOrderFragment, true);
                                activity.RunOnUiThread(() => {

                                    StopLoader(WorkOrdersListFragment);
                                });
                            }
                        }
                        else
                        {
                            activity.RunOnUiThread(() => {

                                StartLoader(WorkOrdersListFragment);
                            });
                            UpdateWorkOrderFragment objUpdateWorkOrderFragment = new UpdateWorkOrderFragment();
                            Bundle bundle = new Bundle();
                            bundle.PutParcelable("VMWorkOder", objVMWorkOrderList);
                            bundle.PutBoolean("IsShowFooter", false);
                            bundle.PutInt("serviceAreaId", serviceAreaId);
                            bundle.PutParcelable("FilterCriteria", vmFilterCriteriaParselable);
                            bundle.PutString("Fragment", AppConstants.UPDATE_WORK_ORDER_SA);
                            objUpdateWorkOrderFragment.Arguments = bundle;
                            ((MainActivity)activity).LoadFragmentManager(objUpdateWorkOrderFragment, true);
                            activity.RunOnUiThread(() => {

                                StopLoader(WorkOrdersListFragment);
                            });
                        }
                    }
                    else
                    {
                    activity.RunOnUiThread(() => {

                        StartLoader(WorkOrdersListFragment);
                    });
                    WorkOrdersListFragment.showAlertAcceptNotPresent("This work order is not present at HEMS Enterprise.");
                        WorkOrder worder = new WorkOrder();
                        worder.EmployeeId = 0;
                        worder.WorkOrderId = objVMWorkOrderList.WorkOrderId;
                        worder.IsSynchData = 0;
                        activity.RunOnUiThread(() => {
                            objWOManager.UpdateWorkOrderForAccpted(worder);
                        });

                    WorkOrdersListFragment.GetWOListUpdateAccepted(position, objVMWorkOrderList.WorkOrderId);
                    activity.RunOnUiThread(() => {

                        StopLoader(WorkOrdersListFragment);
                    });
                }
                }
                
            }
            
            // Runs after every branch, so the progress bar is hidden when the method finishes,
            // whichever path ran and whether or not that path already hid it.
            activity.RunOnUiThread(() => {

                StopLoader(WorkOrdersListFragment);
            });
        }
        private void StopLoader(WorkOrdersListFragment wo)
        {
            wo.ShowProgressBar(false);
        }

        private void StartLoader(WorkOrdersListFragment wo)
        {
            wo.ShowProgressBar(true);
        }

        public void onYes(string action, string subAction, int pos)
        {
        }

        public void onNo(string action, string subAction)
        {
        }

        /// <summary>
        /// Holds the views of one inflated card, found once in the constructor. It also keeps
        /// per-card timer state, cdtimer and isBlink, which OnBindViewHolder replaces or flips. A
        /// tap on the card reports its LayoutPosition to the adapter's OnClick.
        /// </summary>
        public class ItemViewHolder : RecyclerView.ViewHolder
        {
            /// <summary>
            /// Txt01/Txt02 through Txt270/Txt271 are the label/value pairs of the configurable
            /// columns; Txt10/Txt11 are the fixed control-number pair.
            /// </summary>
            public TextView Txt01
            {
                get;
                set;
            }
            public TextView Txt02
            {
                get;
                set;
            }
            public TextView Txt10
            {
                get;
                set;
            }
            public TextView Txt11
            {
                get;
                set;
            }
            public TextView Txt20
            {
                get;
                set;
            }
            public TextView Txt21
            {
                get;
                set;
            }
            public TextView Txt30
            {
                get;
                set;
            }
            public TextView Txt31
            {
                get;
                set;
            }
            public TextView Txt40
            {
                get;
                set;
            }
            public TextView Txt41
            {
                get;
                set;
            }
            public TextView Txt50
            {
                get;
                set;
            }
            public TextView Txt51
            {
                get;
                set;
            }
            public TextView Txt61
            {
                get;
                set;
            }
            public TextView Txt60
            {
                get;
                set;
            }
            public TextView Txt70
            {
                get;
                set;
            }
            public TextView Txt71
            {
                get;
                set;
            }
            public TextView Txt80
            {
                get;
                set;
            }
            public TextView Txt81
            {
                get;
                set;
            }
            public TextView Txt90
            {
                get;
                set;
            }
            public TextView Txt91
            {
                get;
                set;
            }
            public TextView Txt100
            {
                get;
                set;
            }
            public TextView Txt101
            {
                get;
                set;
            }
            public TextView Txt110
            {
                get;
                set;
            }
            public TextView Txt111
            {
                get;
                set;
            }
            public TextView Txt120
            {
                get;
                set;
            }
            public TextView Txt121
            {
                get;
                set;
            }
            public TextView Txt130
            {
                get;
                set;
            }
            public TextView Txt131
            {
                get;
                set;
            }
            public TextView Txt140
            {
                get;
                set;
            }
            public TextView Txt141
            {
                get;
                set;
            }
            public TextView Txt150
            {
                get;
                set;
            }
            public TextView Txt151
            {
                get;
                set;
            }
            public TextView Txt160
            {
                get;
                set;
            }
            public TextView Txt161
            {
                get;
                set;
            }
            public TextView Txt170
            {
                get;
                set;
            }
            public TextView Txt171
            {
                get;
                set;
            }
            public TextView Txt180
            {
                get;
                set;
            }
            public TextView Txt181
            {
                get;
                set;
            }
            public TextView Txt190
            {
                get;
                set;
            }
            public TextView Txt191
            {
                get;
                set;
            }
            public TextView Txt200
            {
                get;
                set;
            }
            public TextView Txt210
            {
                get;
                set;
            }
            public TextView Txt220
            {
                get;
                set;
            }
            public TextView Txt230
            {
                get;
                set;
            }
            public TextView Txt240
            {
                get;
                set;
            }
            public TextView Txt241
            {
                get;
                set;
            }
            public TextView Txt250
            {
                get;
                set;
            }
            public TextView Txt251
            {
                get;
                set;
            }
            public TextView Txt260
            {
                get;
                set;
            }
            public TextView Txt261
            {
                get;
                set;
            }
            public TextView Txt270
            {
                get;
                set;
            }
            public TextView Txt271
            {
                get;
                set;
            }
            /// <summary>
            /// Separator that the bind shows whenever any status icon in the row is visible.
            /// </summary>
            public View view_horizontal
            {
                get;
                set;
            }
            public View view_horizontal1
            {
                get;
                set;
            }
            public TextView WorkOrderNO
            {
                get;
                private set;
            }
            public TextView Control
            {
                get;
                private set;
            }
            public RelativeLayout ColorIndicator
            {
                get;
                private set;
            }
            public TextView responder_val
            {
                get;
                private set;
            }
            public ImageView Time_escalation
            {
                get;
                private set;
            }
            public TextView escalation_label
            {
                get;
                private set;
            }
            public TextView escalation_value
            {
                get;
                private set;
            }
            public TextView response_label
            {
                get;
                private set;
            }
            public TextView completion_label
            {
                get;
                private set;
            }
            public TextView completion_value
            {
                get;
                private set;
            }
            public Button btnDelete
            {
                get;
                private set;
            }
            public ImageView offlineMode
            {
                get;
                private set;
            }
            public ImageView ageOfDevice
            {
                get;
                private set;
            }
            public ImageView attachment
            {
                get;
                private set;
            }
            public ImageView vender
            {
                get;
                private set;
            }
            public ImageView ephi
            {
                get;
                private set;
            }
            public ImageView location
            {
                get;
                private set;
            }
            public ImageView highRisk
            {
                get;
                private set;
            }
            public ImageView network
            {
                get;
                private set;
            }
            public ImageView tv_isschedule
            {
                get;
                private set;
            }
            /// <summary>
            /// Container of the countdown line; the bind hides it whenever time_interval is 0.
            /// </summary>
            public RelativeLayout timerline
            {
                get;
                private set;
            }
            public LinearLayout work_order_list
            {
                get;
                private set;
            }
            public RelativeLayout linearlayout_top_child1
            {
                get;
                private set;
            }

            public TextView work_order_label { get; set; }

            /// <summary>
            /// Countdown for the order currently bound. The bind cancels and replaces it, so only
            /// one timer at a time writes to this card.
            /// </summary>
            public CountDown cdtimer;
            private Activity activity;
            private VMWorkOrderListing mvVMWorkOrderListing;
            private readonly Action<int> listenerNew;
            private WorkOrdersListFragment wo;
            public List<VMWorkOrderListing> list;
            /// <summary>
            /// Current blink phase of escalation_value; flipped on each tick once 120 seconds or
            /// less remain.
            /// </summary>
            public bool isBlink;
            public int currentGlobalTimeOnResponseStart;
            public System.Timers.Timer timerForNegative;
            public CardView card
            {
                get;
                set;
            }
            /// <summary>
            /// Looks up every view by resource id in the inflated list_item_work_orders layout and
            /// wires the card tap. Constants.SetDateTimeFormat runs for each new holder, which
            /// happens before any bind formats dates for it.
            /// </summary>
            public ItemViewHolder(View itemView, Action<int> listener, WorkOrdersListFragment workOrdersListFragment,Activity activity,List<VMWorkOrderListing> workOrderListings) : base(itemView)
            {
                ColorIndicator = (RelativeLayout)itemView.FindViewById(Resource.Id.ColorIndicator);
                WorkOrderNO = (TextView)itemView.FindViewById(Resource.Id.tvWorkorder);
                work_order_label = (TextView)itemView.FindViewById(Resource.Id.work_order_label);
                offlineMode = (ImageView)itemView.FindViewById(Resource.Id.network_offline);
                
                escalation_label = (TextView)itemView.FindViewById(Resource.Id.escalation_label);
                escalation_value = (TextView)itemView.FindViewById(Resource.Id.escalation_val);
                response_label = (TextView)itemView.FindViewById(Resource.Id.reponse_label);
                completion_label = (TextView)itemView.FindViewById(Resource.Id.completion_timer);
                completion_value = (TextView)itemView.FindViewById(Resource.Id.completion_vale);
                responder_val = (TextView)itemView.FindViewById(Resource.Id.responder_val);

                attachment = (ImageView)itemView.FindViewById(Resource.Id.attachment);
                ageOfDevice = (ImageView)itemView.FindViewById(Resource.Id.ageOfDevice);
                vender = (ImageView)itemView.FindViewById(Resource.Id.vender);
                ephi = (ImageView)itemView.FindViewById(Resource.Id.ephi);
                location = (ImageView)itemView.FindViewById(Resource.Id.location);
                highRisk = (ImageView)itemView.FindViewById(Resource.Id.highRisk);
                network = (ImageView)itemView.FindViewById(Resource.Id.network);
                btnDelete = (Button)itemView.FindViewById(Resource.Id.btnDelete);
                card = (CardView)itemView.FindViewById(Resource.Id.card_view);
                view_horizontal = (View)itemView.FindViewById(Resource.Id.view_horizontal);
                view_horizontal1 = (View)itemView.FindViewById(Resource.Id.view_horizontal1);
                tv_isschedule = (ImageView)itemView.FindViewById(Resource.Id.isscheduled);
                work_order_list = (LinearLayout)itemView.FindViewById(Resource.Id.work_order_list);
                timerline = (RelativeLayout)itemView.FindViewById(Resource.Id.timerline);
                attachment.Clickable = true;
                Constants.SetDateTimeFormat();
                this.activity = activity;
                listenerNew = listener;
                // Same list instance as the adapter's, not a copy, so removals made by the sweep
                // show here too.
                list = workOrderListings;
                wo = workOrdersListFragment;
                itemView.Click += ItemView_Click;

                Txt01 = itemView.FindViewById<TextView>(Resource.Id.txt_01);
                Txt02 = itemView.FindViewById<TextView>(Resource.Id.txt_02);
                Txt10 = itemView.FindViewById<TextView>(Resource.Id.txt_10);
                Txt11 = itemView.FindViewById<TextView>(Resource.Id.txt_11);
                Txt20 = itemView.FindViewById<TextView>(Resource.Id.txt_20);
                Txt21 = itemView.FindViewById<TextView>(Resource.Id.txt_21);
                Txt30 = itemView.FindViewById<TextView>(Resource.Id.txt_30);
                Txt31 = itemView.FindViewById<TextView>(Resource.Id.txt_31);
                Txt40 = itemView.FindViewById<TextView>(Resource.Id.txt_40);
                Txt41 = itemView.FindViewById<TextView>(Resource.Id.txt_41);
                Txt50 = itemView.FindViewById<TextView>(Resource.Id.txt_50);
                Txt51 = itemView.FindViewById<TextView>(Resource.Id.txt_51);
                Txt60 = itemView.FindViewById<TextView>(Resource.Id.txt_60);
                Txt61 = itemView.FindViewById<TextView>(Resource.Id.txt_61);
                Txt70 = itemView.FindViewById<TextView>(Resource.Id.txt_70);
                Txt71 = itemView.FindViewById<TextView>(Resource.Id.txt_71);
                Txt80 = itemView.FindViewById<TextView>(Resource.Id.txt_80);
                Txt81 = itemView.FindViewById<TextView>(Resource.Id.txt_81);
                Txt90 = itemView.FindViewById<TextView>(Resource.Id.txt_90);
                Txt91 = itemView.FindViewById<TextView>(Resource.Id.txt_91);
                Txt100 = itemView.FindViewById<TextView>(Resource.Id.txt_100);
                Txt101 = itemView.FindViewById<TextView>(Resource.Id.txt_101);
                Txt110 = itemView.FindViewById<TextView>(Resource.Id.txt_110);
                Txt111 = itemView.FindViewById<TextView>(Resource.Id.txt_111);
                Txt120 = itemView.FindViewById<TextView>(Resource.Id.txt_120);
                Txt121 = itemView.FindViewById<TextView>(Resource.Id.txt_121);
                Txt130 = itemView.FindViewById<TextView>(Resource.Id.txt_130);
                Txt131 = itemView.FindViewById<TextView>(Resource.Id.txt_131);
                Txt140 = itemView.FindViewById<TextView>(Resource.Id.txt_140);
                Txt141 = itemView.FindViewById<TextView>(Resource.Id.txt_141);
                Txt150 = itemView.FindViewById<TextView>(Resource.Id.txt_150);
                Txt151 = itemView.FindViewById<TextView>(Resource.Id.txt_151);
                Txt160 = itemView.FindViewById<TextView>(Resource.Id.txt_160);
                Txt161 = itemView.FindViewById<TextView>(Resource.Id.txt_161);
                Txt170 = itemView.FindViewById<TextView>(Resource.Id.txt_170);
                Txt171 = itemView.FindViewById<TextView>(Resource.Id.txt_171);
                Txt180 = itemView.FindViewById<TextView>(Resource.Id.txt_180);
                Txt181 = itemView.FindViewById<TextView>(Resource.Id.txt_181);
                Txt190 = itemView.FindViewById<TextView>(Resource.Id.txt_190);
                Txt191 = itemView.FindViewById<TextView>(Resource.Id.txt_191);
                Txt200 = itemView.FindViewById<TextView>(Resource.Id.txt_200);
                Txt210 = itemView.FindViewById<TextView>(Resource.Id.txt_210);
                Txt220 = itemView.FindViewById<TextView>(Resource.Id.txt_220);
                Txt230 = itemView.FindViewById<TextView>(Resource.Id.txt_230);
                Txt240 = itemView.FindViewById<TextView>(Resource.Id.txt_240);
                Txt241 = itemView.FindViewById<TextView>(Resource.Id.txt_241);
                Txt250 = itemView.FindViewById<TextView>(Resource.Id.txt_250);
                Txt251 = itemView.FindViewById<TextView>(Resource.Id.txt_251);
                Txt260 = itemView.FindViewById<TextView>(Resource.Id.txt_260);
                Txt261 = itemView.FindViewById<TextView>(Resource.Id.txt_261);
                Txt270 = itemView.FindViewById<TextView>(Resource.Id.txt_270);
                Txt271 = itemView.FindViewById<TextView>(Resource.Id.txt_271);
            }
            private void StartLoader(WorkOrdersListFragment wo)
            {
                wo.ShowProgressBar(true);
            }
            private void StopLoader(WorkOrdersListFragment wo)
            {
                wo.ShowProgressBar(false);
            }
            private async void AcceptWO(int workOrderId, WorkOrdersListFragment workOrdersListFragment, List<VMWorkOrderListing> list)
            {
                WorkOrderManager objWOManager = new WorkOrderManager();
                int empID = AppPreferences.getInstance().getInt(AppConstants.EMPLOYEE_ID);
                string deviceId = AppPreferences.getInstance().getString(AppConstants.DEVICE_ID);
                var objTempEmployeInfo = new ProfileManager().GetEmployeeInfo(empID);
                string token = AppPreferences.getInstance().getString(AppConstants.LOGIN_TOKEN);
                LoginParameter objLoginParameter = new LoginParameter
                {
                    UserName = objTempEmployeInfo.UserName,
                    DeviceMac = deviceId,
                    EmployeeID = empID,
                    UserHostAddress = "local",
                    LoginToken = token,
                };

                GlobalManager objGlobalManager = new GlobalManager();
                int saID = list[base.Position].SAId;
                int woNum = list[base.Position].WorkorderNumber;
                if (list[base.Position].WorkorderNumber < 0)
                {
                    try
                    {
                        activity.RunOnUiThread(() => {

                            StartLoader(wo);
                        });
                        // while accpting the locally created work-order
                        var res = await new WorkOrderManager().AcceptWorkorderAsync(empID, workOrderId, objLoginParameter);
                        VMAcceptWorkOrder objGetAcceptedWO = res;
                        if (objGetAcceptedWO != null)
                        {
                            activity.RunOnUiThread(() => {

                                StopLoader(wo);
                            });
                            if (objGetAcceptedWO.Message == "success" || !objGetAcceptedWO.IsOnline)
                            {
                                activity.RunOnUiThread(() => {
                                    UpdateVisibiltyAcceptBtn(objGetAcceptedWO, workOrdersListFragment, workOrderId);
                                });
                            }
                            else
                            {
                                wo.GetWorkOrderAlreadyAccepted(objGetAcceptedWO.Data.ToString().Trim(), empID, workOrderId);

                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Constants.PrintErrorMessage(ex);
                    }
                }
                else
                {
                    var res = await objGlobalManager.CallCheckAcceptAsync(saID, woNum, objLoginParameter);
                    WOAccess objGetAcceptedWO = res;
                    if (objGetAcceptedWO != null)
                    {
                        if (objGetAcceptedWO.result.Equals("success"))
                        {
                            if (objGetAcceptedWO.accessflag == 0 && objGetAcceptedWO.employe_id != 0)
                            {
                                try
                                {
                                    activity.RunOnUiThread(() => {

                                        StartLoader(wo);
                                    });

                                    string employee_name = string.Empty;
                                    if (string.IsNullOrEmpty(objGetAcceptedWO.empfname) || string.IsNullOrEmpty(objGetAcceptedWO.emplname))
                                    {
                                        employee_name = objGetAcceptedWO.empinit;
                                    }
                                    else
                                    {
                                        employee_name = objGetAcceptedWO.empfname.Trim() + " " + objGetAcceptedWO.emplname.Trim();
                                    }

                                    workOrdersListFragment.showAlertAccept(objGetAcceptedWO.wonumber.ToString().Trim(), employee_name.Trim());

                                    WorkOrder worder = new WorkOrder();
                                    worder.EmployeeId = objGetAcceptedWO.employe_id;
                                    worder.WorkOrderId = list[base.Position].WorkOrderId;
                                    worder.IsSynchData = 0;
                                    activity.RunOnUiThread(() => {
                                        objWOManager.UpdateWorkOrderForAccpted(worder);
                                    });

                                    workOrdersListFragment.GetWOListUpdateAccepted(base.LayoutPosition, list[base.Position].WorkOrderId);
                                    activity.RunOnUiThread(() => {

                                        StopLoader(wo);
                                    });
                                }
                                catch (Exception ex)
                                {
                                    Constants.PrintErrorMessage(ex);
                                }
                            }
                            else
                            {
                                try
                                {
                                    activity.RunOnUiThread(() => {

                                        StartLoader(wo);
                                    });
                                    var result = await new WorkOrderManager().AcceptWorkorderAsync(empID, workOrderId, objLoginParameter);
                                    VMAcceptWorkOrder objGetAcceptedWO1 = result;
                                    if (objGetAcceptedWO1 != null)
                                    {
                                        activity.RunOnUiThread(() => {

                                            StopLoader(wo);
                                        });
                                        if (objGetAcceptedWO1.Message == "success" || !objGetAcceptedWO1.IsOnline)
                                        {
                                            activity.RunOnUiThread(() => {
                                                UpdateVisibiltyAcceptBtn(objGetAcceptedWO1, workOrdersListFragment, workOrderId);
                                            });
                                        }
                                        else
                                        {
                                            wo.GetWorkOrderAlreadyAccepted(objGetAcceptedWO1.Data.ToString().Trim(), empID, workOrderId);
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Constants.PrintErrorMessage(ex);
                                }
                            }
                        }
                        else
                        {
                            workOrdersListFragment.showAlert(objGetAcceptedWO.result);
                            try
                            {
                                activity.RunOnUiThread(() => {

                                    StartLoader(wo);
                                });
                                var result = await new WorkOrderManager().AcceptWorkorderAsync(empID, workOrderId, objLoginParameter);
                                VMAcceptWorkOrder objGetAcceptedWO1 = result;
                                if (objGetAcceptedWO1 != null)
                                {
                                    activity.RunOnUiThread(() => {

                                        StopLoader(wo);
                                    });
                                    if (objGetAcceptedWO1.Message == "success" || !objGetAcceptedWO1.IsOnline)
                                    {
                                        activity.RunOnUiThread(() => {
                                            UpdateVisibiltyAcceptBtn(objGetAcceptedWO1, workOrdersListFragment, workOrderId);
                                        });
                                    }
                                    else
                                    {
                                        wo.GetWorkOrderAlreadyAccepted(objGetAcceptedWO1.Data.ToString().Trim(), empID, workOrderId);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Constants.PrintErrorMessage(ex);
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            activity.RunOnUiThread(() => {

                                StartLoader(wo);
                            });
                            workOrdersListFragment.showAlertAcceptNotPresent("This work order is not present at HEMS Enterprise.");
                            WorkOrder worder = new WorkOrder();
                            worder.EmployeeId = 0;
                            worder.WorkOrderId = list[base.Position].WorkOrderId;
                            worder.IsSynchData = 0;
                            activity.RunOnUiThread(() => {
                                objWOManager.UpdateWorkOrderForAccpted(worder);
                            });

                            workOrdersListFragment.GetWOListUpdateAccepted(base.LayoutPosition, list[base.Position].WorkOrderId);

                            activity.RunOnUiThread(() => {
                                StopLoader(wo);
                            });
                        }
                        catch (Exception ex)
                        {
                            Constants.PrintErrorMessage(ex);
                        }
                    }
                }

            }
            private void UpdateVisibiltyAcceptBtn(VMAcceptWorkOrder objGetAppSetting, WorkOrdersListFragment workOrdersListFragment, int woId)
            {
                workOrdersListFragment.GetWOListUpdateAccepted(base.LayoutPosition, woId);
            }
            /// <summary>
            /// LayoutPosition is the position as currently laid out, and OnClick uses it to index
            /// the shared list.
            /// </summary>
            private void ItemView_Click(object sender, EventArgs e)
            {
                listenerNew(base.LayoutPosition);
            }
            internal void SetData(VMWorkOrderListing vMWorkOrderListing)
            {
                mvVMWorkOrderListing = vMWorkOrderListing;
            }

        }
        /// <summary>
        /// Android CountDownTimer whose ticks are passed on through the Tick event. Each instance
        /// checks the static AppConstants.isPaused on every tick and cancels itself while the flag
        /// is set, so one flag can stop every row countdown.
        /// </summary>
        public class CountDown : CountDownTimer
        {
            long TickCount1 = 0;
            public override void OnTick(long millisUntilFinished)
            {
                if(AppConstants.isPaused)
                {
                    Cancel();
                    return;
                }
                Tick(millisUntilFinished);

                
            }

            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);

            }
            public override void OnFinish()
            {
            }

            public event TickEvent Tick;
            public event FinishEvent Finish;

            /// <summary>
            /// totaltime and interval are in milliseconds, as CountDownTimer expects; the bind uses
            /// a 1000 ms interval.
            /// </summary>
            public CountDown(long totaltime, long interval) : base(totaltime, interval)
            {

            }
        }
        /// <summary>
        /// Signature of Tick handlers; the bind's handler ignores the argument and recomputes the
        /// remaining time from the shared clock.
        /// </summary>
        public delegate void TickEvent(long millisUntilFinished);
        public delegate void FinishEvent();


    }
}
