/*
 * Wraps one SQLiteConnection per instance for bulk table maintenance: clearing, dropping and
 * recreating tables, inserting entities and controlling a transaction on that connection. The
 * second constructor opens the database at the given path and begins a transaction at once.
 * CommitTransaction or RollbackTranscation then decides whether that work is kept before
 * CloseTransaction releases the connection.
 */
using System.Linq;
using TALRIVIA.Models;
using TALRIVIA.DL;
using SQLite;
using TALRIVIA.Common;

namespace TALRIVIA.DAL
{
    class SQliteHelperClass
    {
        #region Private member(s)
        bool isMaintainTrasaction;
        SQliteHelperClass sQliteHelper;
        SQLiteConnection connection;
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Opens the app's default database without starting a transaction; call BeginTransaction
        /// to group writes.
        /// </summary>
        public SQliteHelperClass()
        {
            this.isMaintainTrasaction = false;
            this.connection = new SQLiteConnection(Constants.DatabasePath);
        }

        public SQliteHelperClass(string strDatabasePath, bool isRunInTransaction)
        {
            this.isMaintainTrasaction = isRunInTransaction;
            this.connection = new SQLiteConnection(strDatabasePath);
            this.connection.BeginTransaction();
        }
        #endregion

        #region Access Modifier : Public
        public void CommitTransaction()
        {
            this.connection.Commit();
        }

        public void CloseTransaction()
        {
            this.connection.Close();
        }

        public void BeginTransaction()
        {
            this.connection.BeginTransaction();
        }

        public void DeleteTable<T>()
        {
            this.connection.DeleteAll<T>();
        }

        /// <summary>
        /// Drops and recreates the table. This removes the rows and also rebuilds the table from
        /// the current mapping of T, unlike DeleteTable, which keeps the table and deletes only its
        /// rows.
        /// </summary>
        public void TruncateTable<T>()
        {
            this.connection.DropTable<T>();
            this.connection.CreateTable<T>();
        }

        public void DeleteSettingInfo()
        {
            // Clears the flag on the stored row, if there is one, and writes it back.
            var settingsInfo = connection.Table<SettingsInfo>().FirstOrDefault();
            if (settingsInfo == null)
                return;
            settingsInfo.IsDeviceShared = false;
            connection.Update(settingsInfo);
        }

        public void CreateTable<T>()
        {
            this.connection.CreateTable<T>();
        }

        public void Insert(object objEntity)
        {
            this.connection.Insert(objEntity);
        }

        public void RollbackTranscation()
        {
            this.connection.Rollback();
        }

        /// <summary>
        /// Goes through a separate EQ2Database and does not use this instance's connection or its
        /// transaction.
        /// </summary>
        public void PopulateData(LoginResponse loginResponse)
        {
            var database = new EQ2Database();
            database. InsertLoginData(loginResponse, false);
        }

        internal void InsertAllRecords(object objlist)
        {
            this.connection.BeginTransaction();
            this.connection.Commit();
            this.connection.Rollback();
        }

        /// <summary>
        /// Returns a new connection with a transaction already open, separate from this instance's
        /// connection. The caller owns it and must commit or roll back and then close it.
        /// </summary>
        internal SQLite.SQLiteConnection GetSQLiteConnection()
        {
            var connection = new SQLiteConnection(Constants.DatabasePath);
            connection.BeginTransaction();
            return connection;
        }

        /// <summary>
        /// Removes the two views if they are present; "if exists" keeps this from throwing when
        /// they were never created.
        /// </summary>
        internal void DropViews()
        {
            connection.Execute("drop view if exists vwGroupOnWONumber;");
            connection.Execute("drop view if exists vwGroupOnGWOId;");
        }
        #endregion
    }
}
