/*
 * Wraps the app's HTTP calls to its configured back end: checking a server address, logging in,
 * uploading work-order XML, pulling parts and sync data, setting up a new user and checking
 * work-order access. The request methods share one pattern, though some skip steps. They check
 * connectivity through Constants.IDevice, read the base address from the local database via
 * GlobalHelper, and run the IsConnenctionFast download test. They then build a query-string URL,
 * POST it with a fresh HttpClient and turn the outcome into a status string. Login replies are XML
 * mapped by XmlMapping with ReadXMLTag; sync replies are JSON passed to the data layer.
 * SynDatabase calls getPartData first and attaches the paged parts list to the main download
 * before storing it.
 */
using TALRIVIA.Common;
using TALRIVIA.Models;
using TALRIVIA.DAL;
using TALRIVIA.DL;
using TALRIVIA.BL;
using TALRIVIA.ViewModel;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;

namespace TALRIVIA.Service_Access_Layer
{
    /// <summary>
    /// WebService class
    /// </summary>
    class Webservice
    {
        /// <summary>
        /// Verify Web Service URL
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        internal async Task<LoginResponse> VerifyWebServiceUrl(string url)
        {
            // ErrorMessage doubles as the status field: it starts as "failed", becomes "success"
            // when the address answers as expected, and otherwise holds a user-facing message.
            LoginResponse loginResponse = new LoginResponse
            {
                ErrorMessage = "failed"
            };

            try
            {
                // Without connectivity no request is made and the method returns the "No internet
                // connection." message.
                bool isConnected = await Constants.IDevice.CheckConnectivity();
                if (isConnected)
                {
                    StringBuilder webServiceURL = new StringBuilder(url);

                    webServiceURL.Append("/api/config/singlesignon");
                    // A null HttpContent makes each POST below go out with no body; all the data
                    // this call sends is in the URL.
                    HttpContent content = null;
                    using (HttpClient client = new HttpClient())
                    {
                        //Accept Headers Content Type
                        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        // The single-sign-on config endpoint is the first probe; its status code
                        // decides whether the address is accepted directly, tried again through
                        // the login endpoint, or rejected.
                        using (var response = await client.PostAsync(webServiceURL.ToString(), content))
                        {
                            if (response.StatusCode == HttpStatusCode.OK)
                            {
                                // The body is read as a JSON-encoded string, so a reply of "" or
                                // null counts as success, while any other text is passed back
                                // unchanged as the message.
                                string message = JsonConvert.DeserializeObject<string>(await response.Content.ReadAsStringAsync());
                                if (string.IsNullOrEmpty(message))
                                {
                                    loginResponse.ErrorMessage = "success";
                                }
                                else
                                {
                                    loginResponse.ErrorMessage = message;
                                }
                            }
                            else if (response.StatusCode == HttpStatusCode.NotFound)
                            {
                                // On 404 the address is rebuilt from the original url and the
                                // login endpoint is tried with empty credentials and fixed
                                // devicemac and UserHostAddress values. Only the status code is
                                // checked, so any 200 reply here marks the address as valid.
                                webServiceURL = new StringBuilder(url);
                                //LoginData
                                webServiceURL.Append("/api/login/?").Append("username=").Append(string.Empty).Append("&password=").
                                    Append(string.Empty).Append("&devicemac=").Append("test").Append("&UserHostAddress=").Append("local");

                                using (HttpClient client1 = new HttpClient())
                                {

                                    // This request goes through the outer client, so it carries
                                    // the JSON Accept header set above; client1 is created and
                                    // disposed around it.
                                    using (var response1 = await client.PostAsync(webServiceURL.ToString(), content))
                                    {
                                        if (response1.StatusCode == HttpStatusCode.OK)
                                        {
                                            loginResponse.ErrorMessage = "success";
                                        }
                                        else
                                        {
                                            loginResponse.ErrorMessage = "Please enter a valid URL.";
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Status codes other than 200 and 404, such as 500 or 401, are all
                                // reported as an invalid address.
                                loginResponse.ErrorMessage = "Please enter a valid URL.";
                            }
                        }
                    }
                }
                else
                {
                    loginResponse.ErrorMessage = "No internet connection.";
                }
            }
            catch (InvalidOperationException)
            {
                // HttpClient raises InvalidOperationException for a request URI it cannot send,
                // such as a relative address with no base address, so this case is shown as an
                // invalid URL rather than a network problem.
                loginResponse.ErrorMessage = "Please enter a valid URL.";
            }
            catch (HttpRequestException)
            {
                // Network failures and every other exception are both reported as a missing
                // internet connection, so the caller cannot tell them apart.
                loginResponse.ErrorMessage = "No internet connection.";
            }
            catch (Exception)
            {
                loginResponse.ErrorMessage = "No internet connection.";
            }
            // The same LoginResponse instance is returned on every path; only its ErrorMessage
            // differs.
            return loginResponse;
        }

        /// <summary>
        /// Rates the link by downloading Constants.SpeedTestURL in 1 KB reads, timing each read and
        /// comparing the average rate against a fixed threshold. It has no exception handling of
        /// its own, so a failed download throws into the caller; every caller in this class wraps
        /// the call in a try block. The loginWebURL argument plays no part in the result.
        /// </summary>
        public async Task<bool> IsConnenctionFast(string loginWebURL)
        {
            var speeds = new List<long>();

            // ResponseHeadersRead returns as soon as the headers arrive, so the body is pulled
            // from the stream chunk by chunk below and each chunk's arrival time can be measured.
            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Get, Constants.SpeedTestURL))
            using (var response = await client.SendAsync(request, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(true))
            {
                // Each read asks for at most 1024 bytes, so every sample covers one chunk of the
                // download.
                var bufferSize = 1024;
                // ConfigureAwait(false) lets the read loop continue off the calling context;
                // nothing in the loop touches UI state.
                using (var httpStream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                {
                    // Variables to track stream time
                    var stopWatch = new System.Diagnostics.Stopwatch();

                    var buffer = new byte[bufferSize];
                    var isMoreToRead = true;

                    while (isMoreToRead)
                    {
                        // Resetting before each read makes every sample cover exactly one
                        // ReadAsync call, not the running total.
                        stopWatch.Reset();
                        stopWatch.Start(); // Simple job timer
                        var read = await httpStream.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false);
                        // A zero-byte read marks the end of the stream and stops the loop, but
                        // that read is still timed and, if it took 1 ms or more, adds a sample of
                        // 0 to the list.
                        if (read <= 0)
                            isMoreToRead = false;
                        stopWatch.Stop();

                        // Reads that finish in under 1 ms are dropped, which keeps the division
                        // from being by zero. The sample is bytes times 8 divided by milliseconds
                        // in long arithmetic, i.e. bits per millisecond: 1024 bytes in 4 ms gives
                        // 8192 / 4 = 2048.
                        if (stopWatch.ElapsedMilliseconds > 0)
                        {
                            // Calculate bits per second , as miliseconds used for time span.
                            speeds.Add((read * 8 / stopWatch.ElapsedMilliseconds));
                        }
                    }
                }
            }
            // If every read was under 1 ms, or the body was empty, no samples exist and the
            // average stays 0, so the connection is treated as slow.
            double averageSpeed = 0;
            if (speeds.Any())
            {
                // Average over the long samples yields a double; samples are weighted equally
                // regardless of how many bytes each read returned.
                averageSpeed = speeds.Average();
            }


            /*Low Internet connectivity for slow connection setup*/
            if ((averageSpeed > 200))
            {
                // Only an average strictly above 200 counts as fast. With samples 2048, 150 and 0
                // the average is about 733, which passes; an average of exactly 200 does not.
                return true;
            }
            else
            {
                return false;
            }
        }

        #region LoginServiceMethod
        /// <summary>
        /// Login using web service call.
        /// </summary>
        /// <param name="loginParameter"></param>
        /// <returns></returns>
        internal async Task<LoginResponse> CallLoginWebService(LoginParameter loginParameter)
        {
            // ErrorMessage starts as "failed"; that value is what the caller receives when the
            // server answers with a non-200 status.
            LoginResponse loginResponse = new LoginResponse
            {
                ErrorMessage = "failed"
            };

            try
            {
                // Offline, online-but-slow, and request failures each leave the method through
                // their own branch with a distinct message.
                bool isConnected = await Constants.IDevice.CheckConnectivity();
                if (isConnected)
                {
                    // The server base address comes from the local database, not from the caller,
                    // so the address verified earlier must already be stored there.
                    string loginWebURL = new GlobalHelper().GetWebURLFromDB();
                    // A slow result stops the login before any credentials are sent.
                    bool isConnectionFast = await IsConnenctionFast(loginWebURL);
                    if (isConnectionFast)
                    {
                        // Post http request
                        StringBuilder webServiceURL = new StringBuilder();
                        // User name and password are escaped with Uri.EscapeDataString because
                        // they are free text going into the query string; DeviceMac and
                        // UserHostAddress are appended as they are. The address is trimmed of
                        // surrounding whitespace first.
                        webServiceURL.Append(loginWebURL.Trim()).Append("/api/login/?").Append("username=").Append(Uri.EscapeDataString(loginParameter.UserName)).Append
                            ("&password=").Append(Uri.EscapeDataString(loginParameter.Password)).Append("&devicemac=").Append(loginParameter.DeviceMac).Append
                            ("&UserHostAddress=").Append(loginParameter.UserHostAddress);

                        // The login request has no body; all credentials travel in the URL.
                        HttpContent content = null;
                        using (HttpClient client = new HttpClient())
                        {
                            using (var response = await client.PostAsync(webServiceURL.ToString(), content))
                            {
                                if (response.StatusCode == HttpStatusCode.OK)
                                {
                                    // The reply is XML, not JSON, and is parsed by XmlMapping
                                    // after the two changes below.
                                    string receivedValue = await response.Content.ReadAsStringAsync();
                                    // The password is replaced after the request has used the
                                    // plain value, and the change is made on the caller's
                                    // LoginParameter, which keeps the encoded value after this
                                    // call returns.
                                    loginParameter.Password = Functions.EncodePasswordToBase64(loginParameter.Password);

                                    // The user name is likewise changed in place on the caller's
                                    // object, trimmed and uppercased, before XmlMapping copies
                                    // both values into the employee record.
                                    loginParameter.UserName = loginParameter.UserName.Trim().ToUpper();

                                    // XmlMapping builds a fresh LoginResponse, so the "failed"
                                    // default above is replaced, not updated; a parse failure
                                    // inside it lands in the general catch below.
                                    loginResponse = XmlMapping(receivedValue.ToString(), loginParameter);
                                    return loginResponse;
                                }
                                else
                                {
                                    // A non-200 reply returns the default response whose
                                    // ErrorMessage is still "failed".
                                    return loginResponse;
                                }
                            }
                        }
                    }
                    else
                    {
                        // A slow connection is reported without attempting the login, so the
                        // caller can fall back to offline work.
                        loginResponse.ErrorMessage = "Your connection seems to be slow, please work in offline. Or get the stable internet connection.";
                        return loginResponse;
                    }
                }
                else
                {
                    loginResponse.ErrorMessage = "No internet connection.";
                    return loginResponse;
                }
            }
            catch (InvalidOperationException)
            {
                // As in VerifyWebServiceUrl, InvalidOperationException from HttpClient means the
                // stored address could not be used as a request URI.
                loginResponse.ErrorMessage = "Please enter a valid URL.";
                return loginResponse;
            }
            catch (HttpRequestException)
            {
                loginResponse.ErrorMessage = "No internet connection.";
                return loginResponse;
            }
            catch (Exception)
            {
                // Any other exception, including an XML parse or conversion error raised in
                // XmlMapping, is reported as an internal server error.
                loginResponse.ErrorMessage = "Internal server error.";
                return loginResponse;
            }
        }

        /// <summary>
        /// Uploads work-order XML to the he_upload endpoint. Unlike the login and sync methods it
        /// checks no connectivity first; when offline, the speed test throws and the empty catch
        /// blocks below return an empty string. It returns "success", the server's reason phrase,
        /// the slow-connection message, or "" on any exception.
        /// </summary>
        internal async Task<string> CallAcceptWOService(int assignId, int groupWorkId, LoginParameter loginParameter, string xmlToUpload)
        {
            VMAcceptWorkOrder response = new VMAcceptWorkOrder();
            response.Message = string.Empty;
            response.Data = string.Empty;
            string result = string.Empty;
            try
            {
                // The base address is read from the local database on every call rather than
                // cached in this class.
                string loginWebURL = new GlobalHelper().GetWebURLFromDB();
                bool isConnectionFast = await IsConnenctionFast(loginWebURL);
                if (isConnectionFast)
                {
                    // The XML is sent as a JSON string literal wrapped in double quotes, so any
                    // double quote inside it would close the literal early; replacing them with
                    // apostrophes keeps the body a single string.
                    xmlToUpload = xmlToUpload.Replace("\"", "'");

                    // Post http request
                    StringBuilder webServiceURL = new StringBuilder();
                    // Employee ID, device MAC and user name identify the sender in the query
                    // string; only the address is trimmed, and none of the three values is
                    // escaped.
                    webServiceURL.Append(loginWebURL.Trim()).Append("/api/HERemoteUpload/he_upload?employe_id=").Append(loginParameter.EmployeeID).Append("&devicemac=").Append(loginParameter.DeviceMac).Append("&syncuser=").Append(loginParameter.UserName);

                    // Wrapping the XML in quotes turns it into a JSON string value, matching the
                    // application/json content type set here.
                    HttpContent content = new StringContent("\"" + xmlToUpload + "\"", System.Text.Encoding.UTF8, "application/json");
                    // A fresh HttpClient is made per call. The Authorization header uses the
                    // Bearer scheme with the login token and user name joined by a colon as its
                    // parameter.
                    using (HttpClient client = new HttpClient())
                    {
                        //Accept Headers Content Type
                        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));


                        //Authorization Headers with WCF Service
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", loginParameter.LoginToken + ":" + loginParameter.UserName);

                        using (var response1 = await client.PostAsync(Convert.ToString(webServiceURL), content))
                        {
                            if (response1.StatusCode == HttpStatusCode.OK)
                            {
                                // Only the status code decides the outcome; the reply body is
                                // never read.
                                result = "success";
                            }
                            else
                            {
                                // ReasonPhrase is the status text from the HTTP reply, for example
                                // "Not Found", and is returned as the message.
                                result = response1.ReasonPhrase;
                            }
                        }
                    }
                }
                else
                {
                    result = "Your connection seems to be slow, please work in offline. Or get the stable internet connection.";
                }
            }
            catch (InvalidOperationException)
            {
              
            }
            catch (HttpRequestException)
            {
              
            }
            catch (Exception)
            {
               
            }
            // Every exception is swallowed, so result keeps whatever it held when the exception
            // was thrown, which is the empty string in every case.
            return result;
        }

