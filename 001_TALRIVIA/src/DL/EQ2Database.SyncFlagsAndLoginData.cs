/*
 * Clears the local sync flag on every row tied to a work order across seven work-order tables, and
 * reloads login data (employee info, areas, features, roles, required settings) from a
 * LoginResponse into the local SQLite database. Both parts of the partial class use the shared
 * connection, and the login insert holds the shared locker while it runs.
 */
using TALRIVIA.Common;
using TALRIVIA.Models;
using Talrivia.Models;
using SQLite;
using System;
using System.Linq;

namespace TALRIVIA.DL
{
    internal partial class EQ2Database
    {
        #region main driver method
        /// <summary>
        /// For each table, ToList pulls in the rows for this work order whose flag is still true,
        /// so List.ForEach can set the flag to false and write each row back; rows already false
        /// are left untouched.
        /// </summary>
        private void UpdateIsSyncFlags(int workordID)
        {
            // sync flag must be updated in local database
            // so that workorder is not synched again to main db
            //taking same object to update sync flag in local database

            //updating all models which contain workorderId
            connection.Table<DownTimeWorkOrder>().Where(c => c.WorkOrderId == workordID && c.IsSync == true).ToList().ForEach(c =>
        {
            c.IsSync = false;
            connection.Update(c);
        });

            connection.Table<DPCWorkOrder>().Where(c => c.WorkOrderId == workordID && c.IsSync == true).ToList().ForEach(c =>
            {
                c.IsSync = false;
                connection.Update(c);
            });

            connection.Table<EmployeeWO>().Where(c => c.WorkOrderId == workordID && c.IsSync == true).ToList().ForEach(c =>
            {
                c.IsSync = false;
                connection.Update(c);
            });

            // PartWorkOrder keeps its flag in IsSynch rather than IsSync, so it needs its own
            // query.
            connection.Table<PartWorkOrder>().Where(c => c.WorkOrderId == workordID && c.IsSynch == true).ToList().ForEach(c =>
            {
                c.IsSynch = false;
                connection.Update(c);
            });

            connection.Table<TaskWo>().Where(c => c.WorkOrderId == workordID && c.IsSync == true).ToList().ForEach(c =>
            {
                c.IsSync = false;
                connection.Update(c);
            });

            connection.Table<TesterWo>().Where(c => c.WorkOrderId == workordID && c.IsSync == true).ToList().ForEach(c =>
            {
                c.IsSync = false;
                connection.Update(c);
            });

            connection.Table<WOAttachment>().Where(c => c.WorkOrderId == workordID && c.IsSync == true).ToList().ForEach(c =>
            {
                c.IsSync = false;
                connection.Update(c);
            });
        }


        #endregion

        #region Login operations

        /// <summary>
        /// Reports its outcome as the string "success" or "failed" instead of throwing, so callers
        /// must compare the returned text.
        /// </summary>
        internal string InsertLoginData(LoginResponse loginResponse, bool isSyncLogin=false)
        {
            // This runs before the lock is taken and outside the transaction, so the Rollback
            // below does not undo its effects.
            FlushLoginData(isSyncLogin);
            lock (locker)
            {
                try
                {
                    connection.BeginTransaction();

                    connection.CreateTable<Areas>();
                    // On a sync login (isSyncLogin true), employee info and areas are skipped, and
                    // only features, roles and required settings are inserted.
                    if (!isSyncLogin)
                    {
                        connection.CreateTable<EmployeeInfo>();
                        connection.Insert(loginResponse.EmployeeInfoList);
                        connection.InsertAll(loginResponse.AreaList,runInTransaction:true);
                    }
                    connection.CreateTable<Features>();
                    connection.CreateTable<Roles>();
                    connection.CreateTable<RequiredSettings>();

                    connection.InsertAll(loginResponse.FeaturesList,runInTransaction:true);
                    connection.InsertAll(loginResponse.RoleList,runInTransaction:true);
                    connection.InsertAll(loginResponse.RequiredFieldList, runInTransaction: true);

                    // Nothing is committed until every insert succeeds; any exception rolls back
                    // all inserts made since BeginTransaction.
                    connection.Commit();
                    return "success";
                }
                catch (Exception e)
                {
                    connection.Rollback();
                    Constants.PrintErrorMessage(e);
                    return "failed";                    
                }
            }
        }
        #endregion
    }
}
