/*
 * Keeps a list of images' Selected flags in step with the pager page the user lands on and records
 * the current page index. Exactly one image is marked selected after an in-range selection.
 */
using System.Collections.Generic;
using Android.Support.V4.View;using Ralvavex.RenroZo.Audit.Model;using System.Linq;
namespace EvriRia.Droid.Fragments
{
    public class ImagePagerListner : ViewPager.SimpleOnPageChangeListener
    {
        public ImagePagerListner(List<Image> images)
        {
            _images = images;
        }

        public override void OnPageSelected(int position)
        {
            if (position > _images.Count - 1)
            {
                // An out-of-range position steps back one page at a time; with 3 images, position
                // 3 recurses with 2 and marks image 2 selected.
                OnPageSelected(position - 1);
                currentPage = position - 1;

                return;
            }
            // Every image is cleared first, so only the one at this position stays selected.
            _images.ForEach(x => { x.Selected = false;});
            _images[position].Selected = true;
            currentPage = position;
        }

        int currentPage;
        readonly List<Image> _images = new List<Image>();

        public int GetCurrentPage => currentPage;

    }
}
