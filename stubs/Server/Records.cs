// Stand-in for the backend web API: the server's records (employees, service areas and the lists of
// the download), loaded from data/ at start, read by the downloads and changed by the uploads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    public class Records
    {
        /// <summary>
        /// The keys of the download, in the order the client's DownloadList declares them.
        /// </summary>
        public static readonly string[] DownloadKeys =
        {
            "buildings", "campuses", "contracts", "costcens", "dcas", "deftexts", "employees", "empwolist", "eqclasses", "eqdis",
            "eqinvlist", "eqmodels", "eqsystems", "eqtypes", "floors", "groupeqlist", "groupslist", "groupwolist", "locations", "mprocs",
            "mtasks", "mtspecls", "partslist", "partwolist", "pos", "proctypes", "rooms", "serviceareas", "shifts", "spaces", "subcodes",
            "taskwolist", "testerwolist", "units", "vendors", "wings", "wocodes", "woimglist", "wopriorlist", "workordlist", "wostatlist",
            "wotypelist", "mtsched_eqmodel_freqs", "mtsched_eqtype_freqs", "mtsched_groups_freqlist", "mtsched_groups_pmlist",
            "mtsched_mproc_freq", "taskprolist", "webimagelist", "webimagespecifsiclist", "billingcodeslist", "mtsched_eqinv_freqlist",
            "mtsched_eqinv_pmlist", "ptreqtypes", "mtsched_eqinv_parts_sched", "mtsched_eqmodel_parts_sched", "eqinv_parts_list",
            "eqmodel_parts_list", "eqcontracts", "deletedlist", "history_hourslist", "userSequence", "siteprop", "areatype", "tasktype"
        };

        /// <summary>
        /// Upload XML element → (download list, id field). Equipment comes first so that work orders
        /// and their rows can refer to equipment created in the same upload.
        /// </summary>
        static readonly (string element, string list, string id)[] UploadLists =
        {
            ("eqinv", "eqinvlist", "eqinv_id"), ("workord", "workordlist", "workord_id"), ("groupwo", "groupwolist", "groupwo_id"),
            ("empwo", "empwolist", "empwo_id"), ("partwo", "partwolist", "partwo_id"), ("taskwo", "taskwolist", "taskwo_id"),
            ("testerwo", "testerwolist", "testerwo_id"), ("woimg", "woimglist", "eqimg_id")
        };

        const string NoDate = "0001-01-01T00:00:00";
        const string DateFormat = "yyyy-MM-ddTHH:mm:ss";

        class Row
        {
            public JObject Data;
            public long Stamp;
        }

        readonly object locker = new object();
        readonly Dictionary<string, List<Row>> lists = new Dictionary<string, List<Row>>();
        readonly Dictionary<string, JObject> templates = new Dictionary<string, JObject>();
        readonly Dictionary<string, long> lastSync = new Dictionary<string, long>();
        readonly Dictionary<string, int> localIds = new Dictionary<string, int>();
        long stamp;
        int rangeCount;

        public JObject Settings { get; }
        public List<JObject> Employees { get; }
        public List<JObject> Areas { get; }

        public Records(string dataDir)
        {
            var settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };
            Func<string, JToken> read = name => JsonConvert.DeserializeObject<JToken>(File.ReadAllText(Path.Combine(dataDir, name)), settings);
            Settings = (JObject)read("settings.json");
            Employees = read("employees.json").Cast<JObject>().ToList();
            Areas = read("areas.json").Cast<JObject>().ToList();
            foreach (var list in (JObject)read("records.json"))
            {
                lists[list.Key] = list.Value.Select(r => new Row { Data = (JObject)r }).ToList();
            }
            lists["serviceareas"] = Areas.Select(a => new Row { Data = new JObject(a.Properties().Where(p => p.Name != "features" && p.Name != "worequired")) }).ToList();
            lists["employees"] = Employees.Select(e => new Row { Data = EmployeeRow(e) }).ToList();
            foreach (var list in lists.Where(l => l.Value.Count > 0))
            {
                templates[list.Key] = list.Value[0].Data;
            }
        }

        JObject EmployeeRow(JObject e)
        {
            return new JObject(
                new JProperty("employe_id", e["employe_id"]), new JProperty("empinit", e["empinit"]),
                new JProperty("empname", (string)e["emplname"] + ", " + (string)e["empfname"]), new JProperty("corp_id", e["default_area"]),
                new JProperty("active", e["active"]), new JProperty("empemail", e["empemail"]), new JProperty("empphone", e["empphone"]),
                new JProperty("empnumber", e["empnumber"]), new JProperty("empfname", e["empfname"]), new JProperty("empmi", e["empmi"]),
                new JProperty("emplname", e["emplname"]), new JProperty("sitepro_id", AreaOf((int)e["default_area"])?["sitepro_id"] ?? 0));
        }

        public JObject AreaOf(int corpId)
        {
            return Areas.FirstOrDefault(a => (int)a["corp_id"] == corpId);
        }

        public JObject FindEmployee(string userName)
        {
            string name = (userName ?? string.Empty).Trim();
            return Employees.FirstOrDefault(e => string.Equals((string)e["username"], name, StringComparison.OrdinalIgnoreCase));
        }

        public JObject EmployeeById(int id)
        {
            return Employees.FirstOrDefault(e => (int)e["employe_id"] == id);
        }

        /// <summary>
        /// The login token of an employee: derived from the server secret and the user name, so it
        /// holds across restarts and needs no session table.
        /// </summary>
        public string TokenFor(JObject employee)
        {
            using (var sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes((string)Settings["tokenSecret"] + ":" + ((string)employee["username"]).ToUpperInvariant()));
                return string.Concat(hash.Take(16).Select(b => b.ToString("x2")));
            }
        }

        static HashSet<int> AreasOf(JObject employee)
        {
            return new HashSet<int>(employee["areas"].Select(a => (int)a));
        }

        static string SyncKey(JObject employee, string deviceMac)
        {
            return ((string)employee["username"]).ToUpperInvariant() + "|" + deviceMac;
        }

        /// <summary>
        /// The download for an employee: every list, rows of the employee's service areas only; an
        /// incremental one (full false) holds only the rows changed since this device's last download.
        /// </summary>
        public JObject Download(JObject employee, string deviceMac, bool full)
        {
            lock (locker)
            {
                var areas = AreasOf(employee);
                string key = SyncKey(employee, deviceMac);
                long since = full || !lastSync.ContainsKey(key) ? -1 : lastSync[key];
                var result = new JObject();
                foreach (string name in DownloadKeys)
                {
                    IEnumerable<JObject> rows;
                    if (name == "partslist" || name == "userSequence" || name == "deletedlist")
                    {
                        // Parts come through their own paged call, id ranges through new_user_setup;
                        // this server never deletes records.
                        rows = Enumerable.Empty<JObject>();
                    }
                    else if (name == "history_hourslist")
                    {
                        rows = HoursOf((int)employee["employe_id"]);
                    }
                    else if (name == "employees")
                    {
                        rows = lists[name].Where(r => r.Stamp > since && AreasOf(EmployeeById((int)r.Data["employe_id"])).Overlaps(areas)).Select(r => r.Data);
                    }
                    else
                    {
                        rows = Visible(name, areas, since);
                    }
                    result[name] = new JArray(rows.Select(r => r.DeepClone()));
                }
                lastSync[key] = stamp;
                // A device's negative ids name its new rows only until it downloads again: then it
                // drops those rows and hands the same ids to its next new ones.
                foreach (string local in localIds.Keys.Where(k => k.StartsWith(key + "|")).ToList())
                {
                    localIds.Remove(local);
                }
                return result;
            }
        }

        IEnumerable<JObject> Visible(string name, HashSet<int> areas, long since)
        {
            List<Row> rows;
            if (!lists.TryGetValue(name, out rows))
            {
                return Enumerable.Empty<JObject>();
            }
            return rows.Where(r => r.Stamp > since && (r.Data["corp_id"] == null || areas.Contains((int)r.Data["corp_id"]))).Select(r => r.Data);
        }

        /// <summary>
        /// Hours documented per day by the employee, summed from the labour rows (whose totaltime,
        /// as the client keeps it, is in seconds).
        /// </summary>
        IEnumerable<JObject> HoursOf(int employeeId)
        {
            return lists["empwolist"].Select(r => r.Data).Where(r => (int)r["employe_id"] == employeeId && (string)r["startdate"] != NoDate)
                .GroupBy(r => ((string)r["startdate"]).Substring(0, 10)).OrderBy(g => g.Key)
                .Select(g => new JObject(new JProperty("ddate", g.Key + "T00:00:00"),
                    new JProperty("totaltime", (g.Sum(r => (decimal)r["totaltime"]) / 3600).ToString("0.##", CultureInfo.InvariantCulture))));
        }

        /// <summary>
        /// One page of the parts of the employee's service areas; every row carries the total count.
        /// </summary>
        public JObject PartsPage(JObject employee, string deviceMac, bool full, int page, int pageSize)
        {
            lock (locker)
            {
                string key = SyncKey(employee, deviceMac);
                long since = full || !lastSync.ContainsKey(key) ? -1 : lastSync[key];
                var parts = Visible("partslist", AreasOf(employee), since).ToList();
                var rows = parts.Skip(Math.Max(page - 1, 0) * pageSize).Take(pageSize).Select(p =>
                {
                    var row = (JObject)p.DeepClone();
                    row["totalRecord"] = parts.Count;
                    return row;
                });
                return new JObject(new JProperty("partslist", new JArray(rows)));
            }
        }

        JObject FindRow(string list, string idField, int id)
        {
            return lists[list].Select(r => r.Data).FirstOrDefault(r => (int)r[idField] == id);
        }

        void Touch(JObject row, string list)
        {
            lists[list].First(r => r.Data == row).Stamp = ++stamp;
        }

        public JObject FindWorkOrderByNumber(int woNumber, int corpId)
        {
            lock (locker)
            {
                return lists["workordlist"].Select(r => r.Data).FirstOrDefault(w => (int)w["wonumber"] == woNumber && (int)w["corp_id"] == corpId);
            }
        }

        /// <summary>
        /// The work order an upload names: a server id, or a device's negative id that an earlier
        /// upload from that user has already mapped.
        /// </summary>
        public JObject FindWorkOrder(int id, JObject employee, string deviceMac)
        {
            lock (locker)
            {
                if (id < 0)
                {
                    string prefix = ((string)employee["username"]).ToUpperInvariant() + "|" + (deviceMac == null ? string.Empty : deviceMac + "|");
                    var hit = localIds.FirstOrDefault(m => m.Key.StartsWith(prefix) && m.Key.EndsWith("|workordlist|" + id));
                    if (hit.Key == null)
                    {
                        return null;
                    }
                    id = hit.Value;
                }
                return FindRow("workordlist", "workord_id", id);
            }
        }

        /// <summary>
        /// The employee that holds a work order: the one who accepted it, when that is not the asker.
        /// </summary>
        public JObject HolderOtherThan(JObject workOrder, int employeeId)
        {
            int holder = (int)workOrder["employe_id"];
            if ((int)workOrder["accept_status"] == 1 && holder != 0 && holder != employeeId)
            {
                return EmployeeById(holder) ?? new JObject(new JProperty("employe_id", holder));
            }
            return null;
        }

        /// <summary>
        /// Applies an upload (a Root of workorderlist, eqinvlist and the work orders' rows) to the
        /// records: rows with server ids are updated, rows with the device's negative ids are created
        /// once and mapped until the device downloads, so that a repeated upload updates what the
        /// first one created. Returns the mapping of the device's ids to server ids.
        /// </summary>
        public JObject ApplyUpload(XElement root, JObject employee, string deviceMac)
        {
            lock (locker)
            {
                var created = new JObject();
                string owner = SyncKey(employee, deviceMac) + "|";
                foreach (var (element, list, idField) in UploadLists)
                {
                    if (!templates.ContainsKey(list))
                    {
                        continue;
                    }
                    foreach (XElement item in root.Elements(element == "workord" ? "workorderlist" : element + "list").Elements(element))
                    {
                        Upsert(list, idField, item, owner, created);
                    }
                }
                return created;
            }
        }

        void Upsert(string list, string idField, XElement item, string owner, JObject created)
        {
            int id = ToInt((string)item.Element(idField) ?? "0");
            JObject row = null;
            int serverId;
            if (id < 0 && localIds.TryGetValue(owner + list + "|" + id, out serverId))
            {
                row = FindRow(list, idField, serverId);
            }
            else if (id > 0)
            {
                row = FindRow(list, idField, id);
            }
            if (row == null)
            {
                row = NewRow(list);
                serverId = id > 0 ? id : lists[list].Max(r => (int)r.Data[idField]) + 1;
                row[idField] = serverId;
                if (id < 0)
                {
                    localIds[owner + list + "|" + id] = serverId;
                    created[list + ":" + id] = serverId;
                }
                lists[list].Add(new Row { Data = row });
            }
            foreach (XElement field in item.Elements())
            {
                string name = field.Name.LocalName == "ws_id" && list == "workordlist" ? "wis_id" : field.Name.LocalName;
                if (name == idField || row[name] == null && field.Value.Trim().Length == 0)
                {
                    continue;
                }
                if (row[name] == null)
                {
                    // A field the seed rows lack (isescalated, signature) is kept as well: a flag
                    // as a flag, a date as a date, anything else as text.
                    string text = field.Value.Trim();
                    row[name] = text == "true" || text == "false" ? (JToken)false : IsDate(text) ? NoDate : string.Empty;
                }
                SetField(row, name, field);
                if ((name == "workord_id" || name == "parentwo_id") && (int)row[name] < 0)
                {
                    row[name] = Mapped(owner + "workordlist|", (int)row[name]);
                }
                else if (name == "eqinv_id" && (int)row[name] < 0)
                {
                    row[name] = Mapped(owner + "eqinvlist|", (int)row[name]);
                }
            }
            if (row["corp_id"] != null && (int)row["corp_id"] == 0 && row["workord_id"] != null)
            {
                // Rows of a work order that come up without a service area belong to the work order's.
                var workOrder = FindRow("workordlist", "workord_id", (int)row["workord_id"]);
                if (workOrder != null)
                {
                    row["corp_id"] = workOrder["corp_id"];
                }
            }
            if (list == "workordlist" && (int)row["wonumber"] <= 0)
            {
                row["wonumber"] = lists[list].Max(r => (int)r.Data["wonumber"]) + 1;
            }
            Touch(row, list);
        }

        int Mapped(string prefix, int localId)
        {
            int serverId;
            return localIds.TryGetValue(prefix + localId, out serverId) ? serverId : localId;
        }

        /// <summary>
        /// A new row with every field of the list, each at its type's empty value.
        /// </summary>
        JObject NewRow(string list)
        {
            var row = new JObject();
            foreach (var p in templates[list].Properties())
            {
                switch (p.Value.Type)
                {
                    case JTokenType.Integer: row[p.Name] = 0; break;
                    case JTokenType.Float: row[p.Name] = 0.0; break;
                    case JTokenType.Boolean: row[p.Name] = false; break;
                    default: row[p.Name] = IsDate((string)p.Value) ? NoDate : string.Empty; break;
                }
            }
            return row;
        }

        static bool IsDate(string text)
        {
            return text != null && text.Length >= 19 && text[4] == '-' && text[10] == 'T';
        }

        /// <summary>
        /// Sets a field from the upload text in the type the list keeps it in. Flags come as 1/0 or
        /// true/false. An empty value for a number, flag or date (accept_status and acceptedate in a
        /// plain upload) and a null string (an empty element) leave the field as it was.
        /// </summary>
        static void SetField(JObject row, string name, XElement field)
        {
            string text = field.Value.Trim();
            JToken current = row[name];
            bool isDate = current.Type == JTokenType.String && IsDate((string)current);
            if (field.IsEmpty || text.Length == 0 && (current.Type != JTokenType.String || isDate))
            {
                return;
            }
            switch (current.Type)
            {
                case JTokenType.Integer:
                    row[name] = text == "true" || text == "false" ? (text == "true" ? 1 : 0) : ToInt(text);
                    break;
                case JTokenType.Float:
                    row[name] = decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
                    break;
                case JTokenType.Boolean:
                    row[name] = text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase);
                    break;
                default:
                    DateTime date;
                    row[name] = isDate && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date.ToString(DateFormat, CultureInfo.InvariantCulture) : field.Value;
                    break;
            }
        }

        static int ToInt(string text)
        {
            return (int)decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gives a work order to an employee as accepted by that employee.
        /// </summary>
        public void AssignWorkOrder(JObject workOrder, int employeeId)
        {
            lock (locker)
            {
                workOrder["employe_id"] = employeeId;
                workOrder["accept_status"] = 1;
                workOrder["acceptedate"] = DateTime.Now.ToString(DateFormat, CultureInfo.InvariantCulture);
                Touch(workOrder, "workordlist");
            }
        }

        /// <summary>
        /// The work orders on a piece of equipment that nobody has accepted yet and that are still open.
        /// </summary>
        public List<JObject> PendingWorkOrders(int equipmentId, JObject employee)
        {
            lock (locker)
            {
                var areas = AreasOf(employee);
                var onEquipment = new HashSet<int>(lists["groupwolist"].Select(r => r.Data).Where(g => (int)g["eqinv_id"] == equipmentId).Select(g => (int)g["workord_id"]));
                var closed = new HashSet<int>(lists["wostatlist"].Select(r => r.Data).Where(s => (bool)s["lnotpending"]).Select(s => (int)s["wostat_id"]));
                return Visible("workordlist", areas, -1).Where(w => onEquipment.Contains((int)w["workord_id"]) && (int)w["accept_status"] != 1 && !closed.Contains((int)w["wostat_id"]))
                    .Select(w => (JObject)w.DeepClone()).ToList();
            }
        }

        /// <summary>
        /// A new range of local work-order ids: negative, counting down, disjoint from every range
        /// handed out before.
        /// </summary>
        public (int uqId, int startId, int endId) NewUserRange()
        {
            lock (locker)
            {
                int size = (int)Settings["userRangeSize"];
                int uq = ++rangeCount;
                return (uq, -(uq * size + 1), -((uq + 1) * size));
            }
        }
    }
}
