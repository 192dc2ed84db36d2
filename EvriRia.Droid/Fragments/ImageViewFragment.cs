/*
 * Displays one image from a byte array, downscaled for display. OnCreateView first decodes only
 * the image bounds, picks a power-of-two sample size against a 600 by 600 target, then decodes the
 * reduced bitmap into the ImageView. SetImageList must be called before the view is created, and
 * OnDestroyView clears the bitmap.
 */
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using MvvmCross.Droid.Support.V4;
using System;
using System.Text;
using Android.Graphics;

namespace EvriRia.Droid.Fragments
{
    public class ImageViewFragment : MvxFragment
    {
        private byte[] _itemData;
        private string _imageurl;

        private Bitmap myBitmap;

        private ImageView _ivImageView;
        WebView webimgview;
        public static ImageViewFragment NewInstance()
        {
            var frag = new ImageViewFragment();
            return frag;
        }

        /// <summary>
        /// Stores the raw encoded bytes that both decode passes read.
        /// </summary>
        public void SetImageList(byte[] intData)
        {
            _itemData = intData;
        }

        public void SetImageUrl(string url)
        {
            _imageurl = url;
        }

        /// <summary>
        /// Key under which _content survives instance-state save and restore; without a saved value
        /// it stays "???".
        /// </summary>
        private const string KeyContent = "TestFragment:Content";
        private string _content = "???";

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (savedInstanceState != null && savedInstanceState.ContainsKey(KeyContent))
            {
                _content = savedInstanceState.GetString(KeyContent);
            }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
            outState.PutString(KeyContent, _content);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.image_layout_view, container, false);
            _ivImageView = view.FindViewById<ImageView>(Resource.Id.ivImageView);
          
            var bitmapOptions = GetBitmapOptionsOfImage();
            // LoadScaledDownBitmapForDisplay returns null when decoding fails; using on null is
            // permitted, and the bitmap's managed wrapper is disposed after it is handed to the
            // view.
            using (Bitmap yourBitmap = LoadScaledDownBitmapForDisplay(bitmapOptions, 600, 600))
            {
                this._ivImageView.SetImageBitmap(yourBitmap);
            }

            return view;
        }

        /// <summary>
        /// Expects options already filled with OutWidth and OutHeight by GetBitmapOptionsOfImage.
        /// Any exception, including the null-reference thrown when no byte array was set, yields
        /// null instead of a bitmap.
        /// </summary>
        public Bitmap LoadScaledDownBitmapForDisplay(BitmapFactory.Options options, int reqWidth, int reqHeight)
        {
            try
            {
                // Calculate inSampleSize
                options.InSampleSize = CalculateInSampleSize(options, reqWidth, reqHeight);
                
                // Switched back off so this pass returns pixels rather than only dimensions.
                options.InJustDecodeBounds = false;
                return BitmapFactory.DecodeByteArray(_itemData, 0, _itemData.Length, options);

            }
            catch (Exception debug)
            {
                return null;
            }

        }

        /// <summary>
        /// Doubles the sample size while half of each dimension, divided by it, still exceeds the
        /// target. Example: 2400 by 1800 against 600 by 600 gives halves 1200 and 900; 1200/1 and
        /// 900/1 both exceed 600, so 2; 1200/2 is 600, not larger, so the result is 2, decoding
        /// about 1200 by 900.
        /// </summary>
        public static int CalculateInSampleSize(BitmapFactory.Options options, int reqWidth, int reqHeight)
        {
            // Raw height and width of image
            float height = options.OutHeight;
            float width = options.OutWidth;
            double inSampleSize = 1D;

            if (height > reqHeight || width > reqWidth)
            {
                int halfHeight = (int)(height / 2);
                int halfWidth = (int)(width / 2);

                // Calculate the largest inSampleSize value that is a power of 2 and keeps both
                // height and width larger than the requested height and width.
                while (halfHeight / inSampleSize > reqHeight && halfWidth / inSampleSize > reqWidth)
                {
                    inSampleSize *= 2;
                }
            }

            return (int)inSampleSize;
        }

        /// <summary>
        /// With InJustDecodeBounds true, DecodeByteArray allocates no pixels and only fills
        /// OutWidth and OutHeight; the returned bitmap is not used.
        /// </summary>
        public BitmapFactory.Options GetBitmapOptionsOfImage()
        {

            BitmapFactory.Options options = new BitmapFactory.Options();

            // Then decode bitmap with inJustDecodeBounds=true to check dimensions                
            options.InJustDecodeBounds = true;
            options.InPurgeable = true;

            if (_itemData != null)
            {
                var mybitmap = BitmapFactory.DecodeByteArray(_itemData, 0, _itemData.Length, options);
            }

            return options;
        }




        /// <summary>
        /// Detaching the bitmap and running a generation-1 collection lets its memory be reclaimed
        /// once the view is gone.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();

            if (this._ivImageView != null)
            {
                this._ivImageView.SetImageBitmap(null);
                System.GC.Collect(1);
            }
        }

    }
}
