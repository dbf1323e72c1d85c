/*
 * Tests creating, updating, accepting and declining work orders through WorkOrderManager on a
 * fresh database seeded by the constructor, with no server involved. Request builds the details
 * the screens would send. CreateWorkOrder chains the two calls a new order needs: CreatWorkOrder
 * for the number, then CreateWorkOrder for the details. SeedWorkOrder writes downloaded orders
 * together with their group rows, and the assertions read the stored rows back through the same
 * manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TALRIVIA.BL;
using TALRIVIA.Common;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using Xunit;

namespace TALRIVIA.Tests
{
    /// <summary>
    /// Work-order jobs through WorkOrderManager and GlobalManager, as the screens call them, on a
    /// fresh database: employee 12 ("TECH") on device "dev1" with the id range -1001..-2000,
    /// service area 1 selected (escalation on), statuses OPEN 1 / IN PROGRESS 2 / CLOSED 4,
    /// priorities HIGH 1 (escalates after 4 h) / LOW 2, equipment 500 and 501, part 40, down-time codes 1 and 2.
    /// </summary>
    public class WorkOrderTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own database file.
        /// </summary>
        readonly string path = TestDatabase.Create();
        readonly WorkOrderManager manager = new WorkOrderManager();

        public WorkOrderTests()
        {
            // Two CLOSED statuses, 4 in area 1 and 14 in area 2, let the close-status test show
            // which area is used. The last row gives dev1 the number range that starts at -1001.
            Seed(new Areas { Id = 1, AreaName = "North", IsSelected = true }, new Areas { Id = 2, AreaName = "South" }, new EmployeeInfo { Id = 12, UserName = "TECH", CorpId = 1 },
                new Employee { EmployeeId = 12, EmployeeName = "Tess", ServiceAreaId = 1, IsActive = true },
                new Features { CorpId = 1, EmployeeId = 12, LCallEscelation = true, EnableTotalHrCount = true, LEmpWorkingTime = 40 },
                new WOStatus { WOStatusId = 1, StatusName = "OPEN", ServiceAreaId = 1, IsActive = true }, new WOStatus { WOStatusId = 2, StatusName = "IN PROGRESS", ServiceAreaId = 1, IsActive = true },
                new WOStatus { WOStatusId = 14, StatusName = "CLOSED", LNotPending = true, ServiceAreaId = 2, IsActive = true }, new WOStatus { WOStatusId = 4, StatusName = "CLOSED", LNotPending = true, ServiceAreaId = 1, IsActive = true },
                new WOPriority { WOPriorityId = 1, PriorityName = "HIGH", ResponseTime = 2, CloseTime = 24, EstimateTime = 4, Sequence = 1, ServiceAreaId = 1, IsActive = true },
                new WOPriority { WOPriorityId = 2, PriorityName = "LOW", ResponseTime = 24, CloseTime = 72, EstimateTime = 48, Sequence = 2, ServiceAreaId = 1, IsActive = true },
                new WOType { WOTypeId = 1, TypeName = "CORRECTIVE", WOTypeCategory = "R", ServiceAreaId = 1, IsActive = true },
                new EquipmentInventory { EquipmentId = 500, ControlNumber = "C-500", ServiceAreaId = 1, IsActive = true },
                new EquipmentInventory { EquipmentId = 501, ControlNumber = "C-501", ServiceAreaId = 1, IsActive = true },
                new Parts { PartsId = 40, PartNumber = "P-40", ServiceAreaId = 1, IsActive = true }, new DownWO { Code = "AD", Active = true }, new DownWO { Code = "NP", Description = "No power", Active = true },
                new NewUserSetupResponse { UserName = "TECH", DeviceMac = "dev1", StartId = -1001, EndId = -2000, CurrentWoId = -1001, IsActive = true });
        }

        void Seed(params object[] rows)
        {
            TestDatabase.Seed(path, rows);
        }

        /// <summary>
        /// A downloaded work order with its group row (group id = -id).
        /// </summary>
        void SeedWorkOrder(int id, int equipment)
        {
            // The order is issued an hour ago. Its group row's id is the negative work order id,
            // which the accept and decline calls below pass.
            Seed(new WorkOrder { WorkOrderId = id, WONumber = id, EmployeeId = 12, WOStatusId = 1, WOPriorityId = 2, ServiceAreaId = 1, WOIssueDate = DateTime.Now.AddHours(-1) },
                new GroupWorkOrder { GroupWorkOrderId = -id, WorkOrderId = id, EquipmentId = equipment, ServiceAreaId = 1 });
        }

        WorkOrderRequest Request(int woNo, int status, double hours, string action)
        {
            // Every request uses control number 500, priority 1 (HIGH), part 40 and down-time id
            // 2. The details test expects the down time to read back as "No power".
            return new WorkOrderRequest { WoNo = woNo, ControlNo = 500, StatusId = status, PriorityNo = 1, WoTypeNo = 1, AssgnEngNo = 12, IntialsId = 12, IssueDate = DateTime.Now, StartDate = DateTime.Now,
                Hours = hours, PartId = 40, Quantity = 2, ActionComment = action, LabourString = "WOCODE=1", DownTimeId = new List<int> { 2 } };
        }

        async Task<int> CreateWorkOrder()
        {
            // CreatWorkOrder hands out the next number from dev1's range, and CreateWorkOrder then
            // stores the details under that number.
            int id = await manager.CreatWorkOrder(500, 1, 0, 12, "token", devMac: "dev1");
            Assert.Equal("success", manager.CreateWorkOrder(Request(id, 1, 1.5, "Replaced fuse")));
            return id;
        }

        [Fact]
        public async Task CreatedWorkOrderTakesItsNumberFromTheUserRangeAndKeepsItsDetails()
        {
            int id = await CreateWorkOrder();
            // Numbers step down: the first order took -1001, so the next one takes -1002.
            Assert.Equal(-1002, await manager.CreatWorkOrder(501, 1, 0, 12, "token", devMac: "dev1"));

            var details = manager.GetWorkOrderDetails(id);
            // The 1.5 hours come back as 5400.0, and the priority, status and control number come
            // from the ids in Request.
            Assert.Equal(new object[] { -1001, 5400.0, "P-40", 2.0, "Replaced fuse", "HIGH", "OPEN", "C-500", "No power" },
                new object[] { id, details.Hours, details.PartNum, details.Quantity, details.ActionComment, details.Priority, details.Status.StatusName, details.OthersWorkordersSummary.Single().ControlNo,
                    details.DownTime.Single().Description });
            var stored = manager.GetWorkOrder(id).Single();
            // A created order is flagged as local and already accepted, is numbered by its own id,
            // and is marked for upload.
            Assert.True(stored.IsLocallyCreated && stored.IsAccept && stored.WONumber == id && stored.IsSynchData == 1);
        }

        [Fact]
        public async Task UpdateAddsLabourAndPartsAndChangesTheStatus()
        {
            int id = await CreateWorkOrder();
            manager.UpdateWorkOrderDetails(Request(id, 2, 0.5, "Checked"), "Checked");
            // The added labour's TotalTime is 3600, which the labour list below shows as 1.0
            // hours.
            Assert.Equal("success", manager.AddMoreLabour(new VMAddMoreLabour { WorkOrderId = id, EmployeeId = 12, TotalTime = 3600, StartDate = DateTime.Now, ActionText = "More", LabourHistory = "WOCODE=2" }));

            var details = manager.GetWorkOrderDetails(id);
            // Hours now shows 3600.0, the added labour's time, instead of the 5400 set at
            // creation.
            Assert.Equal(new object[] { "IN PROGRESS", "Checked", 3600.0 }, new object[] { details.Status.StatusName, details.ActionComment, details.Hours });
            var labour = manager.GetLabourHrsList(id);
            Assert.Equal(new[] { "Replaced fuse", "Checked", "More" }, labour.Select(c => c.ActionText));
            // The labour list keeps every entry in order: creation, then update, then the added
            // labour.
            Assert.Equal(new[] { 1.5, 0.5, 1.0 }, labour.Select(c => c.TotalLabourHrs));
        }

        [Fact]
        public async Task AcceptAndDeclineOfflineAreKeptForUpload()
        {
            SeedWorkOrder(10, 500);
            SeedWorkOrder(11, 501);
            // With the device offline, the accept reports IsOnline false and both changes stay in
            // the local rows.
            Constants.IDevice = new Reachability { Online = false };
            var login = new LoginParameter { UserName = "TECH", DeviceMac = "dev1", EmployeeID = 12 };

            var accepted = await manager.AcceptWorkorderAsync(12, -10, login);
            var declined = await manager.DeclineWorkorderAsync(12, -11, 3, "Busy", login);

            Assert.Equal(new object[] { "success", false, "success", false }, new object[] { accepted.Message, accepted.IsOnline, declined.Message, declined.IsAccepted });
            var rows = manager.GetWorkOrderList(new VMFilterCriteria { AssignEngineerId = 12 }).OrderBy(c => c.WorkOrderId).ToList();
            // Order 10 is accepted with IsNetworkConnectivity true, and order 11 is declined with
            // its decline text.
            Assert.Equal(new object[] { 1, 0, true, 0, 1, "Busy" }, new object[] { rows[0].IsAccept, rows[0].IsDecline, rows[0].IsNetworkConnectivity, rows[1].IsAccept, rows[1].IsDecline, rows[1].DeclineText });
            // Both rows are left flagged for upload.
            Assert.All(manager.GetWorkOrder(), c => Assert.Equal(1, c.IsSynchData));
        }

        [Fact]
        public void CloseStatusAndRequiredFieldsAreThoseOfTheSelectedArea()
        {
            Seed(new RequiredSettings { WoRequiredId = 1, FieldName = "atext", FieldUseId = 1, IsOn = true, ServiceAreaId = 1 },
                new RequiredSettings { WoRequiredId = 2, FieldName = "rtext", FieldUseId = 1, IsOn = true, ServiceAreaId = 2 },
                new RequiredSettings { WoRequiredId = 3, FieldName = "signature", FieldUseId = 2, IsOn = true, ServiceAreaId = 1 });
            // The close status is the not-pending status of the selected area: 4 for area 1, then
            // 14 once area 2 is selected.
            Assert.Equal(4, manager.GetCloseStatus());
            // For argument 1, only area 1's atext comes back: rtext belongs to area 2, and
            // signature has FieldUseId 2.
            Assert.Equal(new[] { "atext" }, manager.GetRequiredFields(1).Select(c => c.FieldName));
            new SettingManager().SetAreaSelected(new Areas { Id = 2, AreaName = "South", IsSelected = true });
            Assert.Equal(14, manager.GetCloseStatus());
            Assert.Equal(new[] { "rtext" }, manager.GetRequiredFields(1).Select(c => c.FieldName));
        }
    }
}
