/*
 * Each test drives the app through AppTestHost with text commands such as tap, type, item, dialog,
 * scan, wait and menu; every Run or RunAndSettle call returns the screen as text, and the
 * assertions search that text. After a save the tests read the server's copy with
 * app.Server.Records.FindWorkOrderByNumber, before and after "menu sync", to show that the change
 * stays on the device until the sync sends it. OpenWorkOrder, OpenCreateForm and
 * CloseWithThePendingOrder bring the app to the screen that several tests start from.
 */
using System;
using Xunit;

namespace TALRIVIA.Tests
{
    /// <summary>
    /// Updating, creating and closing work orders as a user does it on the Device: logged in as demo against the
    /// server stand-in, each change sent with the toolbar Sync. Seed: WO 24502 (area 1, IN
    /// PROGRESS, accepted by demo) is the first row of the Work orders tab.
    /// </summary>
    public class WorkOrderEditJobTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own host.
        /// </summary>
        readonly AppTestHost app = new AppTestHost();

        public void Dispose()
        {
            // xUnit calls Dispose after each test because the class implements IDisposable.
            app.Dispose();
        }

        /// <summary>Login as demo, the Work orders tab, the row at the index.</summary>
        string OpenWorkOrder(int row)
        {
            app.LoginAsDemo();
            app.RunAndSettle("tap menu_work_orders");
            // The screen text returned here is the opened work order form, which callers check
            // first.
            return app.RunAndSettle("item mRecyclerViewWOList " + row);
        }

        /// <summary>
        /// Reads the status id the server holds for the work order, so a test can compare it before
        /// and after a sync.
        /// </summary>
        int ServerStatus(int woNumber) => (int)app.Server.Records.FindWorkOrderByNumber(woNumber, 1)["wostat_id"];

        [Fact]
        public void UpdateWorkOrderChecksMandatoryFieldsSavesAndSyncs()
        {
            Assert.Contains("#etStatus EditText \"IN PROGRESS\"", OpenWorkOrder(0));
            // The form as loaded is refused on save; "dialog negative" dismisses each message box
            // before the next step.
            Assert.Contains("message: Please fill all the mandatory fields.", app.Run("tap imgbtnSave"));
            app.Run("dialog negative");
            app.Run("tap etStatus");
            // Index 2 of the status list is the ON HOLD entry.
            Assert.Contains("#etStatus EditText \"ON HOLD\"", app.Run("item recycler_view 2"));
            app.Run("tap etWoType");
            app.Run("type searchview INS");
            // Typing INS filters the type list, so row 0 is INSPECTION.
            Assert.Contains("#etWoType EditText \"INSPECTION\"", app.Run("item recycler_view 0"));
            app.Run("tap lblAction");
            Assert.Contains("all checks passed.", app.Run("item recyclerViewActionTestList 0 tv_Title"));
            app.Run("tap btnStopTimer");
            // "1.2.3" is not a valid number of hours, so the save below ends in the generic error
            // instead of saving.
            app.Run("type etHours 1.2.3");
            Assert.Contains("message: Something went wrong please try again..", app.RunAndSettle("tap imgbtnSave"));
            app.Run("dialog negative");
            app.Run("type etHours 1.5");
            Assert.Contains("message: Work order updated successfully.", app.RunAndSettle("tap imgbtnSave"));
            // The pattern [^\[]* stops the match at a '[', so the number and the ON HOLD status
            // must sit in the same stretch of the list text.
            Assert.Matches("\"24502\"[^\\[]*txt_31 TextView \"ON HOLD\"", app.Run("dialog negative"));
            // The server still has status 2 after the local save; only the sync below changes it
            // to 3.
            Assert.Equal(2, ServerStatus(24502));
            app.RunAndSettle("menu sync");
            Assert.Equal(3, ServerStatus(24502));
            // The sync also sends the chosen type, which the server stores as wotype_id 3.
            Assert.Equal(3, (int)app.Server.Records.FindWorkOrderByNumber(24502, 1)["wotype_id"]);
            Assert.Equal(new DateTime(2026, 12, 15, 17, 0, 0), (DateTime)app.Server.Records.FindWorkOrderByNumber(24502, 1)["duedate"]);
        }

        /// <summary>Login, Location scan (the picker, searched), Control scan (the barcode), Create.</summary>
        string OpenCreateForm()
        {
            app.LoginAsDemo();
            app.Run("tap menu_scan_location");
            app.Run("tap etSelectLocation");
            // Searching ICU narrows the location picker to a single row, which the next step
            // picks.
            Assert.Contains("(1 items)", app.Run("type searchview ICU"));
            app.Run("item recycler_view 0");
            app.Run("tap btnGoToControlScan");
            app.Run("tap iv_barcode");
            // Scanning C-1002 fills the control field, so Create passes its mandatory check.
            app.Run("scan C-1002");
            return app.RunAndSettle("tap btn_CreateWorkOrder");
        }

