/*
 * Forwards settings reads and writes to EQ2Database: the SettingsInfo record, area selection, app
 * settings for an employee, priorities, dynamic labels, roles, configurable charts, the URL and
 * the location hierarchy from campus down to location. Each method first assigns a new EQ2Database
 * to objDatabase, so the field carries nothing between calls. The location lookups narrow step by
 * step: GetBuildings takes a campus, GetFloors adds a building, GetRooms adds a floor and
 * GetLocations adds a room. A caller therefore takes each level's ids from the previous list
 * before asking for the next.
 */
using System.Collections.Generic;
using TALRIVIA.DL;
using Plugin.Connectivity;
using TALRIVIA.ViewModel;
using TALRIVIA.Models;
using SQLite;
using TALRIVIA.Common;

namespace TALRIVIA.DAL
{
    class SettingHelper
    {
        private EQ2Database objDatabase;
        
        internal SettingHelper(){}

        #region public functions
        
        internal SettingsInfo GetSettings()
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetSettings();
        }

        /// <summary>
        /// this function is responsible for updating provided setting
        /// </summary>
        /// <param name="objSettingInfo"></param>
        /// <returns></returns>
        internal string SetSettings(SettingsInfo objSettingInfo)
        {
            objDatabase = new EQ2Database();
            return objDatabase.SetSettings(objSettingInfo);
        }

        internal List<Areas> GetAreas()
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetAreas();
        }

        /// <summary>
        /// SetAreaSelected stores the choice and GetSelectedArea reads it back. Both go through
        /// EQ2Database, so this object keeps no copy of the selection.
        /// </summary>
        internal void SetAreaSelected(Areas area)
        {
            objDatabase = new EQ2Database();
            objDatabase.SetAreaSelected(area);
        }

        internal Areas GetSelectedArea()
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetSelectedArea();
        }

        /// <summary>
        /// Takes the id of the employee whose settings are assembled into a VMAppSettings view
        /// model.
        /// </summary>
        internal VMAppSettings GetAppSettingsDetails(int emp_id)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetAppSettingsDetails(emp_id);
        }

        internal EmployeeInfo GetEmployeeDetails()
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetEmployeeDetails();
        }

        /// <summary>
        /// Looks up one WOPriority by its id; GetAllPriorities below returns the full list.
        /// </summary>
        internal WOPriority GetPrioritySettings(int priorityId)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetPrioritySettings(priorityId);
        }
        #endregion

        internal List<WOPriority> GetAllPriorities()
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetAllPriorities();
        }

        internal List<DynamicLabelTordatix> GetDynamicLabels()
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetDynamicLabels();
        }

        internal List<Roles> GetRoles()
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetRoles();
        }

        internal List<ConfigurableCharts> GetConfigChartDetails()
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetConfigChartDetails();
        }

        /// <summary>
        /// Passes the whole chart list in one call and returns EQ2Database's status string
        /// unchanged.
        /// </summary>
        internal string SetConfigChart(List<ConfigurableCharts> configChart)
        {
            objDatabase = new EQ2Database();
            return objDatabase.SetConfigChart(configChart);
        }

        /// <summary>
        /// This function updates URL
        /// </summary>
        internal void UpdateURL()
        {
            objDatabase = new EQ2Database();
            objDatabase.UpdateURL();
        }

        /// <summary>
        /// corp_id scopes every location lookup from here down, and each deeper level repeats the
        /// ids of the levels above it.
        /// </summary>
        internal List<Campus> GetCampus(int corp_id)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetCampus(corp_id);
        }

        internal List<Building> GetBuildings(int corp_id, int campus_id)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetBuildings(corp_id, campus_id);
        }

        internal List<Floor> GetFloors(int corp_id, int campus_id, int building_id)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetFloors(corp_id, campus_id, building_id);
        }

        internal List<Room> GetRooms(int corp_id, int campus_id, int building_id, int floor_id)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetRooms(corp_id, campus_id, building_id, floor_id);
        }

        internal List<Location> GetLocations(int corp_id, int campus_id, int building_id, int floor_id, int room_id)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetLocations(corp_id, campus_id, building_id, floor_id, room_id);
        }

        /// <summary>
        /// Takes only a location id, unlike the hierarchy lookups above, and returns a list of
        /// LocationDetails for it.
        /// </summary>
        internal List<LocationDetails> GetLocationDetails(int locatio_id)
        {
            objDatabase = new EQ2Database();
            return objDatabase.GetLocationDetails(locatio_id);
        }
    }
}
