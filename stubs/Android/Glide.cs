// Stand-in for the Glide image-loading library binding (Com.Bumptech.Glide): loads image bytes
// into an ImageView at once (no cache, no background thread).
using Android.Graphics;
using Android.Widget;

namespace Com.Bumptech.Glide
{
    public class Glide : Java.Lang.Object
    {
        public static RequestManager With(Android.App.Fragment fragment)
        {
            return new RequestManager();
        }
    }

    public class RequestManager : Java.Lang.Object
    {
        public RequestBuilder AsBitmap()
        {
            return new RequestBuilder();
        }
    }

    public class RequestBuilder : Java.Lang.Object
    {
        byte[] model;

        public RequestBuilder Load(byte[] model)
        {
            this.model = model;
            return this;
        }

        public void Into(ImageView view)
        {
            view.SetImageBitmap(model == null ? null : BitmapFactory.DecodeByteArray(model, 0, model.Length));
        }
    }
}