        [Fact]
        public void LocationThenControlScanOpensTheCreateForm()
        {
            app.LoginAsDemo();
            app.Run("tap menu_scan_location");
            // Going on to the control scan without a location is refused.
            Assert.Contains("message: Please fill all the mandatory fields.", app.Run("tap btnGoToControlScan"));
            app.Run("dialog negative");
            app.Run("tap btnbarcode");
            // A scanned location code is written into the location field as text.
            Assert.Contains("#etSelectLocation EditText \"ICU-2\"", app.Run("scan ICU-2"));
            app.Run("tap etSelectLocation");
            app.Run("item recycler_view 0");
            var control = app.Run("tap btnGoToControlScan");
            Assert.Contains("#tv_campus TextView \"Main Campus\"", control);
            Assert.Contains("#tv_room TextView \"Room 305\"", control);
            // Create is refused until a control is chosen.
            Assert.Contains("message: Please fill all the mandatory fields.", app.Run("tap btn_CreateWorkOrder"));
            app.Run("dialog negative");
            app.Run("tap iv_barcode");
            Assert.Contains("#et_SelectControl EditText \"C-1002\"", app.Run("scan C-1002"));
            var form = app.RunAndSettle("tap btn_CreateWorkOrder");
            // The first line of the screen names the fragments shown, so StartsWith shows which
            // screen is open.
            Assert.StartsWith("[MainActivity] fragments: CreateWorkOrderFragment", form);
            Assert.Contains("#txtControlValue TextView \"C-1002\"", form);
            Assert.Contains("#etLocation EditText \"ICU Room 305\"", form);
        }

        [Fact]
        public void CreateWorkOrderChecksMandatoryFieldsSavesAndSyncs()
        {
            OpenCreateForm();
            app.Run("tap etStatus");
            // Row 3 of the status list is picked, leaving action and request empty for the check
            // below.
            app.Run("item recycler_view 3");
            Assert.Contains("message: Please fill all the mandatory fields.", app.Run("tap btnSave"));
            app.Run("dialog negative");
            app.Run("type etAction Replaced battery");
            app.Run("type etRequest Battery low");
            Assert.Contains("message: Work order created successfully.", app.RunAndSettle("tap btnSave"));
            app.Run("dialog negative");
            // The new order first shows as 1001; after the sync the list shows 24515, the number
            // the server gave it, and the server's rtext holds the request text.
            Assert.Contains("#tvWorkorder TextView \"1001\"", app.Run("wait \"1001\""));
            var list = app.RunAndSettle("menu sync");
            Assert.Equal("Battery low", (string)app.Server.Records.FindWorkOrderByNumber(24515, 1)["rtext"]);
            Assert.Contains("#tvWorkorder TextView \"24515\"", list);
        }

        [Fact]
        public void CreatingAClosedWorkOrderAsksForASignatureAndSyncsItClosed()
        {
            OpenCreateForm();
            app.Run("tap etStatus");
            // Row 0 of the status list leads to a closing save, so a signature is asked for and
            // the server stores status 4 after the sync.
            app.Run("item recycler_view 0");
            app.Run("type etAction Replaced battery");
            app.Run("type etRequest Battery low");
            Assert.Contains("[dialog SignatureDialogFragment]", app.Run("tap btnSave"));
            app.Run("tap signaturePad");
            Assert.Contains("message: Work order created successfully.", app.RunAndSettle("tap btnSave"));
            app.Run("dialog negative");
            app.RunAndSettle("menu sync");
            Assert.Equal(4, ServerStatus(24515));
        }

        [Fact]
        public void CancelOnTheCreateFormKeepsItOrDiscardsIt()
        {
            OpenCreateForm();
            Assert.Contains("title: Do you want to discard the work order?", app.Run("tap btnCancel"));
            // opt_two keeps the form open with no dialog left on screen, while opt_one below
            // discards it and returns to the list.
            var kept = app.Run("tap opt_two");
            Assert.StartsWith("[MainActivity] fragments: CreateWorkOrderFragment", kept);
            Assert.DoesNotContain("[dialog", kept);
            app.Run("tap btnCancel");
            Assert.StartsWith("[MainActivity] fragments: WorkOrdersListFragment", app.Run("tap opt_one"));
        }

        [Fact]
        public void DailySignatureAsksForASignatureThenSaves()
        {
            OpenWorkOrder(0);
            Assert.Contains("[dialog SignatureDialogFragment]", app.Run("tap imgbtnDailySignature"));
            // Saving the signature dialog with an empty pad is refused.
            Assert.Contains("message: Please enter signature", app.Run("tap btnSave"));
            app.Run("dialog negative");
            app.Run("tap signaturePad");
            Assert.Contains("message: Work order updated successfully.", app.RunAndSettle("tap btnSave"));
        }

