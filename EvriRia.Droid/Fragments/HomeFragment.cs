/*
 * Presents the home screen with one grid for audit categories, one for survey categories, and
 * buttons that switch between them. Each click highlights its own button, records the chosen mode
 * in Settings and Config, toggles which grid is visible and calls HideorShow on the hosting
 * MainView. Timer_Elapsed moves to the UI thread and shows RelLayou only when the survey grid
 * holds a non-empty List of Category.
 */
using Android.OS;
using Android.Runtime;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using EvriRia.Core.ViewModels;
using EvriRia.Droid.Fragments;
using EvriRia.Droid.Activities;
using MvvmCross.Droid.Shared.Attributes;
using System;
using System.Collections.Generic;
using System.Timers;
using Android.Media;
using Android.Net;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using Ralvavex.RenroZo.Audit.Model;
using EvriRia.Core.Helpers;
using EvriRia.Core.Services;
using Android.App;

namespace EvriRia.Droid.Fragments
{
    [MvxFragment(typeof(EvriRia.Core.ViewModels.MainViewModel), Resource.Id.content_frame, true)]
    [Register("evriria.droid.fragments.HomeFragment")]
    public class HomeFragment : BaseFragment<HomeViewModel>
    {
        BindableProgress bindableProgress;

        MvxGridView grid, surygrid;
        public Action OnAudtiChnActivityStarted { get; set; }
        RelativeLayout RelLayou;
        Button myButton1;
        RelativeLayout relative_layout1;

        protected override int FragmentId
        {
            get { return Resource.Layout.HomeFragment; }
        }

        /// <summary>
        /// This tag is fixed rather than hash-based, so every instance of this fragment uses the
        /// same cache tag.
        /// </summary>
        public override string UniqueImmutableCacheTag
        {
            get
            {
                return "HomeFragment";
            }
        }


        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

        }

        protected System.Timers.Timer timer = new System.Timers.Timer();

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {                                  
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the view changes are
            // posted to the UI thread.
            this.Activity.RunOnUiThread(() =>
            {
                // A null source leaves the layout's visibility as it is.
                if (this.surygrid.ItemsSource != null)
                {
                    // Any other collection type makes the cast yield null, which hides the layout
                    // just as an empty list does.
                    List<Category> data = this.surygrid.ItemsSource as List<Category>;
                    if (data != null && data.Count > 0)
                    {
                        RelLayou.Visibility = ViewStates.Visible;                        
                    }
                    else
                    {
                        RelLayou.Visibility = ViewStates.Gone;                        
                    }
                }
            });

        }

        Button btnAudit, btnSurvey;

        private void Aduitbtn_Click(object sender, System.EventArgs e)
        {
            btnAudit.SetBackgroundColor(Color.Gray);
            btnSurvey.SetBackgroundColor(Color.Transparent);
            Settings.IsAudit = true;
            Settings.IsSurvey = false;
            grid.Visibility = ViewStates.Visible;
            Config.CategoryTypenName = "Audit";
            surygrid.Visibility = ViewStates.Gone;
            (this.Activity as MainView).HideorShow(true);
            // The callback is optional and runs only from the audit button; the survey handler has
            // no matching callback.
            if (OnAudtiChnActivityStarted != null)
                OnAudtiChnActivityStarted();
        }

        private void Sureybtn_Click(object sender, System.EventArgs e)
        {
            btnSurvey.SetBackgroundColor(Color.Gray);
            btnAudit.SetBackgroundColor(Color.Transparent);
            Settings.IsSurvey = true;
            Settings.IsAudit = false;
            grid.Visibility = ViewStates.Gone;
            surygrid.Visibility = ViewStates.Visible;
            Config.CategoryTypenName = "Survey";

            (this.Activity as MainView).HideorShow(false);
        }

    }
}
