/*
 * Extends the standard tab listener, which switches the pager, and updates the surrounding action
 * buttons on each tab change. Every selection first calls the view model's InvokeHideSubmit, then
 * sets the indicator colour. It then shows the barcode button only on the SCAN tab and the camera
 * and gallery buttons only on the fourth tab. Last, it shows the submit button unless
 * BaseFragment.HideSubmit is set.
 */
using System;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Widget;
using EvriRia.Core.ViewModels;
using Android.Views;
using Android.Graphics;



namespace EvriRia.Droid.Fragments
{
    public class TabListener : TabLayout.ViewPagerOnTabSelectedListener
    {
        private ImageView barcodebutton;
        private ImageView camerabutton;
        private ImageView GaleryButton;
        private ImageView submitbutton;
        private View _view;
        private ViewPager _pager;
        private TabLayout _layout;
        private AuditEventViewModel _vm;
        public TabListener(ViewPager pager, View view, TabLayout layout, AuditEventViewModel vm) : base(pager)
        {
            _view = view;
            _pager = pager;
            _layout = layout;
            _vm = vm;
        }

        public override void OnTabSelected(TabLayout.Tab tab)
        {
            // The base call moves the pager to the selected tab before the buttons are adjusted.
            base.OnTabSelected(tab);
            _vm.InvokeHideSubmit();
            // A tab with an empty title gets a black indicator; every titled tab gets white.
            if (tab.Text.Equals(""))
            {
                _layout.SetSelectedTabIndicatorColor((int)Color.Black);

            }
            else
            {
                _layout.SetSelectedTabIndicatorColor((int)Color.White);
            }

            // The buttons are looked up again on each selection from the view passed to the
            // constructor, so they must exist in that view.
            camerabutton = _view.FindViewById<ImageView>(Resource.Id.captureFromCamera);
            barcodebutton = _view.FindViewById<ImageView>(Resource.Id.barcodebutton);
            GaleryButton = _view.FindViewById<ImageView>(Resource.Id.captureFromGallery);
            submitbutton = _view.FindViewById<ImageView>(Resource.Id.seekaceptaudit);

            if (tab.Text == "SCAN")
            {
                barcodebutton.Visibility = ViewStates.Visible;
            }
            else
            {
                barcodebutton.Visibility = ViewStates.Invisible;
            }

            // Position 3 is the fourth tab, counting from zero.
            if (tab.Position == 3)
            {
                camerabutton.Visibility = ViewStates.Visible;
                GaleryButton.Visibility = ViewStates.Visible;
            }
            else
            {
                camerabutton.Visibility = ViewStates.Invisible;
                GaleryButton.Visibility = ViewStates.Invisible;
            }

            // The shared static flag is read after InvokeHideSubmit has run for this selection.
            if (BaseFragment.HideSubmit == true)
            {
                submitbutton.Visibility = ViewStates.Invisible;
            }
            else
            {
                submitbutton.Visibility = ViewStates.Visible;
            }


        }

    }
}