        [Fact]
        public void QuickCloseClosesWithSignatureAndSyncs()
        {
            OpenWorkOrder(0);
            app.Run("tap btnQuickClose");
            app.Run("wait SignatureDialogFragment");
            // Cancelling the signature dialog puts the status back to IN PROGRESS, so the quick
            // close only sticks once the signature is saved.
            Assert.Contains("#etStatus EditText \"IN PROGRESS\"", app.Run("tap btnCancel"));
            app.Run("tap btnQuickClose");
            var screen = app.Run("wait SignatureDialogFragment");
            Assert.Contains("#etStatus EditText \"CLOSED\"", screen);
            Assert.Contains("[dialog SignatureDialogFragment]", screen);
            app.Run("tap signaturePad");
            Assert.Contains("message: Work order updated successfully.", app.RunAndSettle("tap btnSave"));
            // Once closed, 24502 is no longer on the list, and after the sync the server holds
            // status 4.
            Assert.DoesNotContain("\"24502\"", app.Run("dialog negative"));
            app.RunAndSettle("menu sync");
            Assert.Equal(4, ServerStatus(24502));
        }

        /// <summary>Creates 1001 on 24502's equipment, quick-closes 24502 and ticks 1001 in the pending list (and unticks it again when untick is set), then signs and saves.</summary>
        string CloseWithThePendingOrder(bool untick)
        {
            OpenCreateForm();
            // The first work order type is picked before the new order is saved.
            app.Run("tap etWOType");
            app.Run("item recycler_view 0");
            app.Run("type etAction Replaced battery");
            app.RunAndSettle("tap btnSave");
            app.Run("dialog negative");
            app.Run("wait \"1001\"");
            // Opens list row 0 to quick-close it; closing asks whether to close the other pending
            // orders, and OK lists them with 1001 among them.
            app.RunAndSettle("item mRecyclerViewWOList 0");
            app.Run("tap btnQuickClose");
            Assert.Contains("message: Do you want to close other pending work orders for same service area?", app.Run("wait close other pending"));
            var others = app.Run("dialog OK");
            Assert.Contains("[dialog WOListCloseControlsDialogFragment]", others);
            Assert.Contains("#txtWorkorder TextView \"1001\"", others);
            // Tapping the checkbox of row 0 ticks it; a second tap when untick is set clears it
            // again.
            app.Run("item mRecyclerViewWOCloseList 0 chkselect");
            if (untick)
                app.Run("item mRecyclerViewWOCloseList 0 chkselect");
            app.Run("tap btnSaveWO");
            app.Run("tap signaturePad");
            app.Run("tap btnSave"); // the pending orders close on a worker thread, with no overlay
            // With no overlay to wait for, the test waits for the message text itself.
            Assert.Contains("message: Work order updated successfully.", app.Run("wait Work order updated successfully."));
            return app.Run("dialog negative");
        }

        [Fact]
        public void ClosingOffersTheOtherPendingOrdersOfTheEquipment()
        {
            var list = CloseWithThePendingOrder(false);
            // Both the quick-closed order and the ticked one leave the list.
            Assert.DoesNotContain("\"24502\"", list);
            Assert.DoesNotContain("\"1001\"", list);
            app.RunAndSettle("menu sync");
            Assert.Equal(4, ServerStatus(24502));
            Assert.Equal(4, ServerStatus(24515));
            // After the sync the server has the ticked order (24515) closed and held by employee
            // 12.
            Assert.Equal(12, (int)app.Server.Records.FindWorkOrderByNumber(24515, 1)["employe_id"]);
        }

        [Fact]
        public void AnUntickedPendingOrderStaysOpen()
        {
            CloseWithThePendingOrder(true);
            app.RunAndSettle("menu sync");
            Assert.Equal(4, ServerStatus(24502));
            // The unticked order is not closed on the server after the sync, while the
            // quick-closed one is.
            Assert.NotEqual(4, ServerStatus(24515));
        }

