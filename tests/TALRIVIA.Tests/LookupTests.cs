using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TALRIVIA.BL;
using TALRIVIA.Models;
using Xunit;

namespace TALRIVIA.Tests
{
    public class LookupTests
    {
        private static async Task Download(DownloadList downloadList)
        {
            TestDatabase.Create();
            using (var server = new LoginTestServer(downloadList))
            {
                Assert.Equal("success", await LoginData.Sync(server));
            }
        }

        [Fact]
        public async Task DropdownsPageHundredRowsOfTheSelectedServiceArea()
        {
            var downloadList = LoginData.Download();
            downloadList.Department = Enumerable.Range(1, 150).Select(i => new Department { DepartmentId = i, DepartmentName = "Dept " + i, ServiceAreaId = 2, IsActive = true })
                .Concat(new[] { new Department { DepartmentId = 151, DepartmentName = "Dept 141 old", ServiceAreaId = 2 }, new Department { DepartmentId = 152, DepartmentName = "Dept 142", ServiceAreaId = 3, IsActive = true } }).ToList();
            await Download(downloadList);

            var workOrderManager = new WorkOrderManager();
            var page1 = workOrderManager.GetDepartmentsList(1, "");
            var page2 = workOrderManager.GetDepartmentsList(2, null);
            Assert.Equal(new[] { 100, 50 }, new[] { page1.Count, page2.Count });
            Assert.Equal(150, page1.Concat(page2).Select(d => d.DepartmentId).Distinct().Count());
            Assert.Equal(11, workOrderManager.GetDepartmentsList(1, "dept 14").Count);
            Assert.Equal(150, workOrderManager.GetDepartments().Count);
            Assert.Equal("Dept 142", workOrderManager.GetDepartments(152).DepartmentName);

            var settingManager = new SettingManager();
            settingManager.SetAreaSelected(settingManager.GetAreas().Single(a => a.Id == 3));
            Assert.Equal(152, new WorkOrderManager().GetDepartments().Single().DepartmentId);
            Assert.Equal("Facilities", new WorkOrderManager().GetAreaName(3));
        }

        [Fact]
        public async Task LookupsKeepToTheirOwnFilters()
        {
            var downloadList = LoginData.Download();
            downloadList.EqInvList.Add(new EquipmentInventory { EquipmentId = 501, ControlNumber = "T-501", ServiceAreaId = 2, IsActive = true, LTester = true });
            downloadList.Specific.Add(new Specific { WISID = 5, WebimageID = 8, SpecificsName = "Noise", ServiceAreaID = 2 });
            await Download(downloadList);

            var workOrderManager = new WorkOrderManager();
            Assert.Equal("T-501", workOrderManager.GetTesterControlNumbers(1, "").Single().ControlNumber);
            Assert.Equal("Noise", workOrderManager.GetSpecificsList(1, "", 8).Single().SpecificsName);
            // The seeded down-time codes belong to one fixed service area and are offered in every area.
            Assert.Equal(6, workOrderManager.GetDownTimeList().Count);
            Assert.Equal(new List<int> { 12 }, workOrderManager.GetAssigEng(12).Select(e => e.EmployeeId).ToList());
        }
    }
}
