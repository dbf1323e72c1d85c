/*
 * Holds app settings such as the storage location, server and login URLs, single sign-on, upload
 * sizes and the last sync time. It has no Table attribute, so SQLite names its table after the
 * class and its columns after the properties.
 */
using System;
using SQLite;

namespace TALRIVIA.Models
{
    public class SettingsInfo
    {
        /// <summary>
        /// Not auto-incremented, so the caller chooses Id. A second insert with the same Id breaks
        /// the primary key.
        /// </summary>
        [PrimaryKey]
        public Int32 Id
        {
            get;
            set;
        }
        public String StorageLocation
        {
            get;
            set;
        }
        public Boolean IsDeviceShared
        {
            get;
            set;
        }
        public String URL
        {
            get;
            set;
        }
        public String Date
        {
            get;
            set;
        }
        public String Time
        {
            get;
            set;
        }
        public String Currency
        {
            get;
            set;
        }
        public Double ExpirationTime
        {
            get;
            set;
        }
        public bool IsURLChanged
        {
            get;
            set;
        }
        public string LoginURL
        {
            get;
            set;
        }
        public string AdfsURL
        {
            get;
            set;
        }
        public bool SingleSignOn
        {
            get;
            set;
        }
        public int TimeInterval
        {
            get;
            set;
        }
        /// <summary>
        /// These initializers give new objects 40 here, 28 for XMLUploadSize and the local clock at
        /// creation for LastSynchDate. TimeInterval and ExpirationTime start at zero.
        /// </summary>
        public int CompressionPercentage
        {
            get;
            set;
        } = 40;
        public int XMLUploadSize
        {
            get;
            set;
        } = 28;
        public DateTime LastSynchDate
        {
            get;
            set;
        } = DateTime.Now;
    }
}
