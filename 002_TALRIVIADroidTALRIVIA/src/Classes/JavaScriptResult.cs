using TALRIVIA.Common;
using System;
using System.Threading.Tasks;
using TALRIVIA.Droid.TALRIVIA.Activities;
using Android.Webkit;
using Newtonsoft.Json;
using Java.Lang;

namespace TALRIVIA.Droid.TALRIVIA.Classes
{
    /// <summary>
    /// Bridges an IValueCallback to a Task. The task completes once, on the first callback.
    /// </summary>
    class JavaScriptResult : Java.Lang.Object, IValueCallback
    {
        TaskCompletionSource<string> source;

        public Task<string> JsResult
        {
            get { return source.Task; }
        }

        public JavaScriptResult()
        {
            source = new TaskCompletionSource<string>();
        }

        LoginADFSActivity loginADFSActivity;
        public JavaScriptResult(LoginADFSActivity loginADFSActivity) : this()
        {
            this.loginADFSActivity = loginADFSActivity;
        }


        public void OnReceiveValue(Java.Lang.Object value)
        {
            try
            {
                string result = string.Empty;
                string r = ((Java.Lang.String)value).ToString();
                // The value is a JSON string literal. Deserializing strips the quotes and escapes,
                // so "\"ok\"" becomes ok.
                string newJSONResult = Newtonsoft.Json.JsonConvert.DeserializeObject<string>(r);

                source.TrySetResult(newJSONResult);
            }
            catch (System.Exception ex)
            {
                // The awaiting caller runs in an async void page callback, so it gets an empty
                // result, which it skips, rather than an exception that would end the app.
                global::TALRIVIA.Common.Constants.PrintErrorMessage(ex);
                source.TrySetResult(string.Empty);
            }


        }
    }
}
