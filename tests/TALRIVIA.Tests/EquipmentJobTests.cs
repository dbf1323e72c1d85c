/*
 * Drives the Android app through AppTestHost's text commands (tap, type, select, item, dialog,
 * scan, wait) and asserts on the screen dump each command returns. Results are also checked below
 * the screens: the local database through EquipmentManager, and the server's records through
 * OnServer. Each test gets its own host from the field initializer and releases it in Dispose,
 * because xUnit builds a new class instance per test, so no device or server state carries over.
 * Apart from the role test, each test starts with LoginAsDemo, which must come before any menu
 * command. The tests cover listing and filtering equipment, adding it and updating it, with
 * syncing after each.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TALRIVIA.BL;
using TALRIVIA.Models;
using Xunit;

namespace TALRIVIA.Tests
{
    /// <summary>
    /// Listing, adding and updating equipment as a user does it on the Device,
    /// logged in against the server stand-in (AppTestHost).
    /// </summary>
    public class EquipmentJobTests : IDisposable
    {
        /// <summary>
        /// One host per test instance; its device folder, database and server records are the state
        /// every Run command acts on.
        /// </summary>
        readonly AppTestHost app = new AppTestHost();

        public void Dispose()
        {
            // Dispose is called by xUnit after each test, so the host is torn down even when an
            // assertion fails.
            app.Dispose();
        }

        /// <summary>The equipment with this control number in the server's records (null when none).</summary>
        Newtonsoft.Json.Linq.JToken OnServer(string controlNo)
        {
            // The records object serves both the employee lookup and the download below.
            var records = app.Server.Records;
            // Builds the same download the server would send for the "demo" employee, then
            // searches its "eqinvlist" array by "controlno". FirstOrDefault yields null when
            // nothing matches, so callers that index the result straight away need the equipment
            // to be on the server.
            return records.Download(records.FindEmployee("demo"), "test", true)["eqinvlist"].FirstOrDefault(e => (string)e["controlno"] == controlNo);
        }

        [Fact]
        public void ListFiltersOpensHistoryDeletesLocalEquipmentAndAsksBeforeAnotherArea()
        {
            // Every later menu command needs a logged-in session.
            app.LoginAsDemo();
            // Written straight into the local database before the list opens, so LOC-1 appears
            // next to the downloaded rows as locally created equipment.
            new EquipmentManager().AddNewEquipment(new EquipmentInventory { ControlNumber = "LOC-1", EquipmentSerial = "LS-1" }, null);
            var list = app.Run("tap menu_add_equipment");
            Assert.Contains("#btnCreateEquipment", list);
            // Passing the screen dump as the message shows the whole screen when the check fails.
            Assert.True(list.Contains("\"C-1001\"") && list.Contains("\"N-2004\"") && list.Contains("\"LOC-1\""), list);

            // Filter criteria: service area spinner position 2, plus a manufacturer text. The
            // result must shrink to 4 items, include N-2001 and drop C-1001, which shows both
            // criteria applied.
            app.Run("tap tvFilter");
            app.Run("select spinnerServiceArea 2");
            app.Run("type etManufacturer ClearView");
            var filtered = app.Run("tap btnSearch");
            Assert.True(filtered.Contains("(4 items)") && filtered.Contains("\"N-2001\"") && !filtered.Contains("\"C-1001\""), filtered);
            // Leaves the filter screen so the history buttons below are reachable.
            app.Run("back");

            // The history search needs a control number, so an empty field only raises this
            // prompt.
            Assert.Contains("message: Please fill the control # field.", app.Run("tap btnSearcHistory"));
            app.Run("dialog negative");
            app.Run("type etControl C-1001");
            // With a control number, the history button sends an outside intent whose data is the
            // report viewer address with CONTROLNO set to the typed value.
            Assert.Contains("dat=https://reports.example/webenterprisesales/reports/reportviewer.aspx?id=history&corp_id=1&CONTROLNO=C-1001", app.Run("tap btnSearcHistory"));

            // The id is read before deleting, because afterwards the control number no longer
            // resolves.
            int local = new EquipmentManager().GetEquipmentByControlno("LOC-1").EQInvId;
            // List position 6 is the locally added LOC-1. Its delete button asks for confirmation
            // first.
            Assert.Contains("message: Do you want to delete equipment? These will delete all its related workorder.", app.Run("item recyclerViewEquipmentsList 6 eqDelete"));
            // The negative button is the one that goes ahead with the delete: the refreshed list
            // lacks LOC-1.
            Assert.DoesNotContain("\"LOC-1\"", app.Run("dialog negative"));
            Assert.Null(new EquipmentManager().GetEquipmentData(local));

            Assert.Contains("your default service area will be changed", app.Run("item recyclerViewEquipmentsList 6"));
            // Answering negative continues into the update screen for that equipment.
            var update = app.Run("dialog negative");
            Assert.True(update.Contains("[MainActivity] fragments: UpdateEquipmentFragment") && update.Contains("#et_control EditText \"N-2001\""), update);
        }

        [Fact]
        public void AddButtonOnlyForTheRoleThatAllowsIt()
        {
            // Logs in by hand as a user other than demo. The server address is saved first, as on
            // a fresh device.
            app.Run("type etUrl " + app.Url);
            app.Run("tap btnSave");
            app.Run("type et_username asmith");
            app.Run("type et_password smith123");
            app.Run("tap btnLogin");
            // Waiting for the profile name in the header makes sure login and download finished
            // before the list opens.
            app.Run("wait #username TextView \"Ann\"");
            var list = app.Run("tap menu_add_equipment");
            // The list itself loads (N-2001 is shown), but this user's role gets no create button.
            Assert.True(list.Contains("\"N-2001\"") && !list.Contains("#btnCreateEquipment"), list);
        }

        [Fact]
        public void AddEquipmentChecksScansTakesPicturesSavesAndSyncs()
        {
            app.LoginAsDemo();
            // North Clinic, whose rules require the control #, serial # and type.
            app.Run("tap menu_add_equipment");
            app.Run("item recyclerViewEquipmentsList 6");
            app.Run("dialog negative");
            app.Run("back");
            Assert.Contains("#spinnerServiceAreas Spinner \"North Clinic\"", app.Run("tap btnCreateEquipment"));
            // Saving the blank form trips the mandatory-field check first.
            app.Run("tap btnEquipmentSave");
            app.Run("wait message: Please fill all the mandatory fields.");
            app.Run("dialog negative");
            // Seventeen characters, one over the 16-character limit the message names.
            app.Run("type etControl ABCDEFGHIJKLMNOPQ");
            Assert.Contains("message: xnumber should not be more than 16 characters", app.Run("tap btnEquipmentSave"));
            app.Run("dialog negative");
            // With a valid but already used control number, serial and type filled in, the only
            // remaining error is the duplicate.
            app.Run("type etControl C-1001");
            app.Run("type etSerial SX-1");
            app.RunAndSettle("tap etEQType");
            app.Run("item recycler_view 0");
            app.Run("tap btnEquipmentSave");
            app.Run("wait message: Control number C-1001 already exists.");
            app.Run("dialog negative");

            // A fresh control number, so later errors come only from the scans.
            app.Run("type etControl EQ-T1");
            app.Run("tap btnSerialScan");
            // The serial scan is checked against existing equipment as soon as it arrives, before
            // saving.
            Assert.Contains("message: Serial number SN-1001 already exists.", app.Run("scan SN-1001"));
            app.Run("dialog negative");
            app.Run("tap btnSerialScan");
            app.Run("scan SN-T1");
            app.Run("tap btnUDIScan");
            // The UDI scan fills its own field and leaves the scanned serial in place.
            var scanned = app.Run("scan 0100812345678");
            Assert.True(scanned.Contains("#etSerial EditText \"SN-T1\"") && scanned.Contains("#etUDI EditText \"0100812345678\""), scanned);

            app.Run("tap etBtnFrontImgAttach");
            // The front-image slot takes its category name once an image is chosen.
            Assert.Contains("#txtFrontImgName TextView \"Front Panel\"", app.Run("tap opt_one"));
            // A second image for the same category is refused.
            Assert.Contains("message: You could only select single image for this category.", app.Run("tap etBtnFrontImgAttach"));
            app.Run("dialog negative");
            // Seven tries at general attachments: the list stops at 6 and the limit message
            // appears.
            for (int i = 0; i < 7; i++)
            {
                app.Run("tap etBtnSelectAttachment");
                app.Run("tap opt_one");
            }
            var limited = app.Run("screen");
            Assert.True(limited.Contains("#rvImageAttachementList RecyclerView (6 items)") && limited.Contains("message: You have reached the limit to upload attachments."), limited);
            app.Run("dialog negative");
            // Opens the first attachment to rename it. The list row then shows the new name.
            app.Run("item rvImageAttachementList 0");
            app.Run("type etImgName nameplate");
            Assert.Contains("#AttachName TextView \"nameplate\"", app.Run("tap btnSaveImg"));

            // Answering positive here leaves the form open, which is why Save is tapped next; the
            // incoming inspection test answers negative to go on.
            Assert.Contains("message: Do you want to save this equipment and create a new work order ?", app.Run("tap btnIncomingInspection"));
            app.Run("dialog positive");
            app.Run("tap btnEquipmentSave");
            app.Run("wait message: Equipment saved successfully.");
            var list = app.Run("dialog negative");
            // Freshly saved local equipment gets a delete button in the list.
            Assert.True(list.Contains("\"EQ-T1\"") && list.Contains("#eqDelete Button"), list);
            var saved = new EquipmentManager().GetEquipmentByControlno("EQ-T1");
            // Seven attachments: the front image plus the six general ones.
            Assert.Equal(new object[] { "SN-T1", "0100812345678", true, 7 }, new object[] { saved.SerialId, saved.GS1_UDI, saved.IsLocallyCreated, saved.EQAttachment.Count });

            // After the refresh syncs, no row is locally created any more, so no delete buttons
            // remain. The server holds the scanned serial, and the local flag is cleared.
            Assert.DoesNotContain("#eqDelete", app.RunAndSettle("menu action_refresh"));
            Assert.Equal("SN-T1", (string)OnServer("EQ-T1")["eqserial"]);
            Assert.False(new EquipmentManager().GetEquipmentByControlno("EQ-T1").IsLocallyCreated);
        }

        [Fact]
        public void IncomingInspectionSavesTheEquipmentAndCreatesItsInspectionWorkOrder()
        {
            app.LoginAsDemo();
            app.Run("tap menu_add_equipment");
            app.Run("tap btnCreateEquipment");
            app.Run("type etControl EQ-77");
            app.Run("type etSerial SN-77");
            app.RunAndSettle("tap etEQType");
            app.Run("item recycler_view 0");
            // Incoming inspection saves the equipment and, after the negative answer, opens a work
            // order form.
            app.Run("tap btnIncomingInspection");
            app.Run("dialog negative");
            app.Run("wait message: Equipment saved successfully.");
            var form = app.RunAndSettle("dialog negative");
            // The new work order form is prefilled with the equipment's control number and the
            // INSPECTION type.
            Assert.True(form.Contains("fragments: CreateWorkOrderFragment") && form.Contains("#txtControlValue TextView \"EQ-77\"") && form.Contains("#etWOType EditText \"INSPECTION\""), form);
            app.Run("type etAction Inspected");
            app.Run("tap btnSave");
            app.Run("wait message: Work order created successfully.");
            app.Run("dialog negative");

            // Refresh from the equipment list pushes both the equipment and its work order to the
            // server.
            app.Run("tap menu_add_equipment");
            app.RunAndSettle("menu action_refresh");
            var records = app.Server.Records;
            var data = records.Download(records.FindEmployee("demo"), "test", true);
            // On the server, the work order is found through the groupwolist row that carries the
            // new equipment's eqinv_id.
            var linked = data["groupwolist"].First(g => (int)g["eqinv_id"] == (int)OnServer("EQ-77")["eqinv_id"]);
            // That work order must carry wotype_id 3.
            Assert.Equal(3, (int)data["workordlist"].First(w => (int)w["workord_id"] == (int)linked["workord_id"])["wotype_id"]);
        }

        [Fact]
        public void UpdateEquipmentFromTheListOrAScanChangesDepartmentAndAttachmentsAndSyncs()
        {
            app.LoginAsDemo();
            var update = app.Run("tap menu_add_equipment");
            // List position 0 is C-1001.
            update = app.Run("item recyclerViewEquipmentsList 0");
            // The control number and both dates are disabled, while department is editable. The
            // "\n" right after the closing quote proves no "(disabled)" suffix follows.
            Assert.True(update.Contains("#et_control EditText \"C-1001\" (disabled)") && update.Contains("#et_department EditText \"Intensive Care\"\n")
                && update.Contains("#et_start_date EditText \"01/01/2024\" (disabled)") && update.Contains("#et_service_date EditText \"12/31/2026\" (disabled)"), update);
            // Picks the first department from the picker, ticks work order creation and leaves the
            // total time empty; the update still succeeds.
            app.RunAndSettle("tap et_department");
            app.Run("item recycler_view 0");
            app.Run("tap cb_wo_create");
            app.Run("type et_wo_totaltime");
            app.Run("tap btnEquipmentSave");
            app.Run("wait message: Equipment updated successfully.");
            // A successful update returns to the equipment list.
            Assert.Contains("fragments: EquipmentsListFragment", app.Run("dialog negative"));

            app.Run("menu action_barcode");
            // A barcode scan of a known control number opens its update screen, which already
            // shows the department chosen above.
            update = app.Run("scan C-1001");
            Assert.True(update.Contains("fragments: UpdateEquipmentFragment") && update.Contains("#et_department EditText \"Emergency\""), update);
            app.Run("back");
            app.Run("menu action_barcode");
            // An unknown control number only raises a toast.
            Assert.Contains("toast: Scan control number doesn't match!", app.Run("scan NOPE-1"));

            var pictures = new List<EQImage> { new EQImage { EquipmentName = "old.jpg", EquipmentImage = "AAAA" }, new EQImage { EquipmentName = "keep.jpg", EquipmentImage = "AAAA" } };
            // Local equipment with two stored pictures, added straight to the database.
            new EquipmentManager().AddNewEquipment(new EquipmentInventory { ControlNumber = "LOC-2", EquipmentSerial = "LS-2" }, pictures);
            app.Run("tap menu_home");
            app.Run("tap menu_add_equipment");
            // Position 6 is LOC-2 after the earlier lists; its serial is disabled, and its empty
            // type shows NONE.
            update = app.Run("item recyclerViewEquipmentsList 6");
            Assert.True(update.Contains("#et_serial EditText \"LS-2\" (disabled)") && update.Contains("#et_eq_type EditText \"NONE\"\n") && update.Contains("#recycler_images RecyclerView (2 items)"), update);
            // Removing "old" and adding one new attachment keeps the count at 2.
            app.Run("item recycler_images 0 imgClose");
            app.Run("tap et_btn_select_attachment");
            update = app.Run("tap opt_one");
            Assert.True(update.Contains("#recycler_images RecyclerView (2 items)") && !update.Contains("\"old\""), update);
            app.Run("item recycler_images 0");
            app.Run("tap btnSaveImg");
            // Option two on the back-image slot picks a file; an Attachment_ photo already in the
            // device folder is used.
            app.Run("tap et_btn_select_back_img");
            app.Run("tap opt_two");
            var photo = Directory.GetFiles(app.DeviceDir, "Attachment_*.jpg", SearchOption.AllDirectories).First();
            app.Run("pick " + photo);
            app.Run("wait #txt_back_img_name TextView \"Back Panel\"");
            app.Run("tap btnEquipmentSave");
            app.Run("wait message: Equipment updated successfully.");
            app.Run("dialog negative");
            var saved = new EquipmentManager().GetEquipmentByControlno("LOC-2").EQAttachment;
            var names = saved.Select(a => a.EquipmentName).ToList();
            // Three attachments stay: keep.jpg and two Attachment_ files, of which exactly one is
            // the back image.
            Assert.True(names.Count == 3 && names.Contains("keep.jpg") && names.Count(n => n.StartsWith("Attachment_")) == 2 && saved.Count(a => a.IsBack) == 1, string.Join(",", names));

            app.RunAndSettle("menu action_refresh");
            // After syncing, the server's C-1001 carries the department change as costcen_id 2
            // under corp_id 1, and LOC-2 has been uploaded.
            Assert.Equal(new[] { 2, 1 }, new[] { (int)OnServer("C-1001")["costcen_id"], (int)OnServer("C-1001")["corp_id"] });
            Assert.NotNull(OnServer("LOC-2"));
        }
    }
}
