/*
 * Wraps WebView's EvaluateJavascript callback in a Task: each instance completes its task once,
 * with the string form of the returned value, which the sign-in web client awaits.
 */
using System;
using Android.Webkit;
using System.Threading.Tasks;

namespace TALRIVIA.Droid.TALRIVIA.Classes
{
    public class JavaScriptResult : Java.Lang.Object, IValueCallback
    {
        private TaskCompletionSource<string> _completionSource;

        public Task<string> JsResult => _completionSource.Task;

        public JavaScriptResult()
        {
            _completionSource = new TaskCompletionSource<string>();
        }

        #region IValueCallback implementation

        public void OnReceiveValue(Java.Lang.Object value)
        {
            _completionSource.SetResult(value.ToString());
        }

        #endregion
    }
}
