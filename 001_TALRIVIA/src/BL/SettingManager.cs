/*
 * Implements ISettingManager by passing each call to a new SettingHelper, which owns the reads and
 * writes. Most methods forward arguments and results unchanged. SetSettings instead copies a fixed
 * set of fields into a new object first. The location lookups form a drill-down chain from campus
 * to building, floor, room and location. Each level takes the ids of all the levels above it, so
 * callers pass ids chosen at the earlier steps.
 */
using TALRIVIA.DAL;
using TALRIVIA.Models;
using TALRIVIA.ViewModel;
using System.Collections.Generic;

namespace TALRIVIA.BL
{
    public class SettingManager : ISettingManager
    {
        /// <summary>
        /// Replaced with a new helper at the start of every method, so no helper state carries over
        /// between calls.
        /// </summary>
        SettingHelper objSetting;

        public SettingsInfo GetSettings()
        {
            objSetting = new SettingHelper();
            return objSetting.GetSettings();
        }

        public string SetSettings(SettingsInfo settingsInfo)
        {
            objSetting = new SettingHelper();
            // Only the seven properties copied below reach the helper. Any other property set on
            // the caller's object is replaced by the default value of a fresh SettingsInfo.
            SettingsInfo objSIF = new Models.SettingsInfo();
            objSIF.StorageLocation = settingsInfo.StorageLocation;
            objSIF.IsDeviceShared = settingsInfo.IsDeviceShared;
            objSIF.URL =  settingsInfo.URL;
            objSIF.AdfsURL = settingsInfo.AdfsURL;
            objSIF.SingleSignOn = settingsInfo.SingleSignOn;
            objSIF.CompressionPercentage = settingsInfo.CompressionPercentage;
            objSIF.TimeInterval = settingsInfo.TimeInterval;
            return objSetting.SetSettings(objSIF);
        }


        public List<Areas> GetAreas()
        {
            objSetting = new SettingHelper();
            return objSetting.GetAreas();
        }

        public Areas GetSelectedArea()
        {
            objSetting = new SettingHelper();
            return objSetting.GetSelectedArea();
        }

        /// <summary>
        /// Persisting the selection is left entirely to the helper; no result is returned to the
        /// caller.
        /// </summary>
        public void SetAreaSelected(Areas area)
        {
            objSetting = new SettingHelper();
            objSetting.SetAreaSelected(area);
        }

        /// <summary>
        /// emp_id is forwarded unchanged to select the application settings for that employee.
        /// </summary>
        public VMAppSettings GetAppSettingsDetails(int emp_id)
        {
            objSetting = new SettingHelper();
            return objSetting.GetAppSettingsDetails(emp_id);
        }
        
        public EmployeeInfo GetEmployeeDetails()
        {
            objSetting = new SettingHelper();
            return objSetting.GetEmployeeDetails();
        }

        public WOPriority GetPrioritySettings(int priorityId)
        {
            objSetting = new SettingHelper();
            return objSetting.GetPrioritySettings(priorityId);
        }

        public List<WOPriority> GetAllPriorities()
        {
            objSetting = new SettingHelper();
            return objSetting.GetAllPriorities();
        }

        public List<DynamicLabelTordatix> GetDynamicLabels()
        {
            objSetting = new SettingHelper();
            return objSetting.GetDynamicLabels();
        }
        public List<Roles> GetRoles()
        {
            objSetting = new SettingHelper();
            return objSetting.GetRoles();
        }

        public List<ConfigurableCharts> GetConfigChartDetails()
        {
            objSetting = new SettingHelper();
            return objSetting.GetConfigChartDetails();
        }


        /// <summary>
        /// The list is passed through as given, and the helper's status string is returned
        /// unchanged.
        /// </summary>
        public string SetConfigChart(List<ConfigurableCharts> configChart)
        {
            objSetting = new SettingHelper();
            return objSetting.SetConfigChart(configChart);
        }
        public void UpdateURL()
        {
            objSetting = new SettingHelper();
            objSetting.UpdateURL();
        }

        /// <summary>
        /// First step of the location drill-down: campuses for the corp id. Each later Get call
        /// narrows by one more id.
        /// </summary>
        public List<Campus> GetCampus(int corp_id)
        {
            objSetting = new SettingHelper();
            return objSetting.GetCampus(corp_id);
        }
        public List<Building> GetBuildings(int corp_id, int campus_id)
        {
            objSetting = new SettingHelper();
            return objSetting.GetBuildings(corp_id, campus_id);
        }
        public List<Floor> GetFloors(int corp_id, int campus_id, int building_id)
        {
            objSetting = new SettingHelper();
            return objSetting.GetFloors(corp_id, campus_id, building_id);
        }
        /// <summary>
        /// For example, rooms for corp 1, campus 2, building 3 and floor 4 need all four ids, in
        /// that order.
        /// </summary>
        public List<Room> GetRooms(int corp_id, int campus_id, int building_id, int floor_id)
        {
            objSetting = new SettingHelper();
            return objSetting.GetRooms(corp_id, campus_id, building_id, floor_id);
        }
        public List<Location> GetLocations(int corp_id, int campus_id, int building_id, int floor_id, int room_id)
        {
            objSetting = new SettingHelper();
            return objSetting.GetLocations(corp_id, campus_id, building_id, floor_id, room_id);
        }
        /// <summary>
        /// Forwards to the helper's GetLocationDetails, named in the plural, with the single
        /// location id taken from the chain above.
        /// </summary>
        public List<LocationDetails> GetLocationDetail(int locatio_id)
        {
            objSetting = new SettingHelper();
            return objSetting.GetLocationDetails(locatio_id);
        }
    }
}
