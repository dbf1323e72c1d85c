using System;
using System.IO;
using TALRIVIA.BL;
using TALRIVIA.Common;

namespace TALRIVIA.Tests
{
    /// <summary>
    /// A fresh SQLite file for each test, opened the way the app opens its database.
    /// </summary>
    public static class TestDatabase
    {
        public static string Create()
        {
            Constants.CloseOpenConnection(false);
            var path = Path.Combine(Path.GetTempPath(), "talrivia-test-" + Guid.NewGuid().ToString("N") + ".db3");
            var globalManager = new GlobalManager(path, 0);
            globalManager.CreateEQTDatabase();
            globalManager.UpgradeDatabaseIfNecessary();
            return path;
        }
    }
}
