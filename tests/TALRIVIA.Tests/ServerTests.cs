using System;
using System.Linq;
using System.Threading.Tasks;
using TALRIVIA.BL;
using TALRIVIA.Models;
using Xunit;

namespace TALRIVIA.Tests
{
    /// <summary>
    /// The jobs that talk to the backend web API, through the client's own calls, against the
    /// server stand-in with its seed data: area 1 selected after the download (6 pieces of
    /// equipment, 10 parts), work order 24509 in area 2 accepted by Ann Smith (15).
    /// </summary>
    public class ServerTests : ServerSession
    {
        [Fact]
        public async Task FullDownloadIsStoredAndASecondOneReplacesIt()
        {
            var parameter = await LoginAndDownload();
            var settingManager = new SettingManager();
            var workOrders = new WorkOrderManager().GetWorkOrder();
            Assert.Equal(14, workOrders.Count);
            Assert.True(workOrders.Single(w => w.WorkOrderId == 509).IsAccept);
            Assert.Equal(10, new WorkOrderManager().GetParts().Count);
            Assert.Equal(6, settingManager.GetAllPriorities().Count);
            Assert.Equal(1, settingManager.GetSelectedArea().Id);
            Assert.Contains(settingManager.GetDynamicLabels(), l => l.DynamicLabelKey == "Priority");
            Assert.Contains(settingManager.GetRoles(), r => r.RoleName == "FRMEQINVADD");
            Assert.Equal("John", new ProfileManager().GetEmployeeInfo(12).FirstName);
            Assert.False(settingManager.GetAppSettingsDetails(12).ISEnableBilling);
            Assert.Equal(6, new WorkOrderManager().GetDownTimeList().Count);
            // Counts taken after the first download, kept for comparison with the second download.
            int equipment = new GlobalManager().CheckDummyDataInsert();
            int labels = settingManager.GetDynamicLabels().Count;

            // A work order that the server no longer has goes with the next full download.
            TestDatabase.Seed(path, new WorkOrder { WorkOrderId = 999, WONumber = 999, EmployeeId = 12, ServiceAreaId = 1 });
            // The second full download must drop the seeded work order 999 and leave every other
            // count as it was.
            await Download(parameter);
            // Comparing a single tuple reports all six counts at once when any of them differs.
            Assert.Equal((14, 6, 2, equipment, labels, 6), (new WorkOrderManager().GetWorkOrder().Count, settingManager.GetAllPriorities().Count, settingManager.GetAreas().Count,
                new GlobalManager().CheckDummyDataInsert(), settingManager.GetDynamicLabels().Count, new WorkOrderManager().GetDownTimeList().Count));
        }

        [Fact]
        public async Task UploadSendsTheNewAndChangedWorkOrdersAndTheNextDownloadBringsThemBack()
        {
            var parameter = await LoginAndDownload();
            var manager = new WorkOrderManager();
            // A new work order gets a negative local id before any upload.
            int local = await manager.CreatWorkOrder(101, 1, 0, 12, parameter.LoginToken, devMac: "dev1");
            Assert.True(local < 0);
            Assert.Equal("success", manager.CreateWorkOrder(new WorkOrderRequest { WoNo = local, ControlNo = 101, StatusId = 1, PriorityNo = 1, WoTypeNo = 1, AssgnEngNo = 12, IntialsId = 12,
                IssueDate = DateTime.Now, StartDate = DateTime.Now, Hours = 1.5, PartId = 303, Quantity = 2, ActionComment = "Replaced fuse" }));
            manager.UpdateWorkOrderDetails(new WorkOrderRequest { WoNo = 501, ControlNo = 101, StatusId = 2, PriorityNo = 2, WoTypeNo = 1, AssgnEngNo = 12, IntialsId = 12,
                IssueDate = DateTime.Now, StartDate = DateTime.Now, Hours = 0.5, ActionComment = "Cleared occlusion sensor" }, "Cleared occlusion sensor");

            Assert.Equal("success", (await new GlobalManager().UploadData(parameter)).uploadStatus);
            // After the upload the local row is gone and the total is back to the 14 downloaded,
            // so the created order no longer sits under its local id.
            Assert.Equal((0, 14), (manager.GetWorkOrder(local).Count, manager.GetWorkOrder().Count));
            // The server's own incremental download for this device holds exactly the rows the upload changed.
            var sent = server.Records.Download(server.Records.FindEmployee("demo"), "dev1", false);
            // Only the changed 501 and the created order, numbered 515 on the server, are in it.
            // The details read after the next download confirm 515.
            Assert.Equal(new[] { 501, 515 }, sent["workordlist"].Select(w => (int)w["workord_id"]).OrderBy(i => i));

            await Download(parameter);
            var changed = manager.GetWorkOrder(501).Single();
            Assert.Equal(("Cleared occlusion sensor", 2), (changed.Action, changed.WOStatusId));
            var created = manager.GetWorkOrderDetails(515);
            // The 1.5 hours sent with the new work order come back as 5400.0.
            Assert.Equal(("Replaced fuse", 5400.0, "C-1001"), (created.ActionComment, created.Hours, created.OthersWorkordersSummary.Single().ControlNo));
            Assert.Equal("FUS-2A", created.PartNum);
        }

        [Fact]
        public async Task PartRequestTypesOfTheSelectedAreaComeWithTheDownload()
        {
            await LoginAndDownload();
            Assert.Equal(new[] { "Stock", "Urgent" }, new PartRequestManager().GetRequestType(1, "").Select(t => t.ReqType));
        }

        [Fact]
        public async Task WorkOrderHeldByAnotherEmployeeIsReportedAndItsAcceptRefused()
        {
            var parameter = await LoginAndDownload();
            // For 24509 with 2, the check reports no access (flag 0) and names the holder,
            // employee 15, Ann. For 24501 with 1, it gives flag 1.
            var access = await new GlobalManager().CallCheckAcceptAsync(2, 24509, parameter);
            Assert.Equal(("success", 0, 15, "Ann"), (access.result, access.accessflag, access.employe_id, access.empfname));
            Assert.Equal(1, (await new GlobalManager().CallCheckAcceptAsync(1, 24501, parameter)).accessflag);

            // Accepting is refused with a message that names the work order and its holder.
            var accept = await new WorkOrderManager().AcceptWorkorderAsync(12, 609, parameter);
            Assert.Equal("Work order 24509 already accepted by Ann Smith", accept.Message);
        }
    }
}
