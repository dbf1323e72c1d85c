// Stands in for Mono.Android's Android.Webkit namespace: a WebView that fetches its pages over
// HTTP (off the UI thread, cookies kept) and reports them to the app's WebViewClient on the UI
// thread. There is no script engine: EvaluateJavascript answers with the page's HTML as a JSON
// string, which is what the app's one script (returning the document's HTML) yields.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.Webkit
{
    public interface IValueCallback : IJavaObject
    {
        void OnReceiveValue(Java.Lang.Object value);
    }

    public interface IWebResourceRequest : IJavaObject
    {
        Android.Net.Uri Url { get; }
    }

    sealed class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
    {
        public WebResourceRequest(string url) { Url = Android.Net.Uri.Parse(url); }
        public Android.Net.Uri Url { get; }
    }

    public abstract class WebResourceError : Java.Lang.Object
    {
        public abstract string Description { get; }
    }

    sealed class NetworkError : WebResourceError
    {
        readonly string description;
        public NetworkError(string description) { this.description = description; }
        public override string Description => description;
    }

    public class WebResourceResponse : Java.Lang.Object
    {
        public WebResourceResponse(int statusCode, string reasonPhrase) { StatusCode = statusCode; ReasonPhrase = reasonPhrase; }
        public int StatusCode { get; }
        public string ReasonPhrase { get; }
    }

    public abstract class ClientCertRequest : Java.Lang.Object
    {
        public abstract void Cancel();
    }

    public class JsResult : Java.Lang.Object
    {
        /// <summary>
        /// Empty body: nothing is notified, unlike Android, which reports the confirmation to the
        /// page's script.
        /// </summary>
        public void Confirm() { }
    }

    public abstract class WebSettings : Java.Lang.Object
    {
        /// <summary>
        /// Stored only: with no script engine, turning it on or off changes nothing, unlike
        /// Android, where scripts run only while it is true.
        /// </summary>
        public bool JavaScriptEnabled { get; set; }
    }

    sealed class Settings : WebSettings { }

    public class WebBackForwardList : Java.Lang.Object
    {
        internal WebBackForwardList(int size) { Size = size; }
        public int Size { get; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon) { }
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error) { }
        public virtual void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse) { }
        public virtual void OnReceivedLoginRequest(WebView view, string realm, string account, string args) { }
        public virtual void OnReceivedClientCertRequest(WebView view, ClientCertRequest request) => request.Cancel();
    }

    public class WebChromeClient : Java.Lang.Object
    {
        public virtual bool OnJsAlert(WebView view, string url, string message, JsResult result) => false;
    }

    public class WebView : ViewGroup
    {
        static readonly CookieContainer cookies = new CookieContainer();
        static readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = cookies, AllowAutoRedirect = true });
        readonly List<string> history = new List<string>();
        WebViewClient client = new WebViewClient();
        int loads;

        public WebView(Context context, Android.Util.IAttributeSet attrs) : base(context) { }

        public WebSettings Settings { get; } = new Settings();
        public string Url { get; private set; }

        /// <summary>The HTML of the page shown.</summary>
        public string Html { get; private set; }

        public void SetWebViewClient(WebViewClient client) => this.client = client ?? new WebViewClient();
        public bool CanGoBack() => history.Count > 1;

        public void GoBack()
        {
            if (!CanGoBack())
                return;
            history.RemoveAt(history.Count - 1);
            var url = history[history.Count - 1];
            history.RemoveAt(history.Count - 1);
            LoadUrl(url);
        }


        /// <summary>Fetches the page off the UI thread; the client hears of the result on the UI thread.</summary>
        public void LoadUrl(string url)
        {
            int load = ++loads;
            Url = url;
            history.Add(url);
            client.OnPageStarted(this, url, null);
            System.Threading.Tasks.Task.Run(async () =>
            {
                string html = "", error = null;
                int status = 200;
                string reason = null;
                try
                {
                    using (var response = await http.GetAsync(url))
                    {
                        status = (int)response.StatusCode;
                        reason = response.ReasonPhrase;
                        html = await response.Content.ReadAsStringAsync();
                        url = response.RequestMessage.RequestUri.ToString();
                    }
                }
                catch (Exception ex)
                {
                    // The client gets only this exception text, not an Android error code, since
                    // NetworkError supplies just a description.
                    error = ex.GetBaseException().Message;
                }
                AndroidSystem.Post(() =>
                {
                    if (load != loads)
                        return;
                    Url = url;
                    Html = html;
                    if (error != null)
                        client.OnReceivedError(this, new WebResourceRequest(url), new NetworkError(error));
                    else if (status >= 400)
                        client.OnReceivedHttpError(this, new WebResourceRequest(url), new WebResourceResponse(status, reason));
                    client.OnPageFinished(this, url);
                });
            });
        }

        /// <summary>A navigation the page itself starts (a link or a submitted form): the client may take it over.</summary>
        public void Navigate(string url)
        {
            if (Url != null)
                url = new Uri(new Uri(Url), url).ToString();
            if (!client.ShouldOverrideUrlLoading(this, url))
                LoadUrl(url);
        }

        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            var html = Html ?? "";
            var json = "\"" + html.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t").Replace("<", "\\u003C") + "\"";
            AndroidSystem.Post(() => resultCallback?.OnReceiveValue(new Java.Lang.String(json)));
        }

        public WebBackForwardList SaveState(Bundle outState)
        {
            outState.PutStringArray("WEBVIEW_CHROMIUM_STATE", history.ToArray());
            return new WebBackForwardList(history.Count);
        }

        public WebBackForwardList RestoreState(Bundle inState)
        {
            var saved = inState?.GetStringArray("WEBVIEW_CHROMIUM_STATE");
            if (saved == null || saved.Length == 0)
                return null;
            history.Clear();
            history.AddRange(saved);
            history.RemoveAt(history.Count - 1);
            LoadUrl(saved[saved.Length - 1]);
            return new WebBackForwardList(history.Count);
        }
    }
}
