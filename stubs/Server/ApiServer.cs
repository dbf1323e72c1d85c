// Stand-in for the backend web API: the HTTP side. Serves the ten endpoints that the app's
// WebService.cs calls, in the formats it builds and parses, plus the sign-in page of the single
// sign-on service and the page that the client's connection-speed check reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    /// <summary>
    /// Answers HTTP on the prefixes split from urls at semicolons, keeping all data in one Records
    /// built from the data directory. Start's background thread hands each request to the thread
    /// pool, so Handle calls can run at once on that shared Records. Handle drops the query,
    /// collapses repeated slashes, streams the speed-test page in chunks itself, and otherwise
    /// sends the Reply from Route, turning any exception into a 500. Route strips the single
    /// sign-on prefix and serves sign-in, single sign-on and login without credentials. Outside its
    /// authorized set it gives 404, and inside it gives 401 unless a Bearer "token:user" header
    /// names an active employee.
    /// </summary>
    public class ApiServer
    {
        readonly HttpListener listener = new HttpListener();
        readonly Records records;
        Thread loop;

        /// <summary>
        /// Where each request is logged; null for none.
        /// </summary>
        public TextWriter Log { get; set; } = Console.Out;

        public Records Records => records;

        public ApiServer(string urls, string dataDir)
        {
            records = new Records(dataDir);
            foreach (string url in urls.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                listener.Prefixes.Add(url.Trim().TrimEnd('/') + "/");
            }
        }

        public void Start()
        {
            listener.Start();
            loop = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = listener.GetContext();
                    }
                    catch (Exception)
                    {
                        break;
                    }
                    ThreadPool.QueueUserWorkItem(_ => Handle(context));
                }
            }) { IsBackground = true };
            loop.Start();
        }

        public void Stop()
        {
            listener.Stop();
            listener.Close();
        }

        class Reply
        {
            public int Status = 200;
            public string Reason;
            public string ContentType = "application/json; charset=utf-8";
            public string Body = string.Empty;
        }

        void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            string raw = request.RawUrl ?? "/";
            int q = raw.IndexOf('?');
            string path = Regex.Replace(q < 0 ? raw : raw.Substring(0, q), "/{2,}", "/");
            var query = ParseQuery(q < 0 ? string.Empty : raw.Substring(q + 1), false);
            Reply reply;
            try
            {
                if (path.TrimEnd('/').Equals(((string)records.Settings["speedTestPath"]).TrimEnd('/'), StringComparison.OrdinalIgnoreCase))
                {
                    SpeedPage(response);
                    Log?.WriteLine(request.HttpMethod + " " + path + " -> 200");
                    return;
                }
                reply = Route(request, path, query);
            }
            catch (Exception ex)
            {
                reply = new Reply { Status = 500, Reason = "Internal Server Error", Body = JsonConvert.ToString(ex.Message) };
            }
            Log?.WriteLine(request.HttpMethod + " " + path + " -> " + reply.Status + (reply.Reason != null ? " " + reply.Reason : string.Empty));
            try
            {
                byte[] body = Encoding.UTF8.GetBytes(reply.Body);
                response.StatusCode = reply.Status;
                if (reply.Reason != null)
                {
                    response.StatusDescription = reply.Reason;
                }
                response.ContentType = reply.ContentType;
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
                response.Close();
            }
            catch (Exception)
            {
                // The client went away.
            }
        }

        Reply Route(HttpListenerRequest request, string path, Dictionary<string, string> query)
        {
            string route = path.TrimEnd('/').ToLowerInvariant();
            bool ssoSite = false;
            string ssoPrefix = ((string)records.Settings["ssoPathPrefix"]).ToLowerInvariant();
            if (route.StartsWith(ssoPrefix + "/"))
            {
                ssoSite = true;
                route = route.Substring(ssoPrefix.Length);
            }
            if (route == ((string)records.Settings["signInPath"]).TrimEnd('/').ToLowerInvariant())
            {
                return SignInPage(request, query);
            }
            switch (route)
            {
                case "/api/config/singlesignon":
                    return SingleSignOn(request, ssoSite);
                case "/api/login":
                    return Login(request, query);
            }
            if (!AuthorizedRoutes.Contains(route))
            {
                return new Reply { Status = 404, Reason = "Not Found", Body = JsonConvert.ToString("Not Found") };
            }
            JObject employee = Authorized(request);
            if (employee == null)
            {
                return new Reply { Status = 401, Reason = "Unauthorized", Body = JsonConvert.ToString("Unauthorized") };
            }
            string body = null;
            if (request.HasEntityBody)
            {
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
            }
            switch (route)
            {
                case "/api/heremotesync/postpartsdata":
                    return Json(records.PartsPage(employee, Get(query, "devicemac"), IsFull(query), IntOf(query, "pagenumber", 1), IntOf(query, "pagesize", 20000)));
                case "/api/heremotesync/post":
                    return Json(records.Download(employee, Get(query, "devicemac"), IsFull(query)));
                case "/api/heremoteupload/post":
                    return Json(records.ApplyUpload(Envelope(body), employee, Get(query, "devicemac")));
                case "/api/heremoteupload/he_upload":
                    return AcceptDecline(Envelope(body), employee, Get(query, "devicemac"));
                case "/api/new_user_setup":
                    return NewUserSetup(query);
                case "/api/heremotewoaccess/woaccess":
                    return WorkOrderAccess(query, employee);
                case "/api/gethe_updateemployee":
                    return UpdateEmployee(Envelope(body), employee);
                case "/api/gethe_pendingwos":
                default:
                    return Json(new JObject(new JProperty("workordlist", new JArray(records.PendingWorkOrders(IntOf(Elements(Envelope(body)), "Controlno", 0), employee)))));
            }
        }

        static readonly HashSet<string> AuthorizedRoutes = new HashSet<string>
        {
            "/api/heremotesync/postpartsdata", "/api/heremotesync/post", "/api/heremoteupload/post", "/api/heremoteupload/he_upload",
            "/api/new_user_setup", "/api/heremotewoaccess/woaccess", "/api/gethe_updateemployee", "/api/gethe_pendingwos"
        };

        static Reply Json(JToken value)
        {
            return new Reply { Body = value.ToString(Formatting.None) };
        }

        /// <summary>
        /// Query or form values. The client never encodes its query, so a '+' stays a '+' there;
        /// a browser form turns spaces into '+'.
        /// </summary>
        static Dictionary<string, string> ParseQuery(string text, bool form)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in text.Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? string.Empty : pair.Substring(eq + 1);
                if (form)
                {
                    value = value.Replace('+', ' ');
                }
                values[Uri.UnescapeDataString(key)] = Uri.UnescapeDataString(value);
            }
            return values;
        }

        static string Get(Dictionary<string, string> values, string key)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : string.Empty;
        }

        static int IntOf(Dictionary<string, string> values, string key, int fallback)
        {
            int value;
            return int.TryParse(Get(values, key).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        static bool IsFull(Dictionary<string, string> query)
        {
            return !Get(query, "sendfull").Equals("false", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The bearer is "token:user": a known, active user whose token is this server's, or empty
        /// (the client sends an empty token after a login on the device).
        /// </summary>
        JObject Authorized(HttpListenerRequest request)
        {
            string header = request.Headers["Authorization"] ?? string.Empty;
            if (!header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            string value = header.Substring(7).Trim();
            int colon = value.IndexOf(':');
            if (colon < 0)
            {
                return null;
            }
            string token = value.Substring(0, colon);
            JObject employee = records.FindEmployee(value.Substring(colon + 1));
            if (employee == null || !(bool)employee["active"] || token.Length > 0 && token != records.TokenFor(employee))
            {
                return null;
            }
            return employee;
        }

        /// <summary>
        /// The upload body: the XML between one leading and one trailing quote, not JSON-escaped.
        /// </summary>
        static XElement Envelope(string body)
        {
            string text = (body ?? string.Empty).Trim();
            if (text.StartsWith("\"") && text.EndsWith("\"") && text.Length >= 2)
            {
                text = text.Substring(1, text.Length - 2);
            }
            return XElement.Parse(text);
        }

        static Dictionary<string, string> Elements(XElement root)
        {
            return root.Elements().GroupBy(e => e.Name.LocalName).ToDictionary(g => g.Key, g => g.First().Value, StringComparer.OrdinalIgnoreCase);
        }

        string BaseUrl(HttpListenerRequest request)
        {
            return "http://" + (request.Headers["Host"] ?? request.Url.Authority);
        }

        /// <summary>
        /// E1: an empty string for a site that signs in with passwords; for the single sign-on site
        /// (base URL with the sso prefix), the address of the sign-in page.
        /// </summary>
        Reply SingleSignOn(HttpListenerRequest request, bool ssoSite)
        {
            if (!ssoSite)
            {
                return new Reply { Body = JsonConvert.ToString(string.Empty) };
            }
            return new Reply { Body = JsonConvert.ToString(SignInUrl(request)) };
        }

        string SignInUrl(HttpListenerRequest request)
        {
            var markers = records.Settings["signInUrlMarkers"].Select(m => (string)m).ToList();
            return BaseUrl(request) + (string)records.Settings["signInPath"] + "?wa=wsignin1.0&wtrealm=" + markers[0] + "&whr=" + markers[1];
        }

        /// <summary>
        /// E2: the login reply as raw XML; element names carry the d2p1 prefix the client looks for.
        /// A failed login is HTTP 200 with the reason in ErrorMessage.
        /// </summary>
        Reply Login(HttpListenerRequest request, Dictionary<string, string> query)
        {
            JObject employee = records.FindEmployee(Get(query, "username"));
            string password = Get(query, "password");
            string error = null;
            if (employee == null)
            {
                error = "User does not exist.";
            }
            else if (!(bool)employee["active"])
            {
                error = "User is inactive.";
            }
            else if (password != ((bool)employee["single_signon"] ? (string)records.Settings["servicePassword"] : (string)employee["password"]))
            {
                error = "Invalid username or password.";
            }
            var reply = new Reply { ContentType = "application/xml; charset=utf-8" };
            reply.Body = error == null ? LoginXml(employee, SignInUrl(request)) : LoginErrorXml(error);
            return reply;
        }

        const string Nil = "xmlns:i=\"http://www.w3.org/2001/XMLSchema-instance\"";
        const string Ns = "xmlns:d2p1=\"urn:server-stand-in:models\"";

        static string LoginErrorXml(string error)
        {
            return "<LoginResponse " + Nil + "><CurrentServiceArea>0</CurrentServiceArea><EmployeeInfo i:nil=\"true\" /><ErrorMessage>" + SecurityElement.Escape(error) +
                "</ErrorMessage><Features i:nil=\"true\" /><Roles i:nil=\"true\" /><Token i:nil=\"true\" /><areas i:nil=\"true\" /><employe_id>0</employe_id>" +
                "<worequiredfields i:nil=\"true\" /></LoginResponse>";
        }

        static string Value(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null)
            {
                return string.Empty;
            }
            if (token.Type == JTokenType.Boolean)
            {
                return (bool)token ? "true" : "false";
            }
            return SecurityElement.Escape(Convert.ToString(((JValue)token).Value, CultureInfo.InvariantCulture));
        }

        static string D2(string name, JToken value)
        {
            return "<d2p1:" + name + ">" + Value(value) + "</d2p1:" + name + ">";
        }

        string LoginXml(JObject employee, string signInUrl)
        {
            int id = (int)employee["employe_id"];
            int defaultArea = (int)employee["default_area"];
            var areas = employee["areas"].Select(a => records.AreaOf((int)a)).Where(a => a != null).OrderBy(a => (int)a["corp_id"] == defaultArea ? 0 : 1).ToList();
            var xml = new StringBuilder();
            xml.Append("<LoginResponse " + Nil + ">");
            xml.Append("<CurrentServiceArea>" + defaultArea + "</CurrentServiceArea>");
            xml.Append("<EmployeeInfo " + Ns + ">")
                .Append(D2("Department", employee["department"])).Append(D2("Email", employee["empemail"])).Append(D2("EmployeeID", id))
                .Append(D2("FirstName", employee["empfname"])).Append(D2("Initial", employee["empinit"])).Append(D2("IsTeamLeader", employee["isteamleader"]))
                .Append(D2("LastName", employee["emplname"])).Append(D2("OfficePhone", employee["empphone"])).Append(D2("Specialty", employee["specialty"]))
                .Append(D2("adfs_url", (bool)employee["single_signon"] ? signInUrl : string.Empty))
                .Append(D2("single_signon", employee["single_signon"])).Append(D2("tester_id", employee["tester_id"]))
                .Append(D2("webreporturl", records.Settings["webReportUrl"]))
                .Append("</EmployeeInfo>");
            xml.Append("<ErrorMessage></ErrorMessage>");
            // One wefeatures_remote per service area, the default one first.
            xml.Append("<Features " + Ns + ">");
            foreach (JObject area in areas)
            {
                var features = (JObject)area["features"].DeepClone();
                features["corp_id"] = area["corp_id"];
                features["employe_id"] = id;
                xml.Append("<d2p1:wefeatures_remote>");
                foreach (var p in features.Properties().OrderBy(p => p.Name, StringComparer.Ordinal))
                {
                    xml.Append(D2(p.Name, p.Value));
                }
                xml.Append("</d2p1:wefeatures_remote>");
            }
            xml.Append("</Features>");
            xml.Append("<Roles " + Ns + ">").Append(string.Concat(employee["roles"].Select(r => D2("string", r)))).Append("</Roles>");
            xml.Append("<Token>" + records.TokenFor(employee) + "</Token>");
            xml.Append("<areas " + Ns + ">");
            foreach (JObject area in areas)
            {
                xml.Append("<d2p1:ServiceArea>").Append(D2("_areaname", area["areaname"])).Append(D2("_default", defaultArea)).Append(D2("_id", area["corp_id"])).Append("</d2p1:ServiceArea>");
            }
            xml.Append("</areas>");
            xml.Append("<employe_id>" + id + "</employe_id>");
            xml.Append("<worequiredfields " + Ns + ">");
            foreach (JObject area in areas)
            {
                foreach (JObject field in area["worequired"])
                {
                    xml.Append("<d2p1:worequired>").Append(D2("corp_id", area["corp_id"])).Append(D2("fieldname", field["fieldname"])).Append(D2("flduse_id", field["flduse_id"]))
                        .Append(D2("is_on", field["is_on"])).Append(D2("tablename", field["tablename"])).Append(D2("woreqfld_id", field["woreqfld_id"])).Append("</d2p1:worequired>");
                }
            }
            xml.Append("</worequiredfields>");
            xml.Append("</LoginResponse>");
            return xml.ToString();
        }

        /// <summary>
        /// E6: accept (accept_status 1) or decline (2) of one work order. An accept of a work order
        /// that another employee has accepted is refused with a reason phrase the client shows.
        /// </summary>
        Reply AcceptDecline(XElement root, JObject employee, string deviceMac)
        {
            XElement workOrder = root.Element("workorderlist")?.Element("workord");
            if (workOrder == null)
            {
                return new Reply { Status = 400, Reason = "No work order", Body = JsonConvert.ToString("No work order") };
            }
            int assignee = IntOf(Elements(workOrder), "employe_id", (int)employee["employe_id"]);
            JObject existing = records.FindWorkOrder(IntOf(Elements(workOrder), "workord_id", 0), employee, deviceMac);
            if (existing != null && IntOf(Elements(workOrder), "accept_status", 0) == 1)
            {
                JObject holder = records.HolderOtherThan(existing, assignee);
                if (holder != null)
                {
                    string reason = "Work order " + existing["wonumber"] + " already accepted by " + NameOf(holder);
                    return new Reply { Status = 409, Reason = reason, Body = JsonConvert.ToString(reason) };
                }
            }
            return Json(records.ApplyUpload(root, employee, deviceMac));
        }

        static string NameOf(JObject employee)
        {
            string name = ((string)employee["empfname"] + " " + (string)employee["emplname"]).Trim();
            return name.Length > 0 ? name : (string)employee["empinit"];
        }

        /// <summary>
        /// E7: a new range of local work-order ids, with user name and device echoed as sent.
        /// </summary>
        Reply NewUserSetup(Dictionary<string, string> query)
        {
            var (uqId, startId, endId) = records.NewUserRange();
            var range = new JObject(new JProperty("uq_id", uqId), new JProperty("username", Get(query, "username")), new JProperty("devicemac", Get(query, "devicemac")),
                new JProperty("startid", startId), new JProperty("endid", endId));
            return Json(new JObject(new JProperty("userSequence", new JArray(range))));
        }

        /// <summary>
        /// E8: whether the asking employee may work on a work order. accessflag 0 names the employee
        /// who has accepted it; 1 answers with the asker.
        /// </summary>
        Reply WorkOrderAccess(Dictionary<string, string> query, JObject employee)
        {
            int woNumber = IntOf(query, "wonumber", 0);
            int corpId = IntOf(query, "corp_id", 0);
            JObject workOrder = records.FindWorkOrderByNumber(woNumber, corpId);
            if (workOrder == null)
            {
                return new Reply { Status = 404, Reason = "Work order " + woNumber + " not found", Body = JsonConvert.ToString("Not Found") };
            }
            JObject holder = records.HolderOtherThan(workOrder, (int)employee["employe_id"]);
            JObject who = holder ?? employee;
            return Json(new JObject(new JProperty("employe_id", who["employe_id"]), new JProperty("wonumber", woNumber), new JProperty("corp_id", corpId),
                new JProperty("accessflag", holder == null ? 1 : 0), new JProperty("empfname", who["empfname"] ?? string.Empty),
                new JProperty("emplname", who["emplname"] ?? string.Empty), new JProperty("empinit", who["empinit"] ?? string.Empty)));
        }

        /// <summary>
        /// E9: gives work order workord_id to employee empid as accepted by that employee.
        /// </summary>
        Reply UpdateEmployee(XElement root, JObject employee)
        {
            var values = Elements(root);
            JObject target = records.EmployeeById(IntOf(values, "empid", 0));
            JObject workOrder = records.FindWorkOrder(IntOf(values, "workord_id", 0), employee, null);
            if (target == null || workOrder == null)
            {
                return new Reply { Status = 404, Reason = target == null ? "Employee not found" : "Work order not found", Body = JsonConvert.ToString("Not Found") };
            }
            JObject holder = records.HolderOtherThan(workOrder, (int)target["employe_id"]);
            if (holder != null)
            {
                string reason = "Work order " + workOrder["wonumber"] + " already accepted by " + NameOf(holder);
                return new Reply { Status = 409, Reason = reason, Body = JsonConvert.ToString(reason) };
            }
            records.AssignWorkOrder(workOrder, (int)target["employe_id"]);
            return new Reply { Body = JsonConvert.ToString("success") };
        }

        /// <summary>
        /// The sign-in page of the single sign-on service: a form for user name and password (GET or
        /// POST); signed in, the page shows "UserName:name", which the app reads from the page.
        /// </summary>
        Reply SignInPage(HttpListenerRequest request, Dictionary<string, string> query)
        {
            var values = new Dictionary<string, string>(query, StringComparer.OrdinalIgnoreCase);
            if (request.HasEntityBody)
            {
                using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    foreach (var pair in ParseQuery(reader.ReadToEnd(), true))
                    {
                        values[pair.Key] = pair.Value;
                    }
                }
            }
            string user = Get(values, "username");
            string message = string.Empty;
            if (user.Length > 0)
            {
                JObject employee = records.FindEmployee(user);
                if (employee != null && (bool)employee["single_signon"] && (bool)employee["active"] && Get(values, "password") == (string)employee["password"])
                {
                    return new Reply
                    {
                        ContentType = "text/html; charset=utf-8",
                        Body = "<html><head><title>Signed in</title></head><body><p>You are signed in as " + WebUtility.HtmlEncode(NameOf(employee)) +
                            ".</p><p id=\"account\">UserName:" + WebUtility.HtmlEncode((string)employee["username"]) + "</p></body></html>"
                    };
                }
                message = "<p class=\"error\">Incorrect user ID or password. Type the correct user ID and password, and try again.</p>";
            }
            var hidden = string.Concat(values.Where(v => v.Key != "username" && v.Key != "password")
                .Select(v => "<input type=\"hidden\" name=\"" + WebUtility.HtmlEncode(v.Key) + "\" value=\"" + WebUtility.HtmlEncode(v.Value) + "\"/>"));
            return new Reply
            {
                ContentType = "text/html; charset=utf-8",
                Body = "<html><head><title>Sign in</title></head><body><h1>Sign in</h1>" + message +
                    "<form method=\"post\" action=\"" + (string)records.Settings["signInPath"] + "\">" + hidden +
                    "<p>User ID <input type=\"text\" name=\"username\" value=\"" + WebUtility.HtmlEncode(user) + "\"/></p>" +
                    "<p>Password <input type=\"password\" name=\"password\"/></p>" +
                    "<p><input type=\"submit\" value=\"Sign in\"/></p></form></body></html>"
            };
        }

        /// <summary>
        /// The page the client's speed check reads: 1 KiB pieces sent a few milliseconds apart, so
        /// that its reads take measurable time on loopback.
        /// </summary>
        void SpeedPage(HttpListenerResponse response)
        {
            int chunks = (int)records.Settings["speedTestChunks"];
            int delay = (int)records.Settings["speedTestChunkDelayMs"];
            byte[] piece = Encoding.ASCII.GetBytes(new string('.', 1023) + "\n");
            response.StatusCode = 200;
            response.ContentType = "text/plain";
            response.SendChunked = true;
            try
            {
                for (int i = 0; i < chunks; i++)
                {
                    Thread.Sleep(delay);
                    response.OutputStream.Write(piece, 0, piece.Length);
                    response.OutputStream.Flush();
                }
                response.Close();
            }
            catch (Exception)
            {
                // The client went away.
            }
        }
    }
}
