/*
 * Image view that keeps the raw bytes assigned to it and decodes them straight into a displayed
 * bitmap.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EvriRia.Droid.Controls
{
   public class AuditImageView:ImageView
   {
       private byte[] _rawImage;

       public AuditImageView(Context context, IAttributeSet attr):base(context, attr)
	   {

	   }
       public byte[] RawImage
       {
           get
           {
               return _rawImage;
           }
           set
           {
               _rawImage = value;

               // A null assignment clears the stored bytes but leaves the currently shown bitmap
               // on screen.
               if (_rawImage == null)
                   return;

               Bitmap bitmap = BitmapFactory.DecodeByteArray(_rawImage, 0, _rawImage.Length);
               SetImageBitmap(bitmap);
           }
       }
   }
}
