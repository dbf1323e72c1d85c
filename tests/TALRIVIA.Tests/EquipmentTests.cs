/*
 * Tests EquipmentManager, PartRequestManager and WorkOrderManager directly, as the screens call
 * them, against a fresh SQLite database made per test instance by TestDatabase.Create. The
 * constructor seeds service areas 1 (selected) and 2, plus one vendor, one type and one model that
 * point at each other, so name lookups resolve. The Add helper inserts equipment with one front
 * image, asserts the insert succeeded and returns the new id found by its control number. Where
 * the managers don't expose a result, tests open their own SQLiteConnection on the same path to
 * inspect tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using TALRIVIA.BL;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using Xunit;

namespace TALRIVIA.Tests
{
    /// <summary>
    /// Equipment, part request and requisition jobs through the managers, as the screens call
    /// them, on a fresh database with service area 1 selected and a few lookup rows.
    /// </summary>
    public class EquipmentTests
    {
        /// <summary>
        /// Field initializers run in order, so the database exists before the manager below is
        /// built.
        /// </summary>
        readonly string path = TestDatabase.Create();
        readonly EquipmentManager manager = new EquipmentManager();

        public EquipmentTests()
        {
            // Vendor 5, type 7 and model 9 all sit in area 1, and model 9 refers to both type 7
            // and vendor 5; the name assertions rely on these links.
            Seed(new Areas { Id = 1, AreaName = "North", IsSelected = true }, new Areas { Id = 2, AreaName = "South" },
                new Vendors { VendorsId = 5, VendorName = "Acme", ServiceAreaId = 1, IsActive = true },
                new EquipmentType { EquipmentTypeId = 7, Description = "Infusion pump", ServiceAreaId = 1, IsActive = true },
                new EquipmentModel { EquipmentModelId = 9, ModelNumber = "IP-9", EquipmentTypeId = 7, VendorId = 5, ServiceAreaId = 1, IsActive = true });
        }

        /// <summary>
        /// Adds rows to this test's database after setup, for work orders and extra lookups.
        /// </summary>
        void Seed(params object[] rows)
        {
            TestDatabase.Seed(path, rows);
        }

        int Add(string control, string serial)
        {
            // Every equipment added here starts with exactly one front attachment, which later
            // attachment counts build on.
            var attachments = new List<EQImage> { new EQImage { EquipmentName = "front.jpg", EquipmentImage = "AAAA", IsFront = true } };
            Assert.True(manager.AddNewEquipment(new EquipmentInventory { ControlNumber = control, EquipmentSerial = serial, EquipmentModelId = 9, VenderManufacturerId = 5, EquipmentTypeId = 7 }, attachments));
            // Reading back by control number ties the insert to the id that later calls use.
            return manager.GetEquipmentByControlno(control).EQInvId;
        }

        [Fact]
        public void AddedEquipmentTakesLocalIdsAndIsReadBackWithItsFields()
        {
            // Locally created equipment gets negative ids that fall with each insert: the first is
            // below 0 and the second below the first.
            int first = Add("C-100", "S-1");
            int second = Add("C-200", "S-2");
            Assert.True(first < 0 && second < first);

            var added = manager.GetEquipmentData(first);
            // Names are filled in from the seeded vendor, type and model ids, and the service area
            // comes from the selected area 1.
            Assert.Equal(new object[] { "C-100", "Acme", "Infusion pump", "IP-9", 1, true, 1 },
                new object[] { added.ControlId, added.ManufacturerValue, added.EQTypeValue, added.ModelValue, added.ServiceAreaId, added.IsLocallyCreated, added.EQAttachment.Count });
        }

        [Fact]
        public void SearchFindsByNumberOrSerialAndByModelVendorAndType()
        {
            Add("C-100", "S-1");
            Add("C-200", "S-2");
            // Text alone matches the serial. Zeros leave the model, vendor, type and last filter
            // unused.
            Assert.Equal("C-200", manager.GetEqInvSearcheResults("S-2", 0, 0, 0, 0).Single().ControlId);
            // Model 9, vendor 5 and type 7 match both items, while vendor 6 in the next line
            // matches nothing.
            Assert.Equal(2, manager.GetEqInvSearcheResults("", 9, 5, 7, 0).Count);
            Assert.Empty(manager.GetEqInvSearcheResults("", 0, 6, 0, 0));
        }

        [Fact]
        public void UpdateKeepsTheLocalStateAndAddsAttachments()
        {
            int first = Add("C-100", "S-1");
            var added = manager.GetEquipmentData(first);
            // Update needs both the equipment id and the local id read back from the stored row.
            var changed = new EquipmentInventory { EquipmentId = first, EquipmentLocalId = added.EQInvLocalId, ControlNumber = "C-100", EquipmentSerial = "S-9", ServiceAreaId = 1, EquipmentModelId = 9, VenderManufacturerId = 5, EquipmentTypeId = 7, EquipmentWarrantyDate = new DateTime(2027, 5, 1) };
            Assert.True(manager.UpdateEquipment(changed, new List<EQImage> { new EQImage { EquipmentName = "back.jpg", EquipmentImage = "BBBB", IsBack = true } }));
            var updated = manager.GetEquipmentData(first);
            // The new back image joins the existing front one, for 2 attachments. The equipment
            // stays locally created.
            Assert.Equal(new object[] { "S-9", new DateTime(2027, 5, 1), true, 2 }, new object[] { updated.SerialId, updated.WarrantyDate, updated.IsLocallyCreated, updated.EQAttachment.Count });
            // An id with no stored equipment makes the update return false.
            Assert.False(manager.UpdateEquipment(new EquipmentInventory { EquipmentId = 4242, ControlNumber = "X" }, null));
        }

        [Fact]
        public void ValidationStatusNamesTheDuplicateNumber()
        {
            Add("C-100", "S-1");
            // Each message contains whichever number is already taken, control or serial.
            Assert.Contains("C-100", manager.GetValidationStatus("C-100", "S-new"));
            Assert.Contains("S-1", manager.GetValidationStatus("C-new", "S-1"));
            // A new control number with an empty serial gives an empty string.
            Assert.Equal(string.Empty, manager.GetValidationStatus("C-new", ""));
        }

        [Fact]
        public void FieldLookupsFollowTheSelectedAreaAndTheEquipment()
        {
            int id = Add("C-100", "S-1");
            // Type 8 is seeded under area 2; the results below pin which types each call returns.
            Seed(new EquipmentType { EquipmentTypeId = 8, Description = "Pump south", ServiceAreaId = 2, IsActive = true });
            Assert.Equal(new[] { 7 }, manager.GetEquipmentTypeList(1, "pump").Select(c => c.EquipmentTypeId));
            Assert.Empty(manager.GetEquipmentTypeList(2, ""));
            // Model 9 resolves its type and manufacturer names and ids through the seeded links.
            var reference = manager.GetModelReferenceById(9);
            Assert.Equal(new object[] { "Infusion pump", 7, "Acme", 5 }, new object[] { reference.EQTypeName, reference.EQTypeId, reference.ManufaturerName, reference.ManufaturerId });
            // Resolves the type by equipment id, via the equipment's type id 7.
            Assert.Equal("Infusion pump", new WorkOrderManager().GetEquipementType(id).Description);
            Assert.Equal("Acme", manager.GetManufacturerList(5).Single().VendorName);
        }

        [Fact]
        public void BarcodeLookupOfAControlNumber()
        {
            Add("C-100", "S-1");
            Assert.Equal("S-1", manager.GetEquipmentByControlno("C-100").SerialId);
            // An unknown control number returns null rather than throwing.
            Assert.Null(manager.GetEquipmentByControlno("C-999"));
        }

        [Fact]
        public void DeletingLocallyCreatedEquipmentRemovesItsWorkOrders()
        {
            int id = Add("C-100", "S-1");
            int other = Add("C-200", "S-2");
            // Each equipment gets its own local work order, joined through GroupWorkOrder.
            Seed(new WorkOrder { WorkOrderId = 801, IsLocallyCreated = true }, new GroupWorkOrder { WorkOrderId = 801, EquipmentId = id },
                new WorkOrder { WorkOrderId = 802, IsLocallyCreated = true }, new GroupWorkOrder { WorkOrderId = 802, EquipmentId = other });

            // Deleting removes the equipment, its linked work order 801 and its images, while the
            // other equipment and work order 802 stay.
            Assert.Equal("success", manager.DeleteEquipment(id));
            Assert.Null(manager.GetEquipmentData(id));
            Assert.NotNull(manager.GetEquipmentData(other));
            using (var db = new SQLiteConnection(path))
            {
                Assert.Equal(new[] { 802 }, db.Table<WorkOrder>().ToList().Select(c => c.WorkOrderId));
                Assert.DoesNotContain(db.Table<EQImage>().ToList(), c => c.EquipmentId == id);
            }
        }

        [Fact]
        public void PartRequestAndRequisitionRoundTrip()
        {
            int eq = Add("C-100", "S-1");
            // Work order 801 is linked to the equipment, and request type 3 is active in area 1.
            Seed(new WorkOrder { WorkOrderId = 801, IsLocallyCreated = true }, new GroupWorkOrder { WorkOrderId = 801, EquipmentId = eq },
                new PartRequestType { ReqTypeId = 3, ReqType = "Urgent", ServiceAreaId = 1, IsActive = true });
            var partRequests = new PartRequestManager();
            var request = new VMPartRequest
            {
                WOID = 801, EquipmentID = eq, Requester = 11, RequesterName = "Ann", RequestTypeID = 3, ServiceAreaID = 1, RequestDate = new DateTime(2026, 12, 1),
                AddPartList = new List<VMAddPart> { new VMAddPart { PartNo = 40, PartNumber = "P-40", Quantity = 2 } }
            };
            // Returns the new request's id, which must be positive.
            int requestId = partRequests.InsertPartRequestOrder(request);
            Assert.True(requestId > 0);

            // Read back by work order and equipment. The type id resolves to its name, and
            // quantity comes back as a double.
            var stored = partRequests.GetPartRequestList(801, eq);
            Assert.Equal(new object[] { requestId, "Urgent", "Ann", "P-40", 2.0 }, new object[] { stored.PtRequestID, stored.RequestType, stored.RequesterName, stored.AddPartList.Single().PartNumber, stored.AddPartList.Single().Quantity });
            stored.AddPartList.Single().Quantity = 5;
            stored.AddPartList.Add(new VMAddPart { PartNo = 41, PartNumber = "P-41", Quantity = 1 });
            // The update returns 1 and stores both the changed quantity and the added part, in
            // list order.
            Assert.Equal(1, partRequests.UpdatePartRequestOrder(stored));
            Assert.Equal(new[] { 5.0, 1.0 }, partRequests.GetPartRequestList(801, eq).AddPartList.Select(c => c.Quantity));
            // Adds part 42 to work order 801, checked as a PartWorkOrder row.
            Assert.True(partRequests.AddPart(new VMAddPart { PartNo = 42, Quantity = 3 }, 801));
            using (var db = new SQLiteConnection(path))
                Assert.Equal(801, db.Table<PartWorkOrder>().Single(p => p.PartsId == 42).WorkOrderId);

            // The requisition is keyed by the part request id. Supplier 5 reads back as vendor
            // Acme, and the work order 801 is reached through the request.
            var requisition = new VMIssueRequisition
            {
                PartRequisitionID = requestId, SupplierID = 5, InvoiceNo = "INV-1", ServiceAreaID = 1,
                LstRequisitionParts = new List<VMAddPart> { new VMAddPart { CatalogNumber = "CAT-1", Quantity = 2, UnitCost = 9.5 } }
            };
            Assert.True(partRequests.InsertPartRequisition(requisition));
            var issued = partRequests.GetIssueRequisitonList(requestId, eq);
            Assert.Equal(new object[] { "Acme", "INV-1", 801, "CAT-1" }, new object[] { issued.Supplier, issued.InvoiceNo, issued.WorkOrderID, issued.LstRequisitionParts.Single().CatalogNumber });
            issued.InvoiceNo = "INV-2";
            issued.LstRequisitionParts.Single().Quantity = 4;
            // Invoice and part quantity changes both survive a fresh read.
            Assert.True(partRequests.UpdatePartRequisition(issued));
            var reread = partRequests.GetIssueRequisitonList(requestId, eq);
            Assert.Equal(new object[] { "INV-2", 4.0 }, new object[] { reread.InvoiceNo, reread.LstRequisitionParts.Single().Quantity });
        }
    }
}