        /// <summary>
        /// Sends to the same he_upload endpoint with the same body encoding, headers and result
        /// strings as CallAcceptWOService. Whether the upload counts as a decline depends only on
        /// the XML the caller passes in.
        /// </summary>
        internal async Task<string> CallDeclineWOService(int assignId, int groupWorkId, int reasonId, string reason, LoginParameter loginParameter, string xmlToUpload)
        {
            string result = string.Empty;
            try
            {
                string loginWebURL = new GlobalHelper().GetWebURLFromDB();
                bool isConnectionFast = await IsConnenctionFast(loginWebURL);
                if (isConnectionFast)
                {
                    // Double quotes become apostrophes so the XML survives being wrapped in the
                    // JSON string literal below.
                    xmlToUpload = xmlToUpload.Replace("\"", "'");

                    // Post http request
                    StringBuilder webServiceURL = new StringBuilder();
                    webServiceURL.Append(loginWebURL.Trim()).Append("/api/HERemoteUpload/he_upload?employe_id=").Append(loginParameter.EmployeeID).Append("&devicemac=").Append(loginParameter.DeviceMac).Append("&syncuser=").Append(loginParameter.UserName);

                    HttpContent content =
                      new StringContent("\"" + xmlToUpload + "\"", System.Text.Encoding.UTF8, "application/json");

                    using (HttpClient client = new HttpClient())
                    {
                        //Accept Headers Content Type
                        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));


                        //Authorization Headers with WCF Service
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", loginParameter.LoginToken + ":" + loginParameter.UserName);

                        // Convert.ToString on the StringBuilder gives its current text, the same
                        // as calling ToString.
                        using (var response1 = await client.PostAsync(Convert.ToString(webServiceURL), content))
                        {
                            if (response1.StatusCode == HttpStatusCode.OK)
                            {
                                result = "success";
                            }
                            else
                            {
                                result = response1.ReasonPhrase;
                            }
                        }
                    }
                }
                else
                {
                    // The slow-connection branch returns a message without sending anything, so
                    // the caller can keep the XML for a later retry.
                    result = "Your connection seems to be slow, please work in offline. Or get the stable internet connection.";
                }
            }
            catch (InvalidOperationException)
            {
               
            }
            catch (HttpRequestException)
            {
               
            }
            catch (Exception)
            {
                
            }
            // On any exception the result is the empty string, the same as the value assigned
            // before the try block.
            return result;
        }

        #endregion

        /// <summary>
        /// Upload web service
        /// </summary>
        /// <param name="xmlToUpload"></param>
        /// <param name="objLoginParameter"></param>
        /// <returns></returns>
        internal async Task<string> CallUploadWebService(StringBuilder xmlToUpload, LoginParameter objLoginParameter)
        {
            // Uploads the accumulated XML to the HERemoteUpload post endpoint and returns a status
            // string. Unlike the accept and decline calls, every failure here maps to a readable
            // message, never an empty string. A null objLoginParameter is treated the same as
            // having no connection.
            string result = string.Empty;

            try
            {
                bool isConnected = await Constants.IDevice.CheckConnectivity();
                // The null check sits beside the connectivity check, so both cases return the same
                // "No internet connection to Re-sync the data." message.
                if (isConnected && objLoginParameter != null)
                {
                    string loginWebURL = new GlobalHelper().GetWebURLFromDB();
                    bool isConnectionFast = await IsConnenctionFast(loginWebURL);
                    if (isConnectionFast)
                    {
                        // StringBuilder.Replace changes the builder in place and returns the same
                        // instance, so the caller's builder also ends up with apostrophes instead
                        // of double quotes.
                        xmlToUpload = xmlToUpload.Replace("\"", "'");

                        // Post http request
                        StringBuilder webServiceURL = new StringBuilder();
                        // This upload goes to the post action, not he_upload, with the same three
                        // identifying query values.
                        webServiceURL.Append(loginWebURL.Trim()).Append("/api/HERemoteUpload/post?employe_id=").Append(objLoginParameter.EmployeeID).Append("&devicemac=").Append(objLoginParameter.DeviceMac).Append("&syncuser=").Append(objLoginParameter.UserName);
                       
                        // The builder is converted to text by string concatenation and wrapped in
                        // quotes so it is sent as one JSON string value.
                        HttpContent content = new StringContent("\"" + xmlToUpload + "\"", System.Text.Encoding.UTF8, "application/json");
                        using (HttpClient client = new HttpClient())
                        {
                            //Accept Headers Content Type
                            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                            //Authorization Headers with WCF Service
                            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", objLoginParameter.LoginToken + ":" + objLoginParameter.UserName);

                            using (var response = await client.PostAsync(Convert.ToString(webServiceURL), content))
                            {
                                if (response.StatusCode == HttpStatusCode.OK)
                                {
                                    // The reply body is read but not used; only the status code
                                    // sets the result.
                                    var text = await response.Content.ReadAsStringAsync();
                                    result = "success";
                                }
                                else
                                {
                                    result = response.ReasonPhrase;
                                }
                            }
                        }
                        // Returned from inside the try block, so a failure while reading the reply
                        // is still mapped by the catch clauses below.
                        return result;
                    }
                    else
                    {
                        return "Your connection seems to be slow, please work in offline. Or get the stable internet connection.";
                    }
                }
                else
                {
                    return "No internet connection to Re-sync the data.";
                }
            }
            catch (InvalidOperationException)
            {
                return "Please enter a valid URL.";
            }
            catch (HttpRequestException)
            {
                // HttpClient reports unreachable hosts and dropped connections as
                // HttpRequestException, which is why this case reuses the no-connection message.
                return "No internet connection to Re-sync the data.";
            }
            catch (Exception)
            {
                return "Internal server error.";
            }
        }

        #region "Part Data Fetch"
        /// <summary>
        /// Downloads parts in pages of 20,000 and collects them into one list. It returns that list
        /// paired with a message: an empty message means every page arrived, while any other text
        /// means the loop stopped early. In that case the list holds only the pages received so
        /// far. SynDatabase relies on the empty-message rule. Each page repeats the connectivity
        /// check, the address lookup and the speed test before its request.
        /// </summary>
        internal async Task<Tuple<List<Parts>, string>> getPartData(LoginResponse loginRes, LoginParameter loginParameter, int empID, bool sendFull)
        {
            List<Parts> lstPart = new List<Parts>();
            int totalRecord = 0;
            int intPageNo = 1;
            // The page size is sent to the server and also used below to work out how many pages
            // to request.
            int pageSize = 20000;
            string responseString = string.Empty;
            // The loop has no exit condition of its own; it ends through the break once the last
            // page is reached or through one of the early returns.
            while (true)
            {
                try
                {
                    bool isConnected = await Constants.IDevice.CheckConnectivity();
                    if (isConnected)
                    {
                        string loginWebURL = new GlobalHelper().GetWebURLFromDB();
                        bool isConnectionFast = await IsConnenctionFast(loginWebURL);
                        // When sendFull is false the speed result is ignored, so incremental syncs
                        // go ahead on slow links; the speed test still runs and can still throw.
                        if (isConnectionFast || sendFull == false)
                        {
                            StringBuilder loginWebService = new StringBuilder();
                            // The query carries the employee, device, user, the sendFull flag, a
                            // fixed nmode of 0 and the current page number and size.
                            loginWebService.Append(loginWebURL.Trim()).Append("/api/HERemoteSync/postpartsdata?").Append("employe_id=").Append(empID).Append("&devicemac=").
                                Append(loginParameter.DeviceMac).Append("&syncuser=").Append(loginParameter.UserName).Append("&sendfull=").Append(sendFull).Append("&nmode=").Append(0)
                                .Append("&pagenumber=").Append(intPageNo).Append("&pagesize=").Append(pageSize);
                            // The console lines bracket each page request with timestamps for
                            // timing the download.
                            System.Console.WriteLine("==------------getPartData-------START TIME----------" + intPageNo + "----------" + DateTime.Now);

                            HttpContent content = null;
                            using (HttpClient client = new HttpClient())
                            {
                                //Accept Headers Content Type
                                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                                //Authorization Headers with WCF Service
                                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", loginParameter.LoginToken + ":" + loginParameter.UserName);

                                //Give Timeout for Client
                                client.Timeout = TimeSpan.FromMinutes(12);

                                // The client timeout is raised to 12 minutes because a single page
                                // can hold up to 20,000 parts.
                                using (var response = await client.PostAsync(loginWebService.ToString(), content))
                                {
                                    try
                                    {
                                        if (response.StatusCode == HttpStatusCode.OK)
                                        {
                                            var settings = new JsonSerializerSettings
                                            {
                                                NullValueHandling = NullValueHandling.Ignore
                                            };
                                            string receivedValue = await response.Content.ReadAsStringAsync();

                                            PartsModel partsModel = new PartsModel();

                                            // Null JSON values are skipped during deserialization,
                                            // so properties the server sends as null keep the
                                            // values PartsModel gives them.
                                            partsModel = JsonConvert.DeserializeObject<PartsModel>(receivedValue, settings);

                                            // The page's parts are appended to the running list
                                            // before paging is decided, so earlier pages stay in
                                            // the list if a later page fails.
                                            lstPart.AddRange(partsModel.PartsList);

                                            if (partsModel.PartsList != null && partsModel.PartsList.Count > 0)
                                            {
                                                // The total record count is read from the first part
                                                // of each page; an empty page leaves the value from
                                                // the previous page.
                                                totalRecord = partsModel.PartsList[0].totalRecord;
                                            }
                                            // Integer division sets the page count. With 45,000
                                            // records, 45,000 / 20,000 = 2: pages 1 and 2 pass the
                                            // test and the loop moves on, page 3 is requested, and
                                            // 3 <= 2 fails, so the loop breaks with all 45,000
                                            // records collected.
                                            int totalPageCount = totalRecord / pageSize;
                                            if (intPageNo <= totalPageCount)
                                            {
                                                intPageNo = intPageNo + 1;
                                                System.Console.WriteLine("==------------getPartData-------END TIME----------" + DateTime.Now);
                                                // continue goes to the next request after disposing
                                                // this response and client through the using blocks.
                                                continue;
                                            }
                                            else
                                            {
                                                // Breaking here leaves responseString empty, which
                                                // the caller reads as success.
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // A non-200 page stops the download and returns the
                                            // parts gathered so far with the server's reason
                                            // phrase.
                                            responseString = response.ReasonPhrase.ToString();
                                            return Tuple.Create(lstPart, responseString);
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        // A failure while reading or deserializing one page, such
                                        // as malformed JSON, ends the whole download with an
                                        // internal-server-error message.
                                        return Tuple.Create(lstPart, "Internal server error.");
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Reached only when sendFull is true and the speed test fails;
                            // incremental syncs never take this branch.
                            responseString = "Your connection seems to be slow, please work in offline. Or get the stable internet connection.";
                            return Tuple.Create(lstPart, responseString);
                        }
                    }
                    else
                    {
                        responseString = "No internet connection.";
                        return Tuple.Create(lstPart, responseString);
                    }
                }
                catch (InvalidOperationException)
                {
                    // As in the other methods, InvalidOperationException from HttpClient means the
                    // stored address could not be used for a request.
                    return Tuple.Create(lstPart, "Please enter a valid URL.");

                }
                catch (HttpRequestException ex)
                {
                    // The HttpRequestException is handed to Constants.SetExceptionSync, and its
                    // message and stack trace become the returned text, so this failure reaches
                    // the caller as a non-empty message.
                    Constants.SetExceptionSync(ex);
                    return Tuple.Create(lstPart, ex.Message + ex.StackTrace);
                }
                catch (Exception)
                {
                    return Tuple.Create(lstPart, "Internal server error.");

                }
            }

            // Reached only through the break above, at which point responseString is still empty.
            return Tuple.Create(lstPart, responseString);
        }

        /// <summary>
        /// Synchronization web service.
        /// </summary>
        /// <returns></returns>
        internal async Task<string> SynDatabase(LoginResponse loginRes, LoginParameter loginParameter, int empID, bool sendFull)
        {
            // Runs a full or incremental data sync. It collects the parts through getPartData and
            // then posts to HERemoteSync. On a full sync with a login response it flushes, inserts
            // the download and repopulates from the login data. On an incremental sync it saves
            // the raw JSON and calls DeleteAfterSync. It returns "success", a server reason
            // phrase, or a readable message.
            string responseString = string.Empty;

            try
            {
                bool isConnected = await Constants.IDevice.CheckConnectivity();
                if (isConnected)
                {
                    string loginWebURL = new GlobalHelper().GetWebURLFromDB();
                    bool isConnectionFast = await IsConnenctionFast(loginWebURL);
                    // As in getPartData, the speed result only blocks full syncs; incremental
                    // syncs proceed on slow connections.
                    if (isConnectionFast || sendFull == false)
                    {
                        StringBuilder loginWebService = new StringBuilder();
                        // Unlike the other builders this one appends the stored address without
                        // trimming it.
                        loginWebService.Append(loginWebURL).Append("/api/HERemoteSync/post?").Append("employe_id=").Append(empID).Append("&devicemac=").
                            Append(loginParameter.DeviceMac).Append("&syncuser=").Append(loginParameter.UserName).Append("&sendfull=").Append(sendFull).Append("&nmode=").Append(0);

                        // Parts are fetched before the main sync request; getPartData runs its own
                        // connectivity and speed checks on every page.
                        Tuple<List<Parts>, string> lstPartsContents = await getPartData(loginRes, loginParameter, empID, sendFull);
                        // Any non-empty message from the parts download stops the sync before the
                        // main request, so nothing is stored from a partial parts list.
                        if (!string.IsNullOrEmpty(lstPartsContents.Item2))
                        {
                            return lstPartsContents.Item2;
                        }
                        HttpContent content = null;
                        using (HttpClient client = new HttpClient())
                        {
                            //Accept Headers Content Type
                            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                            //Authorization Headers with WCF Service
                            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", loginParameter.LoginToken + ":" + loginParameter.UserName);

                            //Give Timeout for Client
                            client.Timeout = TimeSpan.FromMinutes(12);
                            System.Console.WriteLine("==------------SynDatabase------- TIME----------" + DateTime.Now);
                            // The main request uses the same 12-minute timeout as the parts
                            // download.
                            using (var response = await client.PostAsync(loginWebService.ToString(), content))
                            {
                                try
                                {
                                    if (response.StatusCode == HttpStatusCode.OK)
                                    {
                                        var settings = new JsonSerializerSettings
                                        {
                                            NullValueHandling = NullValueHandling.Ignore
                                        };
                                        System.Console.WriteLine("==------------SynDatabase-------END TIME----------" + DateTime.Now);

                                        string receivedValue = await response.Content.ReadAsStringAsync();
                                        DownloadList downloadList = new DownloadList();
                                        // Null JSON values are skipped, so DownloadList properties
                                        // absent from the reply keep the values set by its
                                        // constructor.
                                        downloadList = JsonConvert.DeserializeObject<DownloadList>(receivedValue, settings);
                                        // The parts come only from the paged download, so any
                                        // parts list in this reply is replaced by
                                        // lstPartsContents.Item1.
                                        downloadList.PartsList = lstPartsContents.Item1;

                                        // sendFull picks the storage path: a full sync rebuilds
                                        // local data, while an incremental one keeps the raw JSON
                                        // and applies deletions.
                                        if (sendFull)
                                        {
                                            // With a null loginRes a full sync stores nothing yet
                                            // still reports "success" below.
                                            if (loginRes != null)
                                            {
                                                // FlushData runs before the insert, and the insert
                                                // is awaited before the login data is repopulated,
                                                // so these three steps run strictly in order.
                                                new GlobalManager().FlushData();
                                                await new EQ2Database().InsertIntoDatbase(downloadList, empID);

                                                // A response marked "local login" came from an
                                                // offline login, so a live login is done here to get
                                                // server data before PopulateData. The login may
                                                // also fail, leaving loginRes with an error message.
                                                if (loginRes.ErrorMessage == "local login")
                                                {
                                                    // CallLoginWebService changes loginParameter in
                                                    // place, encoding its password and uppercasing its
                                                    // user name, so the caller's object differs after a
                                                    // full sync that takes this branch.
                                                    loginRes = await CallLoginWebService(loginParameter);
                                                }

                                                new SQliteHelperClass().PopulateData(loginRes);
                                            }
                                        }
                                        else
                                        {
                                            // For an incremental sync the raw reply text is handed
                                            // to Constants.SetJsonSync as received, before
                                            // DeleteAfterSync works on the deserialized list.
                                            Constants.SetJsonSync(receivedValue);
                                            new GlobalManager().DeleteAfterSync(downloadList);
                                        }
                                        responseString = "success";
                                    }
                                    else
                                    {
                                        // A non-200 reply returns the reason phrase; the parts
                                        // downloaded earlier are discarded.
                                        responseString = response.ReasonPhrase.ToString();
                                    }
                                }
                                catch (Exception)
                                {
                                    // responseString is still empty when this catch runs, so a
                                    // failure while storing data returns an empty string rather
                                    // than an error message.
                                    return responseString;
                                }
                            }
                        }
                    }
                    else
                    {
                        responseString = "Your connection seems to be slow, please work in offline. Or get the stable internet connection.";
                    }
                }
                else
                {
                    responseString = "No internet connection.";
                }
            }
            catch (InvalidOperationException)
            {
                // InvalidOperationException from HttpClient is reported as an invalid address,
                // matching the other methods.
                return "Please enter a valid URL.";
            }
            catch (HttpRequestException ex)
            {
                // As in getPartData, the exception is recorded through Constants.SetExceptionSync
                // and its message with stack trace is returned.
                Constants.SetExceptionSync(ex);
                return ex.Message + ex.StackTrace;
            }
            catch (Exception)
            {

                return "Internal server error.";
            }
            // Reached on success, on a non-200 reply, and on the slow and offline branches, each
            // of which set responseString above.
            return responseString;
        }
        #endregion

        /// <summary>
        /// Sync new WO to Local Database operation here.
        /// </summary>
        /// <returns></returns>
        internal async Task<string> CallNewUserSetup(string UserName, string DeviceMac, string LoginToken)
        {
            // Fetches the new-user setup data for a user and device and passes it to
            // EQ2Database.InsertUserRange. It always returns an empty string. Offline, slow,
            // non-200 and exception cases all end silently, so the caller cannot tell whether
            // anything was stored.
            try
            {
                bool isConnected = await Constants.IDevice.CheckConnectivity();
                if (isConnected)
                {
                    string loginWebURL = new GlobalHelper().GetWebURLFromDB();
                    bool isConnectionFast = await IsConnenctionFast(loginWebURL);
                    if (isConnectionFast)
                    {
                        StringBuilder loginWebService = new StringBuilder();
                        // User name and device MAC go into the query string without escaping,
                        // unlike the login call.
                        loginWebService.Append(loginWebURL.Trim()).Append("/api/new_user_setup/?").Append("username=").Append(UserName).Append("&devicemac=").Append(DeviceMac);

                        HttpContent content = null;
                        using (HttpClient client = new HttpClient())
                        {
                            //Accept Headers Content Type
                            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                            //Authorization Headers with WCF Service
                            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", LoginToken + ":" + UserName);

                            using (var response = await client.PostAsync(loginWebService.ToString(), content))
                            {
                                // Only a 200 reply is processed; any other status falls through to
                                // the empty-string return.
                                if (response.StatusCode == HttpStatusCode.OK)
                                {
                                    var settings = new JsonSerializerSettings
                                    {
                                        NullValueHandling = NullValueHandling.Ignore
                                    };
                                    string receivedValue = await response.Content.ReadAsStringAsync();
                                    DownloadList downloadList = new DownloadList();

                                    // Null JSON values are skipped during deserialization, as in
                                    // the sync methods.
                                    downloadList = JsonConvert.DeserializeObject<DownloadList>(receivedValue, settings);

                                    // InsertUserRange is called without await; if it fails, the
                                    // exception is caught by the clauses below and still ends in
                                    // the empty-string return.
                                    new EQ2Database().InsertUserRange(downloadList);

                                }
                            }
                        }
                    }
                }
            }
            catch (InvalidOperationException)
            {
                // Error
            }
            catch (HttpRequestException)
            {
                // Error
            }
            catch (Exception)
            {
                // Error
            }
            // The return value is the same on every path, so callers learn nothing from it.
            return "";
        }

        /// <summary>
        /// Posts XML to the GetHe_UpdateEmployee endpoint. The user name for the Authorization
        /// header comes from the stored login user, and the token comes from the caller. It checks
        /// no connectivity first and returns "success", a reason phrase, the slow-connection
        /// message, or "" on any exception.
        /// </summary>
        internal async Task<string> CallAcceptPendingWOList(int equipmentId, StringBuilder xmlToUpload, string token)
        {
            // GetLoginUser is called before the try block, so an exception from it reaches the
            // caller instead of being turned into an empty result.
            EmployeeInfo empDetails = new LoginManager().GetLoginUser();
            VMAcceptWorkOrder response = new VMAcceptWorkOrder();
            response.Message = string.Empty;
            response.Data = string.Empty;
            string result = string.Empty;
            try
            {
                string loginWebURL = new GlobalHelper().GetWebURLFromDB();
                bool isConnectionFast = await IsConnenctionFast(loginWebURL);
                if (isConnectionFast)
                {
                    // StringBuilder.Replace edits the caller's builder in place, swapping double
                    // quotes for apostrophes before it is wrapped as a JSON string.
                    xmlToUpload = xmlToUpload.Replace("\"", "'");

                    // Post http request
                    StringBuilder webServiceURL = new StringBuilder();
                    // The endpoint takes no query string; everything it needs is in the body and
                    // the Authorization header.
                    webServiceURL.Append(loginWebURL.Trim()).Append("/api/GetHe_UpdateEmployee");
                    HttpContent content = new StringContent("\"" + xmlToUpload + "\"", System.Text.Encoding.UTF8, "application/json");

                    // Post http request

                    using (HttpClient client = new HttpClient())
                    {
                        //Accept Headers Content Type
                        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                        // The Bearer parameter joins the caller's token with the stored user's
                        // name, so the token must belong to the logged-in user.
                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token + ":" + empDetails.UserName);

                        using (var response1 = await client.PostAsync(Convert.ToString(webServiceURL), content))
                        {
                            if (response1.StatusCode == HttpStatusCode.OK)
                            {
                                result = "success";
                            }
                            else
                            {
                                result = response1.ReasonPhrase;
                            }
                        }
                    }
                }
                else
                {
                    result = "Your connection seems to be slow, please work in offline. Or get the stable internet connection.";
                }
            }
            catch (InvalidOperationException)
            {

            }
            catch (HttpRequestException)
            {

            }
            catch (Exception)
            {

            }
            // As in the upload methods, every exception is swallowed and the empty string is
            // returned.
            return result;
        }

        /// <summary>
        /// Posts the caller's XML to the GetHe_Pendingwos endpoint with the same body, headers and
        /// result strings as CallAcceptPendingWOList. Only the status code is checked; the reply
        /// body is not read.
        /// </summary>
        internal async Task<string> CallPendingWOList(int equipmentId, StringBuilder xmlToUpload, string token)
        {
            // The login user is read outside the try block, so a failure here is not caught by
            // this method.
            EmployeeInfo empDetails = new LoginManager().GetLoginUser();
            VMAcceptWorkOrder response = new VMAcceptWorkOrder();
            response.Message = string.Empty;
            response.Data = string.Empty;
            string result = string.Empty;
            try
            {
                string loginWebURL = new GlobalHelper().GetWebURLFromDB();
                bool isConnectionFast = await IsConnenctionFast(loginWebURL);
                if (isConnectionFast)
                {
                    // The caller's builder is modified in place by Replace, so it keeps the
                    // apostrophes after the call.
                    xmlToUpload = xmlToUpload.Replace("\"", "'");

                    // Post http request
                    StringBuilder webServiceURL = new StringBuilder();
                    webServiceURL.Append(loginWebURL.Trim()).Append("/api/GetHe_Pendingwos");                    
                    HttpContent content = new StringContent("\"" + xmlToUpload + "\"", System.Text.Encoding.UTF8, "application/json");

                    // Post http request

                    using (HttpClient client = new HttpClient())
                    {
                        //Accept Headers Content Type
                        client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token + ":" + empDetails.UserName);

                        using (var response1 = await client.PostAsync(Convert.ToString(webServiceURL), content))
                        {
                            if (response1.StatusCode == HttpStatusCode.OK)
                            {
                                result = "success";
                            }
                            else
                            {
                                result = response1.ReasonPhrase;
                            }
                        }
                    }
                }
                else
                {
                    result = "Your connection seems to be slow, please work in offline. Or get the stable internet connection.";
                }
            }
            catch (InvalidOperationException)
            {

            }
            catch (HttpRequestException)
            {

            }
            catch (Exception)
            {

            }
            // An empty string comes back only from the catch paths, as every other branch sets a
            // message.
            return result;
        }

        /// <summary>
        /// Asks the server whether the employee may open a given work order in a given corp, and
        /// returns the deserialized WOAccess with its result field set to a status string. On an
        /// exception it returns whatever wOAccess holds at that moment.
        /// </summary>
        internal async Task<WOAccess> CallCheckWOAccess(int corp_id, int wonumber, LoginParameter loginParameter)
        {
            // The default instance is returned as it stands when an exception occurs before result
            // is set.
            WOAccess wOAccess = new WOAccess();
            try
            {
                bool isConnected = await Constants.IDevice.CheckConnectivity();
                if (isConnected)
                {
                    string loginWebURL = new GlobalHelper().GetWebURLFromDB();
                    bool isConnectionFast = await IsConnenctionFast(loginWebURL);
                    if (isConnectionFast)
                    {
                        StringBuilder webServiceURL = new StringBuilder();
                        // Employee ID, work-order number and corp ID are sent in the query string;
                        // the request body is empty.
                        webServiceURL.Append(loginWebURL.Trim()).Append("/api/HERemoteWOAccess/woaccess?employe_id=").Append(loginParameter.EmployeeID).Append("&wonumber=").Append(wonumber).Append("&corp_id=").Append(corp_id);

                        HttpContent content = null;

                        using (HttpClient client = new HttpClient())
                        {
                            //Accept Headers Content Type
                            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                            //Authorization Headers with WCF Service
                            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", loginParameter.LoginToken + ":" + loginParameter.UserName);

                            using (var response = await client.PostAsync(Convert.ToString(webServiceURL), content))
                            {
                                if (response.StatusCode == HttpStatusCode.OK)
                                {
                                    string receivedValue = await response.Content.ReadAsStringAsync();

                                    var settings = new JsonSerializerSettings
                                    {
                                        NullValueHandling = NullValueHandling.Ignore
                                    };

                                    // Null JSON values are skipped, so fields missing from the
                                    // reply keep their WOAccess defaults.
                                    wOAccess = JsonConvert.DeserializeObject<WOAccess>(receivedValue, settings);
                                    // result is overwritten after deserialization, so a result
                                    // field sent by the server is replaced by "success".
                                    wOAccess.result = "success";
                                }
                                else
                                {
                                    // On a non-200 reply the default instance carries the reason
                                    // phrase as its result.
                                    wOAccess.result = response.ReasonPhrase;
                                }
                            }
                        }
                    }
                    else
                    {
                        wOAccess.result = "Your connection seems to be slow, please work in offline. Or get the stable internet connection.";
                    }
                }
                else
                {
                    // Being offline is reported with the re-sync message, the same text
                    // CallUploadWebService uses.
                    wOAccess.result = "No internet connection to Re-sync the data.";
                }
            }
            catch (InvalidOperationException)
            {
                // Error
            }
            catch (HttpRequestException)
            {
                // Error
            }
            catch (Exception)
            {
                // Error
            }
            // Every branch returns the same variable, either the fresh instance or the
            // deserialized one.
            return wOAccess;
        }

        #region :XMLMapping:

        /// <summary>
        /// Login Web Service from Database.
        /// </summary>
        /// <param name="xmlInputData"></param>
        /// <param name="loginParameter"></param>
        /// <returns></returns>
        private LoginResponse XmlMapping(string xmlInputData, LoginParameter loginParameter)
        {
            // Variables
            LoginResponse loginResponse = new LoginResponse();
            EmployeeInfo employeeInfo;
            List<Features> lstFeatures;
            List<Roles> lstRoles;
            List<Areas> lstArea;
            List<RequiredSettings> lstRequiredSettings;

            /* For XML Parsing */
            XmlDocument xmlDoc = new XmlDocument();
            // Parses the login reply and builds a LoginResponse. LoadXml throws on malformed text;
            // the caller's general catch turns that into an internal-server-error message.
            xmlDoc.LoadXml(xmlInputData);
            XmlElement element = xmlDoc.DocumentElement;
            XmlNodeList nodeListElement, nodeListErrorMsge, nodeListEmployeeInfo, nodeListEmployeeId, lstFeaturesDataList, nodeListRoles, nodeListServiceAreas, nodeListREquiredSettings, nodeListToken;

            // GetElementsByTagName searches all descendants by qualified name, so these lookups
            // match the element names as written in the reply, wherever they are nested.
            nodeListElement = element.GetElementsByTagName("CurrentServiceArea");
            nodeListErrorMsge = element.GetElementsByTagName("ErrorMessage");
            nodeListEmployeeInfo = element.GetElementsByTagName("EmployeeInfo");
            nodeListEmployeeId = element.GetElementsByTagName("employe_id");
            lstFeaturesDataList = element.GetElementsByTagName("Features");
            nodeListRoles = element.GetElementsByTagName("Roles");
            nodeListServiceAreas = element.GetElementsByTagName("areas");
            nodeListREquiredSettings = element.GetElementsByTagName("worequiredfields");
            nodeListToken = element.GetElementsByTagName("Token");

            // Token and ErrorMessage must both be present: an XmlNodeList indexer past the end
            // returns null, and reading InnerXml from it throws. The token is stored before the
            // error check, so it is kept even when the login is refused.
            if (!(string.IsNullOrEmpty(nodeListToken[0].InnerXml)))
            {
                loginResponse.LoginToken = nodeListToken[0].InnerXml;
            }


            // An empty ErrorMessage element marks a successful login; any text in it is returned
            // at once, with only the token and message filled in.
            if (string.IsNullOrEmpty(nodeListErrorMsge[0].InnerXml))
            {
                loginResponse.ErrorMessage = "success";
            }
            else
            {
                loginResponse.ErrorMessage = nodeListErrorMsge[0].InnerXml;
                return loginResponse;
            }

            // Convert.ToInt32 throws on empty or non-numeric text, so employe_id and
            // CurrentServiceArea must hold whole numbers.
            loginResponse.EmployeeId = Convert.ToInt32(nodeListEmployeeId[0].InnerXml);

            loginResponse.CurrentServiceArea = Convert.ToInt32(nodeListElement[0].InnerXml);

            List<EmployeeInfo> employeeInfoList = new List<EmployeeInfo>();
            // Each EmployeeInfo element is mapped by re-reading its outer XML with ReadXMLTag,
            // which finds the first element with the given qualified name, including the d2p1
            // prefix.
            for (int eIdx = 0; eIdx < nodeListEmployeeInfo.Count; eIdx++)
            {
                employeeInfo = new EmployeeInfo();
                string employeeInfoXML = nodeListEmployeeInfo[eIdx].OuterXml;
                employeeInfo.Id = Convert.ToInt32(ReadXMLTag(employeeInfoXML, "d2p1:EmployeeID"));
                employeeInfo.DepartmentName = ReadXMLTag(employeeInfoXML, "d2p1:Department");
                employeeInfo.Email = ReadXMLTag(employeeInfoXML, "d2p1:Email");
                employeeInfo.FirstName = ReadXMLTag(employeeInfoXML, "d2p1:FirstName");
                employeeInfo.Initial = ReadXMLTag(employeeInfoXML, "d2p1:Initial");
                employeeInfo.LastName = ReadXMLTag(employeeInfoXML, "d2p1:LastName");
                employeeInfo.OfficePhone = ReadXMLTag(employeeInfoXML, "d2p1:OfficePhone");
                // Convert.ToBoolean accepts only "true" or "false" in any letter case, so these
                // flags must be sent in that form.
                employeeInfo.IsTeamLeader = Convert.ToBoolean(ReadXMLTag(employeeInfoXML, "d2p1:IsTeamLeader"));
                employeeInfo.Speciality = ReadXMLTag(employeeInfoXML, "d2p1:Specialty");
                employeeInfo.TesterID = ReadXMLTag(employeeInfoXML, "d2p1:tester_id");

                employeeInfo.WebReportURL = ReadXMLTag(employeeInfoXML, "d2p1:webreporturl");
                employeeInfo.SingleSignOn = Convert.ToBoolean(ReadXMLTag(employeeInfoXML, "d2p1:single_signon"));
                employeeInfo.AdfsURL = ReadXMLTag(employeeInfoXML, "d2p1:adfs_url");

                // The user name and password are the values CallLoginWebService already uppercased
                // and encoded, so the stored employee record holds those forms.
                employeeInfo.UserName = loginParameter.UserName;
                employeeInfo.Password = loginParameter.Password;

                // CorpId is set to 2 for every employee, whatever the reply contains.
                employeeInfo.CorpId = 2;

                employeeInfoList.Add(employeeInfo);
            }

            if (employeeInfoList != null)
            {
                // Only the first EmployeeInfo is kept. The list is never null, but indexing it
                // throws when the reply has no EmployeeInfo element.
                loginResponse.EmployeeInfoList = employeeInfoList[0];
            }

            /************Here Feature Details*************/
            for (int fIdx = 0; fIdx < lstFeaturesDataList.Count; fIdx++)
            {
                // A new list is created for each Features element and assigned after its loop, so
                // if the reply had more than one, the last would replace the others.
                lstFeatures = new List<Features>();
                string features = lstFeaturesDataList[fIdx].OuterXml;
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(features);
                // The Features fragment is loaded as its own document and searched for
                // d2p1:wefeatures_remote entries, one Features object per entry.
                nodeListElement = doc.DocumentElement.GetElementsByTagName("d2p1:wefeatures_remote");
                for (int idx = 0; idx < nodeListElement.Count; idx++)
                {
                    Features featuresList = new Features();

                    string featuresRemote = nodeListElement[idx].OuterXml;
                    featuresList.AreaTypeId = Convert.ToInt32(ReadXMLTag(featuresRemote, "d2p1:areatyp_id"));
                    featuresList.BpCorpId = Convert.ToInt32(ReadXMLTag(featuresRemote, "d2p1:bpcorp_id"));
                    featuresList.CorpId = Convert.ToInt32(ReadXMLTag(featuresRemote, "d2p1:corp_id"));
                    featuresList.Currency = ReadXMLTag(featuresRemote, "d2p1:currency");
                    featuresList.Date = ReadXMLTag(featuresRemote, "d2p1:date");
                    featuresList.EmployeeId = Convert.ToInt32(ReadXMLTag(featuresRemote, "d2p1:employe_id"));
                    featuresList.EnableBilling = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:enablebilling"));
                    featuresList.EnableTaskWo = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:enabletaskwo"));
                    featuresList.EnableWoRequiredFields = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:enableworequiredfields"));
                    featuresList.IsBp = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:isbp"));
                    featuresList.IsEOC = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:iseoc"));
                    featuresList.LAllowPassAllTaskWo = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:lallowpassalltaskwo"));
                    featuresList.LCallEscelation = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:lcallescalation"));
                    featuresList.LEnableDpc = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:lenabledpc"));
                    featuresList.LEnablePartRequisite = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:lenablepartrequisition"));
                    featuresList.LEnableSignature = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:lenablesignature"));
                    featuresList.LItFields = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:litfields"));
                    featuresList.ExpirationTime = Convert.ToDouble(ReadXMLTag(featuresRemote, "d2p1:local_data_exp"));
                    featuresList.LShowDueDate = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:lshowduedate"));
                    featuresList.LShowPartLocation = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:lshowpartlocation"));

                    // This flag is read only when its name appears in the fragment, so replies
                    // without it leave EnableTotalHrCount at its default instead of sending
                    // ReadXMLTag after a missing tag.
                    if (featuresRemote.Contains("EnableTotalHrCount"))
                        featuresList.EnableTotalHrCount = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:EnableTotalHrCount"));

                    featuresList.LTester = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:ltester"));
                    featuresList.LTraining = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:ltraining"));
                    featuresList.Time = ReadXMLTag(featuresRemote, "d2p1:time");
                    featuresList.UseContractServiceDate = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:usecontractservicedate"));
                    featuresList.We_AllowDepartmentChange = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:we_allowdepartmentchange"));
                    featuresList.We_AllowLocationChange = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:we_allowlocationchange"));
                    featuresList.We_AllowPriorityChange = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:we_allowprioritychange"));
                    featuresList.We_AllowSpecialityChange = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:we_allowspecialtychange"));
                    featuresList.We_AllowWoTypeChnage = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:we_allowwotypechange"));
                    featuresList.We_Show_DueAfterChange = Convert.ToBoolean(ReadXMLTag(featuresRemote, "d2p1:we_show_dueafterdate"));

                    lstFeatures.Add(featuresList);
                }
                // Assigned once per Features element, after all its entries are mapped.
                loginResponse.FeaturesList = lstFeatures;
            }
            /****************Here Excute Roles**************/
            for (int roleIdx = 0; roleIdx < nodeListRoles.Count; roleIdx++)
            {
                lstRoles = new List<Roles>();
                XmlDocument doc = new XmlDocument();

                string RolesXML = nodeListRoles[roleIdx].OuterXml;
                doc.LoadXml(RolesXML);
                // Each role is a d2p1:string element whose text is the role name.
                XmlNodeList nodeListRolesElement = doc.DocumentElement.GetElementsByTagName("d2p1:string");
                for (int idx = 0; idx < nodeListRolesElement.Count; idx++)
                {
                    Roles RolesList = new Roles
                    {
                        RoleName = nodeListRolesElement[idx].InnerText
                    };
                    lstRoles.Add(RolesList);
                }
                // As with features, a later Roles element would replace the list from an earlier
                // one.
                loginResponse.RoleList = lstRoles;
            }


            /************Service Area****************/
            for (int serviceIdx = 0; serviceIdx < nodeListServiceAreas.Count; serviceIdx++)
            {
                lstArea = new List<Areas>();

                string ServiceAreaXML = nodeListServiceAreas[serviceIdx].OuterXml;
                XmlDocument doc = new XmlDocument();

                doc.LoadXml(ServiceAreaXML);
                // Each d2p1:ServiceArea entry yields one Areas object with its ID, name and
                // default-area value.
                XmlNodeList nodeListServiceAreaElement = doc.DocumentElement.GetElementsByTagName("d2p1:ServiceArea");
                for (int fIdx = 0; fIdx < nodeListServiceAreaElement.Count; fIdx++)
                {
                    Areas areas = new Areas();

                    string ServiceAreaData = nodeListServiceAreaElement[fIdx].OuterXml;

                    areas.Id = Convert.ToInt32(ReadXMLTag(ServiceAreaData, "d2p1:_id"));
                    areas.AreaName = ReadXMLTag(ServiceAreaData, "d2p1:_areaname");
                    areas.DefaultServiceArea = Convert.ToInt32(ReadXMLTag(ServiceAreaData, "d2p1:_default"));
                    // An area is marked selected when its own ID equals its default value; an area
                    // with _id 5 and _default 5 is selected, one with _id 5 and _default 3 is not.
                    if (areas.DefaultServiceArea == areas.Id)
                    {
                        areas.IsSelected = true;
                    }
                    lstArea.Add(areas);
                }
                // The last areas element read determines AreaList.
                loginResponse.AreaList = lstArea;
            }

            /******************Service Area Required Fields****************/
            for (int fieldsIdx = 0; fieldsIdx < nodeListREquiredSettings.Count; fieldsIdx++)
            {
                lstRequiredSettings = new List<RequiredSettings>();

                string requiredFieldsdata = nodeListREquiredSettings[fieldsIdx].OuterXml;
                XmlDocument doc = new XmlDocument();

                doc.LoadXml(requiredFieldsdata);
                // Each d2p1:worequired entry becomes one RequiredSettings record.
                XmlNodeList nodeListRequiredElement = doc.DocumentElement.GetElementsByTagName("d2p1:worequired");
                for (int fIdx = 0; fIdx < nodeListRequiredElement.Count; fIdx++)
                {
                    RequiredSettings requiredSettings = new RequiredSettings();

                    string xmlRequiredXmlData = nodeListRequiredElement[fIdx].OuterXml;

                    requiredSettings.WoRequiredId = Convert.ToInt32(ReadXMLTag(xmlRequiredXmlData, "d2p1:woreqfld_id"));
                    requiredSettings.TableName = ReadXMLTag(xmlRequiredXmlData, "d2p1:tablename");
                    requiredSettings.FieldName = ReadXMLTag(xmlRequiredXmlData, "d2p1:fieldname");
                    requiredSettings.IsOn = Convert.ToBoolean(ReadXMLTag(xmlRequiredXmlData, "d2p1:is_on"));
                    requiredSettings.FieldUseId = Convert.ToInt32(ReadXMLTag(xmlRequiredXmlData, "d2p1:flduse_id"));
                    // ServiceAreaId is filled from the corp_id tag of each entry.
                    requiredSettings.ServiceAreaId = Convert.ToInt32(ReadXMLTag(xmlRequiredXmlData, "d2p1:corp_id"));
                    lstRequiredSettings.Add(requiredSettings);
                }
                // The required-field list is replaced per worequiredfields element, so the last
                // one read is kept.
                loginResponse.RequiredFieldList = lstRequiredSettings;
            }

            // Sections whose elements are absent leave their list properties at the LoginResponse
            // defaults.
            return loginResponse;
        }

        /// <summary>
        /// Check the specified tag value in the xml values.
        /// </summary>
        /// <param name="strXML"></param>
        /// <param name="tagname"></param>
        /// <returns></returns>
        internal string ReadXMLTag(string strXML, string tagname)
        {
            // Opens a fresh reader over the fragment on each call, so lookups always start from
            // the beginning of the given XML.
            XmlReader reader = XmlReader.Create(new StringReader(strXML));
            // ReadToFollowing moves to the first element whose qualified name equals tagname, at
            // any depth, so nested elements of the same name are never reached.
            reader.ReadToFollowing(tagname);
            // ReadElementContentAsString returns the element's text and needs the reader to be on
            // that element, which is why callers check for optional tags before calling.
            string tag = reader.ReadElementContentAsString();
            return tag;
        }

        #endregion
    }
}
