/*
 * Each test logs in as demo, opens the Work Orders tab and drives the list through AppTestHost
 * with text commands, checking the returned screen text. To set up a case, some tests write rows
 * straight into the app's SQLite file at Constants.DatabasePath, or change the server's records
 * with Records.AssignWorkOrder; the results are then read back through the screen, through
 * WorkOrderManager and SettingManager on the device, and through the server's fields after a sync.
 * Cards counts the cards in a screen, and TapCard turns a work order number into its row index in
 * the list.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using TALRIVIA.BL;
using TALRIVIA.Common;
using TALRIVIA.Models;
using Xunit;

namespace TALRIVIA.Tests
{
    /// <summary>
    /// The work order list, its search, sort and accepting as a user runs them from the Work Orders tab: the Device engine on the app,
    /// against the server stand-in (AppTestHost). Seed data: "demo" holds 24501-24505, 24508 (area
    /// 1, 24505 closed), 24511 and the declined 24512 (area 2); demo's selected area is 1.
    /// </summary>
    public class WorkOrderListJobTests : IDisposable
    {
        readonly AppTestHost app = new AppTestHost();

        public void Dispose()
        {
            app.Dispose();
        }

        string OpenList()
        {
            app.LoginAsDemo();
            return app.RunAndSettle("tap menu_work_orders");
        }

        static int Cards(string screen)
        {
            // Each card puts exactly one #tvWorkorder line in the screen text, so the count is the
            // number of cards shown; a full first page below gives 10.
            return screen.Split('\n').Count(l => l.Contains("#tvWorkorder"));
        }

        /// <summary>Taps the card of the work order and answers the screen that follows.</summary>
        string TapCard(string list, int woNumber, string child = null)
        {
            // The number is the text between the first pair of quotes on each #tvWorkorder line,
            // taken in list order.
            var numbers = list.Split('\n').Where(l => l.Contains("#tvWorkorder")).Select(l => l.Split('"')[1]).ToList();
            // If 24503 were the third card, TapCard(list, 24503, "vender") sends "item
            // mRecyclerViewWOList 2 vender", which taps that view inside the card; a number not on
            // the list gives index -1.
            return app.RunAndSettle("item mRecyclerViewWOList " + numbers.IndexOf(woNumber.ToString()) + (child == null ? "" : " " + child));
        }

        [Fact]
        public void ListDropsClosedOrdersPagesByTheSettingsSizeAndShowsTheEmptyView()
        {
            app.LoginAsDemo();
            using (var db = new SQLiteConnection(Constants.DatabasePath))
            {
                // 24501 is given priority 3 so that it and its nine copies sort after the closed
                // 24505, which would then fall on page 1 if closed orders were shown.
                var open = db.Table<WorkOrder>().Where(w => w.WONumber == 24501).First();
                open.WOPriorityId = 3; // LOW: the closed 24505 (NORMAL) sorts onto page 1
                for (int i = 1; i <= 9; i++)
                {
                    // The same object is inserted nine times, each with its local id reset to 0
                    // and a new WorkOrderId (9001 to 9009) and WONumber (30001 to 30009).
                    open.WorkOrderLocalId = 0;
                    open.WorkOrderId = 9000 + i;
                    open.WONumber = 30000 + i;
                    db.Insert(open);
                }
            }
            app.Run("tap menu_profile");
            app.Run("menu menuSettings");
            // The first page-size option gives the 10-card pages checked below.
            app.Run("select spinner_wolistcount 0");
            app.Run("tap btn_settings_save");
            app.Run("dialog OK");

            var page1 = app.RunAndSettle("tap menu_work_orders");
            Assert.Equal(10, Cards(page1));
            Assert.Contains("#spPageIndex Spinner \"Page 1\" (0 of 2)", page1);
            Assert.Contains("#btnNext Button \"Next\"", page1);
            Assert.DoesNotContain("#btnPrevious", page1);
            var page2 = app.RunAndSettle("tap btnNext");
            // Page 2 holds the other 6 of the 16 open cards; the Previous button appears only from
            // page 2 on.
            Assert.Equal(6, Cards(page2));
            Assert.Contains("#spPageIndex Spinner \"Page 2\" (1 of 2)", page2);
            Assert.DoesNotContain("\"24505\"", page1 + page2);
            Assert.Equal(10, Cards(app.RunAndSettle("tap btnPrevious")));

            app.Run("menu advanced_search");
            app.Run("tap radioWONumber");
            app.Run("type txtSearch 99999");
            // A number that no order has shows the No result found view and no cards.
            var empty = app.RunAndSettle("tap search_search");
            Assert.Contains("#tvNoResultFound TextView \"No result found\"", empty);
            Assert.Equal(0, Cards(empty));
        }

        [Fact]
        public void SearchFiltersByNumberStatusPriorityDepartmentLocationActionAndDates()
        {
            OpenList();
            app.Run("menu advanced_search");
            app.Run("tap radioControlNumber");
            app.Run("type txtSearch C-1001");
            app.RunAndSettle("tap search_search");
            app.Run("menu advanced_search");
            app.Run("tap radioWONumber");
            app.Run("type txtSearch 24508");
            // A number search after a control number search shows only the matching order.
            var byNumber = app.RunAndSettle("tap search_search");
            Assert.Equal(1, Cards(byNumber));
            Assert.Contains("#tvWorkorder TextView \"24508\"", byNumber);

            app.Run("menu advanced_search");
            app.Run("tap search_refresh");
            app.Run("select spinnerStatus 2");
            Assert.Contains("#spinnerPriority Spinner \"NORMAL\"", app.Run("select spinnerPriority 2"));
            Assert.Contains("#spinnerDepartment Spinner \"Emergency\"", app.Run("select spinnerDepartment 1"));
            app.Run("select spinnerSearch 1");
            app.Run("type txtLocation ICU");
            app.Run("type txtPriority cable");
            app.Run("tap search_issue_start_date");
            app.Run("dialog date 2026-12-02");
            app.Run("tap search_issue_end_date");
            app.Run("dialog date 2026-12-04");
            // These filters together with department 1 match no order.
            Assert.Equal(0, Cards(app.RunAndSettle("tap search_search")));

            // Reopening the search dialog keeps the filters, so changing only the department to 2
            // finds 24503.
            Assert.Contains("#txtIssueEnd EditText \"12/04/2026\"", app.Run("menu advanced_search"));
            app.Run("select spinnerDepartment 2");
            var found = app.RunAndSettle("tap search_search");
            Assert.Equal(1, Cards(found));
            Assert.Contains("#tvWorkorder TextView \"24503\"", found);
        }

        [Fact]
        public void SortDialogRearrangesTheCardColumnsAndTheOrderSurvivesARestart()
        {
            Assert.Contains("#txt_20 TextView \"Serial #\"", OpenList());
            Assert.Contains("#filter_Serial CheckBox [x]", app.Run("menu advance_sort"));
            app.Run("check filter_Serial");
            app.Run("check filter_priority");
            // Unticking Serial and ticking priority moves Model into column 20 and puts priority
            // with its HIGH value into column 40.
            var sorted = app.Run("tap imgSaveWOListSort");
            Assert.Contains("#txt_20 TextView \"Model #\"", sorted);
            Assert.Contains("#txt_40 TextView \"Priority\"\n            #txt_41 TextView \"HIGH\"", sorted);
            Assert.DoesNotContain("\"Serial #\"", sorted);

            // After a restart the list keeps the chosen columns, so the sort setting is stored on
            // the device.
            app.RunAndSettle("restart");
            var again = app.RunAndSettle("tap menu_work_orders");
            Assert.Contains("#txt_40 TextView \"Priority\"", again);
            Assert.DoesNotContain("\"Serial #\"", again);
        }

        [Fact]
        public void OpeningAWorkOrderChecksTheServiceAreaAndWhoHoldsIt()
        {
            var list = OpenList();
            // 24511 is in area 2 while demo's area is 1, so opening it asks first; OK opens it and
            // makes area 2 the selected area.
            Assert.Contains("message: If you want to view this work order, your default service area will be changed. Do you want to continue?", TapCard(list, 24511));
            Assert.Contains("#txtWoNo TextView \"24511\"", app.RunAndSettle("dialog OK"));
            Assert.Equal(2, new SettingManager().GetSelectedArea().Id);
            list = app.RunAndSettle("back");

            // The server now gives 24511 to employee 15, so tapping it again reports who holds it,
            // and the local row takes that employee and drops off the list.
            app.Server.Records.AssignWorkOrder(app.Server.Records.FindWorkOrderByNumber(24511, 2), 15);
            Assert.Contains("message: This work order 24511 already been accepted by Ann Smith", TapCard(list, 24511));
            app.RunAndSettle("dialog OK");
            Assert.DoesNotContain("\"24511\"", app.RunAndSettle("tap menu_work_orders"));
            Assert.Equal(15, new WorkOrderManager().GetWorkOrder().Single(w => w.WONumber == 24511).EmployeeId);
        }

        [Fact]
        public async Task CardActionsShowTheVendorOpenReportsAndDeleteALocalWorkOrder()
        {
            var list = OpenList();
            Assert.Contains("message: Vendor's Name: Vital Systems \nVendor's Email: help@vital.test", TapCard(list, 24503, "vender"));
            app.Run("dialog OK");
            TapCard(list, 24503, "network");
            TapCard(list, 24503, "attachment");
            TapCard(list, 24503, "txt_11");
            var sent = app.Run("toasts");
            // Each of the three card taps leaves a report address in the toasts output, checked
            // here by the ids in its query string.
            Assert.Contains("reportviewer.aspx?id=networkeqinv&corp_id=1&eqid=104&uid=12", sent);
            Assert.Contains("?id=hr_attachment&workord_id=503&eqinv_id=104", sent);
            Assert.Contains("?id=history&corp_id=1&CONTROLNO=C-1004", sent);

            // Orders created on the device show on their cards with the negative of the returned
            // id, so TapCard is given -id.
            int id = await new WorkOrderManager().CreatWorkOrder(101, 1, 0, 12, string.Empty);
            int withoutControl = await new WorkOrderManager().CreatWorkOrder(0, 1, 0, 12, string.Empty);
            list = app.RunAndSettle("tap menu_work_orders");
            // Opening the history of a local order that has no control does not crash the app.
            Assert.DoesNotContain("CRASH", TapCard(list, -withoutControl, "txt_11"));
            Assert.Contains("#tvWorkorder TextView \"" + -id + "\"", list);
            Assert.Contains("message: Do you want to delete the Work order?", TapCard(list, -id, "btnDelete"));
            list = app.RunAndSettle("dialog OK");
            Assert.DoesNotContain("\"" + -id + "\"", list);
            // After the delete is confirmed the card is gone and the local row is removed.
            Assert.Empty(new WorkOrderManager().GetWorkOrder(id));
        }

        [Fact]
        public void SavingAcceptsWithTheServerAndSyncSendsTheChange()
        {
            TapCard(OpenList(), 24501);
            app.Run("type etAction Checked occlusion sensor");
            Assert.Contains("message: Work order updated successfully.", app.RunAndSettle("tap imgbtnSave"));
            var held = app.Server.Records.FindWorkOrderByNumber(24501, 1);
            // Saving online accepts the order on the server at once: accept_status 1 and employee
            // 12, before any sync.
            Assert.Equal(new[] { 1, 12 }, new[] { (int)held["accept_status"], (int)held["employe_id"] });
            app.RunAndSettle("dialog OK");

            app.RunAndSettle("menu sync");
            // The sync then sends the action text, found in the server's atext and in the local
            // Action.
            Assert.Contains("Checked occlusion sensor", (string)app.Server.Records.FindWorkOrderByNumber(24501, 1)["atext"]);
            Assert.Contains("Checked occlusion sensor", new WorkOrderManager().GetWorkOrder().Single(w => w.WONumber == 24501).Action);
        }

        [Fact]
        public void ServerRefusingTheAcceptAsksToAcceptOnTheDevice()
        {
            TapCard(OpenList(), 24511);
            app.RunAndSettle("dialog OK");
            app.Server.Records.AssignWorkOrder(app.Server.Records.FindWorkOrderByNumber(24511, 2), 15);
            app.Run("type etAction Keys cleaned");
            // The server gave the order to another employee after it was opened, so the save asks
            // whether to accept it; OK accepts it on the device.
            Assert.Contains("message: Work order 24511 already accepted by Ann Smith\n Do you want to accept this work order?", app.RunAndSettle("tap imgbtnSave"));
            Assert.Contains("message: Work order updated successfully.", app.RunAndSettle("dialog OK"));
            Assert.True(new WorkOrderManager().GetWorkOrder().Single(w => w.WONumber == 24511).IsAccept);
        }

        /// <summary>Saves 24501 with the network off (accepted on the device only); answers the save.</summary>
        string SaveOffline()
        {
            TapCard(OpenList(), 24501);
            // The network is turned off only after the order is open, so the save runs offline.
            app.Run("network off");
            app.Run("type etAction Offline check");
            return app.RunAndSettle("tap imgbtnSave");
        }

        [Fact]
        public void OfflineSaveAcceptsOnTheDeviceAndTheNextSyncSendsTheAccept()
        {
            Assert.Contains("message: Work order updated successfully.", SaveOffline());
            var stored = new WorkOrderManager().GetWorkOrder().Single(w => w.WONumber == 24501);
            // Offline, the order is accepted on the device and flagged for sync (IsSynchData 1)
            // while the server's accept_status stays 0 until the next sync sets it to 1.
            Assert.True(stored.IsAccept && stored.IsSynchData == 1);
            Assert.Equal(0, (int)app.Server.Records.FindWorkOrderByNumber(24501, 1)["accept_status"]);
            app.Run("dialog OK");
            app.Run("network on");
            app.RunAndSettle("menu sync");
            Assert.Equal(1, (int)app.Server.Records.FindWorkOrderByNumber(24501, 1)["accept_status"]);
            Assert.True(new WorkOrderManager().GetWorkOrder().Single(w => w.WONumber == 24501).IsAccept);
        }

        [Fact]
        public void ServerAddressChangeSendsOfflineAcceptsThenOpensLogin()
        {
            SaveOffline();
            app.Run("dialog OK");
            app.Run("network on");
            app.Run("tap menu_profile");
            app.Run("menu menuSettings");
            // Three taps on the address row open a password prompt before the address can be
            // edited.
            for (int i = 0; i < 3; i++)
                app.Run("tap llUrl");
            app.Run("type etPassword demo123");
            app.Run("dialog OK");
            // The address is entered with a trailing slash, and it is stored that way.
            app.Run("type etUrl " + app.Url + "/");
            app.RunAndSettle("tap btn_settings_save");
            Assert.StartsWith("[Login]", app.RunAndSettle("dialog OK"));
            Assert.Equal(app.Url + "/", new GlobalManager().GetWebURLFromDB());
            // Saving the new address first sends the offline accept (accept_status 1) and then
            // opens the Login screen.
            Assert.Equal(1, (int)app.Server.Records.FindWorkOrderByNumber(24501, 1)["accept_status"]);
        }
    }
}
