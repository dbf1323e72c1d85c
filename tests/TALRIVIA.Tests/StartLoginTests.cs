using System;
using TALRIVIA.BL;
using Xunit;

namespace TALRIVIA.Tests
{
    /// <summary>
    /// Jobs 1-5, 21 and 22 as a user runs them from the launcher: the Device engine on the app,
    /// against the server stand-in (AppTestHost).
    /// </summary>
    public class StartLoginTests : IDisposable
    {
        readonly AppTestHost app = new AppTestHost();

        public void Dispose()
        {
            app.Dispose();
        }

        [Fact]
        public void ConfigChecksTheAddressStoresItAndOpensLogin()
        {
            Assert.StartsWith("[Config]", app.Start);
            app.Run("tap btnSave");
            Assert.Contains("message: Please fill all the mandatory fields.", app.Run("screen"));
            app.Run("dialog negative");
            app.Run("type etUrl http://127.0.0.1:1");
            Assert.Contains("message: No internet connection.", app.Run("tap btnSave"));
            app.Run("dialog negative");
            app.Run("type etUrl " + app.Url);
            Assert.StartsWith("[Login]", app.Run("tap btnSave"));
            Assert.Equal(app.Url, new GlobalManager().GetWebURLFromDB());
        }
    }
}