        [Fact]
        public void AdditionalInfoSavesPriorityAndLocationAndSyncs()
        {
            OpenWorkOrder(0);
            // The additional info dialog opens with the order's HIGH priority; row 1 of the
            // priority list gives NORMAL.
            Assert.Contains("#etPriority EditText \"HIGH\"", app.Run("tap imgbtnUpdateAddinfo"));
            app.Run("tap etPriority");
            Assert.Contains("#etPriority EditText \"NORMAL\"", app.Run("item recycler_view 1"));
            app.Run("tap imgLocation");
            app.Run("tap campustext");
            app.Run("item recycler_view 0");
            app.Run("tap txtbuilding");
            Assert.Contains("#txtlocation EditText \"Tower A\"", app.Run("item recycler_view 0"));
            // Saving the picked campus and building writes its name into the form's location
            // field.
            Assert.Contains("#etLocation EditText \"Tower A\"", app.Run("tap btnSaveLocation"));
            var updated = app.RunAndSettle("tap imgbtnSaveInfo");
            Assert.StartsWith("[MainActivity] fragments: UpdateWorkOrderFragment", updated);
            Assert.Contains("#etDueDate EditText \"12/18/2026\"", updated); // 12/15 17:00 + NORMAL's 72 h
            // The test goes back to the Work orders tab before syncing.
            app.RunAndSettle("tap menu_work_orders");
            app.RunAndSettle("menu sync");
            var wo = app.Server.Records.FindWorkOrderByNumber(24502, 1);
            // The server then holds priority id 2 and location id 2.
            Assert.Equal(2, (int)wo["woprior_id"]);
            Assert.Equal(2, (int)wo["locatio_id"]);
        }

        [Fact]
        public void ARoomTypedInTheLocationDialogThatMatchesNoLocationIsReported()
        {
            OpenWorkOrder(0);
            app.Run("tap imgbtnUpdateAddinfo");
            app.Run("tap imgLocation");
            app.Run("tap btnRoom");
            app.Run("type editRoom 12");
            // Finishing the room field with done looks up room 12, which matches no location, so a
            // message is shown.
            Assert.Contains("message: Unable to find location", app.Run("done editRoom"));
        }

        [Fact]
        public void CameraAttachmentsUpToSixAreSavedWithTheWorkOrder()
        {
            OpenWorkOrder(0);
            // Each tap of opt_one adds one camera attachment; six are accepted, and the seventh
            // attempt below is refused at the limit.
            for (int i = 0; i < 6; i++)
            {
                Assert.Contains("\"Camera\"", app.Run("tap etBtnSelectAttachment"));
                app.Run("tap opt_one");
            }
            app.Run("tap etBtnSelectAttachment");
            Assert.Contains("message: You have reached the limit to upload attachments.", app.Run("tap opt_one"));
            app.Run("dialog negative");
            app.Run("type etAction Photos taken");
            // An action text is typed before saving so that the save goes through with the
            // attachments.
            Assert.Contains("message: Work order updated successfully.", app.RunAndSettle("tap imgbtnSave"));
            app.Run("dialog negative");
            app.RunAndSettle("menu sync");
            var attachments = new TALRIVIA.BL.WorkOrderManager().GetAttachmentList(502);
            Assert.Equal(6, attachments.Count);
            // Every stored attachment has a positive WOAttachmentId after the sync.
            Assert.All(attachments, a => Assert.True(a.WOAttachmentId > 0));
        }

        [Fact]
        public void AddLabourThenTheWorkOrderNumberShowsItsLabourHistory()
        {
            OpenWorkOrder(0);
            app.Run("type etHours 2");
            app.Run("type etAction Labour one");
            Assert.Contains("message: Labor added successfully.", app.RunAndSettle("tap imgbtnAddLabour"));
            // Adding labour clears the hours field for the next entry.
            Assert.Contains("#etHours EditText \"\"", app.Run("dialog negative"));
            // Tapping the number on summary row 0 opens the labour history with the hours and
            // action just added.
            var history = app.Run("item rvUpdateWoSummary 0 txtWoNo");
            Assert.Contains("[dialog HourActionTextFragment]", history);
            Assert.Contains("#tv_Laber_Hour TextView \"2\"", history);
            Assert.Contains("Labour one", history);
        }

        [Fact]
        public void ControlScanRejectsAPartialNumberAndAsksBeforeLeavingAPickedControl()
        {
            app.LoginAsDemo();
            app.Run("tap menu_scan_location");
            app.Run("tap etSelectLocation");
            app.Run("item recycler_view 0");
            app.Run("tap btnGoToControlScan");
            app.Run("tap iv_barcode");
            var scanned = app.Run("scan C-100");
            // C-100 matches no control exactly, so a toast is shown and the field stays empty.
            Assert.Contains("toast: Scan control number doesn't match!", scanned);
            Assert.Contains("#et_SelectControl EditText \"\"", scanned);
            app.Run("tap et_SelectControl");
            Assert.Contains("(1 items)", app.Run("type searchview 1002"));
            Assert.Contains("#et_SelectControl EditText \"C-1002\"", app.Run("item recycler_view 0"));
            // Once a control is picked, going back asks before leaving the unsaved screen.
            Assert.Contains("message: Are you sure you want to exit before save changes?", app.Run("back"));
        }
    }
}
