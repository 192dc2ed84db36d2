/*
 * Hosts the questionnaire layout in the audit's page flow; its handlers move the shared ViewPager
 * member and call InvokeHideSubmit on the view model after each move or key press.
 */
using System;
using Android.Views;
using Android.OS;
using EvriRia.Core.ViewModels;

namespace EvriRia.Droid.Fragments
{
    [Android.Runtime.Register("evriria.droid.fragments.QuestionnaireFragment")]
    public class QuestionnaireFragment : BaseFragment
    {
        private void Grid_OnKeyDown(Keycode arg1, KeyEvent arg2)
        {
        }

        protected override int FragmentId
        {
            get { return Resource.Layout.fragmentquestionnaire; }
        }

        public override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);
        }



        public override string UniqueImmutableCacheTag
        {
            get { return GetHashCode().ToString(); }
        }


        private void clickNext(object sender, EventArgs e)
        {
            ViewPager.CurrentItem = ViewPager.CurrentItem + 1;
            ((AuditEventViewModel) ViewModel).InvokeHideSubmit();

        }

        /// <summary>
        /// Steps back one page and, when HideScan is set, one more, skipping the page before; from
        /// page 3 with HideScan true it lands on page 1.
        /// </summary>
        private void clickPrev(object sender, EventArgs e)
        {
            ViewPager.CurrentItem = ViewPager.CurrentItem - 1;

            if (HideScan)
            {
                ViewPager.CurrentItem = ViewPager.CurrentItem - 1;
            }

            ((AuditEventViewModel) ViewModel).InvokeHideSubmit();

        }

        /// <summary>
        /// Every key event on the grid calls InvokeHideSubmit, not only particular keys.
        /// </summary>
        private void Grid_KeyPress(object sender, View.KeyEventArgs e)
        {
            ((AuditEventViewModel) ViewModel).InvokeHideSubmit();
        }
    }
}
