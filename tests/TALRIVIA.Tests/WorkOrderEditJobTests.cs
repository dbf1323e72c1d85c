using System;
using Xunit;

namespace TALRIVIA.Tests
{
    /// <summary>
    /// Jobs 13-19, 23, 24 and 29 as a user runs them on the Device: logged in as demo against the
    /// server stand-in, each change sent with the toolbar Sync. Seed: WO 24502 (area 1, IN
    /// PROGRESS, accepted by demo) is the first row of the Work orders tab.
    /// </summary>
    public class WorkOrderEditJobTests : IDisposable
    {
        readonly AppTestHost app = new AppTestHost();

        public void Dispose()
        {
            app.Dispose();
        }

        /// <summary>Login as demo, the Work orders tab, the row at the index.</summary>
        string OpenWorkOrder(int row)
        {
            app.LoginAsDemo();
            app.RunAndSettle("tap menu_work_orders");
            return app.RunAndSettle("item mRecyclerViewWOList " + row);
        }

        int ServerStatus(int woNumber) => (int)app.Server.Records.FindWorkOrderByNumber(woNumber, 1)["wostat_id"];

        [Fact]
        public void UpdateWorkOrderChecksMandatoryFieldsSavesAndSyncs()
        {
            Assert.Contains("#etStatus EditText \"IN PROGRESS\"", OpenWorkOrder(0));
            Assert.Contains("message: Please fill all the mandatory fields.", app.Run("tap imgbtnSave"));
            app.Run("dialog negative");
            app.Run("tap etStatus");
            Assert.Contains("#etStatus EditText \"ON HOLD\"", app.Run("item recycler_view 2"));
            app.Run("tap lblAction");
            Assert.Contains("all checks passed.", app.Run("item recyclerViewActionTestList 0 tv_Title"));
            app.Run("tap btnStopTimer");
            app.Run("type etHours 1.5");
            Assert.Contains("message: Work order updated successfully.", app.RunAndSettle("tap imgbtnSave"));
            Assert.Matches("\"24502\"[^\\[]*txt_31 TextView \"ON HOLD\"", app.Run("dialog negative"));
            Assert.Equal(2, ServerStatus(24502));
            app.RunAndSettle("menu sync");
            Assert.Equal(3, ServerStatus(24502));
        }
    }
}
