/*
 * Adds to EQ2Database the SQLite work for settings, attachment deletion, work-order filtering,
 * work-order id ranges and the campus, building, floor, room and location drill-down. Most methods
 * take the shared locker before touching connection. They catch any exception, print it through
 * Constants.PrintErrorMessage, and return null or do nothing, so callers must treat null as
 * failure. The location queries narrow the same location table level by level: each level takes
 * the ids chosen above it and keeps only rows whose lower-level ids are 0. Work-order ids come
 * from a locally stored range that counts down and is refreshed through a web service when used
 * up.
 */
using TALRIVIA.Common;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace TALRIVIA.DL
{
    partial class EQ2Database
    {
        /// <summary>
        /// Copies URL into LoginURL and clears IsURLChanged and IsDeviceShared on the first
        /// SettingsInfo row, so the current URL becomes the login URL. With no settings row,
        /// nothing is written.
        /// </summary>
        internal void UpdateURL()
        {
            lock (locker)
            {
                try
                {
                    var settings = connection.Query<SettingsInfo>("SELECT * FROM SettingsInfo").FirstOrDefault();
                    if (settings != null)
                    {
                        settings.LoginURL = settings.URL;
                        settings.IsURLChanged = false;
                        settings.IsDeviceShared = false;
                        connection.Update(settings);
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }
        /// <summary>
        /// Static, so its value is shared across all EQ2Database instances and readable through
        /// getPrintStringFromDB without an instance.
        /// </summary>
        public static string printString = "";
        internal void DeleteWOAttachment(WOAttachment item)
        {
            lock (locker)
            {
                try
                {
                    // Query is used only to run the DELETE, and its returned list is discarded.
                    // The local id is concatenated into the SQL, so only rows whose woimg_local_id
                    // equals it are removed.
                    connection.Query<WOAttachment>("delete from woimg where woimg_local_id = " + item.WOAttachmentLocalId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }
        internal void DeleteEqAttachment(EQImage item)
        {
            lock (locker)
            {
                try
                {
                    // Same pattern as DeleteWOAttachment but on eqimg, keyed by EQImageLocalId; an
                    // id that matches no row deletes nothing and raises no error.
                    connection.Query<EQImage>("delete from eqimg where eqimg_local_id = " + item.EQImageLocalId);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        internal Features GetDateTimeFormat()
        {
            Features result = null;
            lock (locker)
            {
                try
                {
                    // Picks the Features row whose CorpId matches this instance's CorpId. It
                    // returns null if no row matches or if the query throws.
                    result = connection.Table<Features>().Where(c => c.CorpId == CorpId).FirstOrDefault();

                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
            return result;
        }

        internal List<WorkOrder> GetAllWorkOrder()
        {
            // Stays null if the query throws, so null means failure while an empty list means
            // there are no work orders.
            List<WorkOrder> lstWorkOrder = null;
            lock (locker)
            {
                try
                {
                    lstWorkOrder = connection.Table<WorkOrder>().ToList();

                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }

            return lstWorkOrder;
        }



        /// <summary>
        /// Builds a SQL fragment for a WHERE clause on a query that aliases the work-order table as
        /// wo. Every piece starts with " AND ", and with no filters set the result is an empty
        /// string.
        /// </summary>
        internal string AdvanceFilters(VMFilterCriteria filterBy)
        {
            string condition = string.Empty;
            // A negative PriorityId or WoStatusId turns that filter off; 0 and above are compared
            // for equality.
            if (filterBy.PriorityId >= 0) { condition = " AND wo.woprior_id=" + filterBy.PriorityId; }
            if (filterBy.WoStatusId >= 0) { condition = condition + " AND wo.wostat_id=" + filterBy.WoStatusId; }
            // A date range applies only when both ends differ from DateTime.MinValue. If either
            // end is unset, the whole range is skipped rather than treated as open-ended.
            if (filterBy.IssueStartDate != Convert.ToDateTime("1/1/0001 12:00:00 AM") && filterBy.IssueEndDate != Convert.ToDateTime("1/1/0001 12:00:00 AM"))
            {
                // wosdate holds .NET ticks. Dividing by 10,000,000 gives seconds since 0001-01-01,
                // and subtracting 62135596800 shifts that to Unix time: 621355968000000000 ticks
                // gives 0, which strftime formats as '1970-01-01'. BETWEEN on yyyy-MM-dd strings
                // includes both end days.
                condition = condition + " AND strftime('%Y-%m-%d', wo.wosdate / 10000000 - 62135596800, 'unixepoch') BETWEEN '" + filterBy.IssueStartDate.Date.ToString("yyyy-MM-dd") + "' AND '" + filterBy.IssueEndDate.Date.ToString("yyyy-MM-dd") + "'";
            }

            if (filterBy.StatusStartDate != Convert.ToDateTime("1/1/0001 12:00:00 AM") && filterBy.StatusEndDate != Convert.ToDateTime("1/1/0001 12:00:00 AM"))
            {
                // Same tick-to-date conversion applied to wocdate for the status date range.
                condition = condition + " AND strftime('%Y-%m-%d', wo.wocdate / 10000000 - 62135596800, 'unixepoch') BETWEEN '" + filterBy.StatusStartDate.Date.ToString("yyyy-MM-dd") + "' AND '" + filterBy.StatusEndDate.Date.ToString("yyyy-MM-dd") + "'";
            }

            if (filterBy.DueStartDate != Convert.ToDateTime("1/1/0001 12:00:00 AM") && filterBy.DueEndDate != Convert.ToDateTime("1/1/0001 12:00:00 AM"))
            {
                // Same tick-to-date conversion applied to duedate for the due date range.
                condition = condition + " AND strftime('%Y-%m-%d', wo.duedate / 10000000 - 62135596800, 'unixepoch') BETWEEN '" + filterBy.DueStartDate.Date.ToString("yyyy-MM-dd")
                    + "' AND '" + filterBy.DueEndDate.Date.ToString("yyyy-MM-dd") + "'";
            }

            return condition;
        }

        /// <summary>
        /// Replaces the active work-order id range. All worange rows are first marked inactive,
        /// then the first UserSequence entry is inserted as the active range with its counter
        /// starting at StartId. If UserSequence has no entries, the resulting
        /// NullReferenceException is caught and printed, and no row is inserted.
        /// </summary>
        internal void InsertUserRange(DownloadList objDownloadList)
        {
            lock (locker)
            {
                try
                {
                    connection.Query<NewUserSetupResponse>("UPDATE worange SET IsActive = 0");
                    var model = objDownloadList.UserSequence.FirstOrDefault();
                    model.CurrentWoId = model.StartId;
                    model.IsActive = true;
                    connection.Insert(model);
                    connection.Commit();
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
            }
        }

        /// <summary>
        /// Hands out the next work-order id from the active range for this user and device, then
        /// moves the stored counter down by one. It does not take locker, since C# does not allow
        /// await inside a lock block.
        /// </summary>
        internal async Task<int> GetUserSequenceWorkOrderId(string UserName, string DeviceMac, string LoginToken)
        {
            int result = 0;
            NewUserSetupResponse model = connection.Table<NewUserSetupResponse>().Where(c => c.UserName == UserName && c.DeviceMac == DeviceMac && c.IsActive == true).FirstOrDefault();
            // With no active range stored, a new one is requested from the web service and the row
            // is read again.
            if (model == null)
            {             
                await new BL.WorkOrderManager().CallNewUserSetupWebService(UserName, DeviceMac, LoginToken);
                model = connection.Table<NewUserSetupResponse>().Where(c => c.UserName == UserName && c.DeviceMac == DeviceMac && c.IsActive == true).FirstOrDefault();
            }
            // The range counts down from StartId toward EndId. When the counter reaches EndId, the
            // range is treated as used up and a new one is requested, so EndId is not issued from
            // that range; StartId 500 with EndId 400 issues 500, 499, down to 401.
            if (model.CurrentWoId == model.EndId)
            {
                await new BL.WorkOrderManager().CallNewUserSetupWebService(UserName, DeviceMac, LoginToken);
                model = connection.Table<NewUserSetupResponse>().Where(c => c.UserName == UserName && c.DeviceMac == DeviceMac && c.IsActive == true).FirstOrDefault();
            }
            // The current value is returned and the stored counter becomes one lower: 500 is
            // returned and 499 is saved for the next call.
            result = Convert.ToInt32(model.CurrentWoId);
            model.CurrentWoId = result - 1;
            connection.Update(model);
            return result;
        }

        internal List<Campus> GetCampus(int corp_id)
        {
            lock (locker)
            {
                List<Campus> lstCampus = null;
                try
                {
                    // Campus-level rows have building, floor, room, space and wing ids all 0.
                    // DISTINCT collapses repeats, and only active rows for the given corp are
                    // kept, sorted by description. Null means the query failed; an empty list
                    // means no matches.
                    lstCampus = connection.Query<Campus>("SELECT DISTINCT c.campus_id,c.campus_descr FROM location l INNER JOIN campus c ON l.campus_id = c.campus_id WHERE l.active=1 AND l.building_id = 0 AND l.floor_id = 0 AND l.room_id = 0 AND l.space_id = 0 AND l.wing_id = 0  AND l.corp_id = " + corp_id + " ORDER BY c.campus_descr");
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstCampus;
            }
        }

        internal List<Building> GetBuildings(int corp_id, int campus_id)
        {
            lock (locker)
            {
                List<Building> lstBuilding = null;

                try
                {
                    // Building-level rows within the campus must have floor, room, space and wing
                    // set to 0. A building whose only location rows have a floor set is not
                    // listed.
                    lstBuilding = connection.Query<Building>("SELECT DISTINCT b.building_id,b.building_descr FROM location l INNER JOIN building b ON l.building_id = b.building_id WHERE l.active=1 AND l.floor_id = 0 AND l.room_id = 0 AND l.space_id = 0 AND l.wing_id = 0 AND l.corp_id = " + corp_id + " and l.campus_id= " + campus_id + " ORDER BY b.building_descr");

                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }

                return lstBuilding;
            }
        }

        internal List<Floor> GetFloors(int corp_id, int campus_id, int building_id)
        {
            lock (locker)
            {
                List<Floor> lstFloor = null;
                try
                {

                    // Floor level: room, space and wing must be 0, with results scoped by corp,
                    // campus and building and sorted by floor description.
                    lstFloor = connection.Query<Floor>("SELECT DISTINCT f.floor_id,f.floor_descr FROM location l INNER JOIN floor f ON l.floor_id = f.floor_id WHERE l.active=1 AND  l.room_id = 0 AND l.space_id = 0 AND l.wing_id = 0 AND  l.corp_id = " + corp_id + " AND l.campus_id = " + campus_id + " AND l.building_id= " + building_id + " ORDER BY f.floor_descr");
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstFloor;
            }

        }
        internal List<Room> GetRooms(int corp_id, int campus_id, int building_id, int floor_id)
        {
            lock (locker)
            {
                List<Room> lstLocationFloor = null;
                try
                {
                    // Unlike the levels above, no space or wing filter applies here, so any active
                    // row on the floor counts and DISTINCT removes repeated rooms.
                    lstLocationFloor = connection.Query<Room>(@" SELECT DISTINCT r.room_id,r.room_descr FROM location l INNER JOIN room r ON l.room_id = r.room_id WHERE l.active=1 AND l.corp_id = " + corp_id + " and l.campus_id = " + campus_id + " and l.building_id =" + building_id + " and l.floor_id= " + floor_id + " ORDER BY r.room_descr"); ;
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstLocationFloor;
            }
        }


        internal List<Location> GetLocations(int corp_id, int campus_id, int building_id, int floor_id, int room_id)
        {
            lock (locker)
            {
                List<Location> lstLocation = null;
                try
                {
                    // room_id -1 picks floor-level locations, those with room_id 0. Passing 0
                    // reaches the else branch and returns the same rows, and any other id limits
                    // results to that room. Space and wing must be 0 in both branches.
                    if (room_id == -1)
                    {
                        lstLocation = connection.Query<Location>("SELECT DISTINCT l.locatio_id, l.descr FROM location l WHERE l.active = 1 AND l.space_id = 0 AND l.wing_id = 0 AND l.corp_id= " + corp_id + " AND l.campus_id= " + campus_id + " AND l.building_id =" + building_id + " AND l.floor_id = " + floor_id + " AND l.room_id = 0");
                    }
                    else
                    {
                        lstLocation = connection.Query<Location>("SELECT DISTINCT l.locatio_id, l.descr FROM location l WHERE l.active = 1 AND l.space_id = 0 AND l.wing_id = 0 AND l.corp_id= " + corp_id + " AND l.campus_id= " + campus_id + " AND l.building_id =" + building_id + " AND l.floor_id = " + floor_id + " AND l.room_id =" + room_id);
                    }
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return lstLocation;
            }
        }

        public static string getPrintStringFromDB() {
            return printString;
        }

        internal List<LocationDetails> GetLocationDetails(int locatio_id)
        {
            lock (locker)
            {
                List<LocationDetails> LocationDetails = null;
                try
                {
                    // Resolves one location id into its description plus the names of its campus,
                    // building, floor and room. The inner joins drop the row if any of those four
                    // ids has no matching row. The active flag is not checked here, so inactive
                    // locations are still returned.
                    LocationDetails = connection.Query<LocationDetails>("SELECT l.locatio_id, l.descr,l.campus_id,c.campus_descr,l.building_id,b.building_descr,l.floor_id,f.floor_descr,l.room_id,r.room_descr FROM location l " +
                                                                       " INNER JOIN campus c ON l.campus_id = c.campus_id " +
                                                                       " INNER JOIN building b ON l.building_id = b.building_id " +
                                                                       " INNER JOIN floor f ON l.floor_id = f.floor_id " +
                                                                       " INNER JOIN room r ON l.room_id = r.room_id " +
                                                                       " WHERE l.space_id = 0 AND l.wing_id = 0 AND l.locatio_id = " + locatio_id);
                }
                catch (Exception ex)
                {
                    Constants.PrintErrorMessage(ex);
                }
                return LocationDetails;
            }
        }
    }
}
