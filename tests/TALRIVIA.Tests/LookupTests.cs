/*
 * Tests the drop-down lookups on rows written straight into a fresh SQLite file, so each result
 * shows which filter a lookup applies: selected service area, active flag, search text or page.
 * xUnit builds a new instance for each test, so each test gets its own file, seeded with the
 * constructor's areas and employee before it adds its own rows.
 */
using System.Linq;
using TALRIVIA.BL;
using TALRIVIA.Models;
using Xunit;

namespace TALRIVIA.Tests
{
    /// <summary>
    /// The drop-down lookups of the work-order screens, on a fresh database with service area 2
    /// selected (3 beside it) and employee 12 in area 2.
    /// </summary>
    public class LookupTests
    {
        readonly string path = TestDatabase.Create();

        public LookupTests()
        {
            TestDatabase.Seed(path, new Areas { Id = 2, AreaName = "Biomed", IsSelected = true }, new Areas { Id = 3, AreaName = "Facilities" },
                new Employee { EmployeeId = 12, EmployeeName = "Tess Tech", ServiceAreaId = 2, IsActive = true });
        }

        [Fact]
        public void DropdownsPageHundredRowsOfTheSelectedServiceArea()
        {
            // 150 active departments in area 2, plus two decoys: 151 is in area 2 but left
            // inactive, and 152 is active but in area 3. Both decoy names would match the search
            // below.
            TestDatabase.Seed(path, Enumerable.Range(1, 150).Select(i => new Department { DepartmentId = i, DepartmentName = "Dept " + i, ServiceAreaId = 2, IsActive = true })
                .Concat(new[] { new Department { DepartmentId = 151, DepartmentName = "Dept 141 old", ServiceAreaId = 2 }, new Department { DepartmentId = 152, DepartmentName = "Dept 142", ServiceAreaId = 3, IsActive = true } }).ToArray());

            var workOrderManager = new WorkOrderManager();
            // An empty search and a null search both act as no filter, and the 150 rows come back
            // as a page of 100 and then a page of 50.
            var page1 = workOrderManager.GetDepartmentsList(1, "");
            var page2 = workOrderManager.GetDepartmentsList(2, null);
            Assert.Equal(new[] { 100, 50 }, new[] { page1.Count, page2.Count });
            Assert.Equal(150, page1.Concat(page2).Select(d => d.DepartmentId).Distinct().Count());
            // Case is ignored: "dept 14" matches Dept 14 and Dept 140 to 149, which makes 11. The
            // active and area filters leave out both decoys.
            Assert.Equal(11, workOrderManager.GetDepartmentsList(1, "dept 14").Count);
            Assert.Equal(150, workOrderManager.GetDepartments().Count);
            // Looking up by id finds 152 even though its area is not the selected one.
            Assert.Equal("Dept 142", workOrderManager.GetDepartments(152).DepartmentName);

            var settingManager = new SettingManager();
            settingManager.SetAreaSelected(settingManager.GetAreas().Single(a => a.Id == 3));
            // Once area 3 is selected, a new manager lists only that area's one department.
            Assert.Equal(152, new WorkOrderManager().GetDepartments().Single().DepartmentId);
            Assert.Equal("Facilities", new WorkOrderManager().GetAreaName(3));
        }

        [Fact]
        public void LookupsKeepToTheirOwnFilters()
        {
            TestDatabase.Seed(path, new EquipmentInventory { EquipmentId = 500, ControlNumber = "C-500", ServiceAreaId = 2, IsActive = true },
                new EquipmentInventory { EquipmentId = 501, ControlNumber = "T-501", ServiceAreaId = 2, IsActive = true, LTester = true },
                new Specific { WISID = 4, WebimageID = 9, SpecificsName = "Leak", ServiceAreaID = 2 }, new Specific { WISID = 5, WebimageID = 8, SpecificsName = "Noise", ServiceAreaID = 2 });

            var workOrderManager = new WorkOrderManager();
            Assert.Equal("T-501", workOrderManager.GetTesterControlNumbers(1, "").Single().ControlNumber);
            // Only the specific whose WebimageID equals the last argument, 8, is returned.
            Assert.Equal("Noise", workOrderManager.GetSpecificsList(1, "", 8).Single().SpecificsName);
            Assert.Equal(new[] { 12 }, workOrderManager.GetAssigEng(12).Select(e => e.EmployeeId));
        }
    }
}
