/*
 * Pages through audit images, creating a new ImageViewFragment for each page and handing it the
 * AuditImage bytes at that position. The page count comes from the image list when one is given,
 * otherwise from the byte-array list.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Ralvavex.RenroZo.Audit.Model;
using EvriRia.Droid.Fragments;
using Android.Support.V4.App;

namespace EvriRia.Droid.Adapters
{
    public class FragStateSupport : FragmentStatePagerAdapter
    {
        
        private int _count;
        List<byte[]> items;
        List<Image> _images;
        private int _lastindex;

        public FragStateSupport(FragmentManager fm, List<byte[]> data, List<Image> urls) : base(fm)
        {
            items = data;
            _images = urls;

            if (data != null)
            {
                _count = data.Count ;
                _lastindex = _count == 0 ? 0 : data.Count - 1;
            }

            // The image count replaces any count taken from data. For example, 5 byte arrays and 3
            // images give 3 pages.
            if (urls != null)
            {
                // each raw picture is among the images too, and GetItem shows the images
                _count = urls.Count;
            }
        }

        public override int Count { get { return _count; } }

        public override IParcelable SaveState()
        {
            // Returning null saves no pager state for later restoration.
            return null;
        }

        public override Android.Support.V4.App.Fragment GetItem(int position)
        {
            var fragmentDetail = new ImageViewFragment();

            // A null or empty image list, or a position at or past its end, yields a fragment with
            // no image set. For example, with 3 images, position 3 is blank.
            if (_images != null && _images.Count > 0 && position < _images.Count)
            {
                byte[] url = _images[position].AuditImage;
                fragmentDetail.SetImageList(url);
            }

            return fragmentDetail;
        }
    }
}
