/*
 * Collects scanned values, either typed into Actualresult and confirmed with the Done key or read
 * with the ZXing camera scanner, keeps the five newest, and asks the user to confirm each one
 * before opening DisplayFragment with the view model and that value. Text entered in Scanserach
 * goes to the view model's OnScan command and starts Listtimer, which waits for the view model to
 * hold details before revealing the result layout and button. The other timer copies ScanLabelText
 * into the search hint.
 */
using Android.Widget;
using EvriRia.Core.ViewModels;
using EvriRia.Droid.BarCode_Reader;
using EvriRia.Droid.InputFilters;
using EvriRia.Droid.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using Refractored.Fab;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Android.Views.InputMethods;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Support.V7.Widget;

namespace EvriRia.Droid.Fragments
{
    [Android.Runtime.Register("evriria.droid.fragments.ScanDataFragment")]
    public class ScanDataFragment : BaseFragment
    {
        protected EditText Scanresult;
        protected EditText Scanserach;
        protected EditText Actualresult;
        protected ImageButton Imageesult;
        protected ImageButton AddImage;
        protected ImageButton SubmitImage;
        protected CheckBox CheckBoxImg;
        protected MvvmCross.Binding.Droid.Views.MvxGridView GridView;
        protected LinearLayout LineaImageesult;
        protected Android.Support.V7.Widget.SearchView simpleSearchView;

        /// <summary>
        /// System.Timers timers raise Elapsed on a thread-pool thread, which is why both Elapsed
        /// handlers post their work with RunOnUiThread.
        /// </summary>
        protected Timer timer = new Timer();
        protected Timer Listtimer = new Timer();

        /// <summary>
        /// Scan history, newest first, capped at five by the two places that insert into it.
        /// </summary>
        protected List<string> scantext = new List<string>();

        View newview;
        FloatingActionButton fab;


        protected override int FragmentId
        {
            get { return Resource.Layout.fragmentscandata; }
        }

        private void SubmitImage_Click(object sender, EventArgs e)
        {
        }


        private void AddImage_Click(object sender, EventArgs e)
        {
            // Nothing is shown when the history is empty; otherwise each value gets its own line,
            // so ["B","A"] becomes "B\nA\n".
            if (scantext != null)
            {
                if (scantext.Count() > 0)
                {
                    var strmsg = "";
                    foreach (var item in scantext)
                    {
                        strmsg = strmsg + item + "\n";
                    }

                    AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                    builder.SetTitle("Scan Results");
                    builder.SetMessage(strmsg);
                    builder.SetPositiveButton("OK", delegate
                    {
                    });
                    builder.Show();
                }
            }
        }

        void Listtimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Activity.RunOnUiThread(() =>
            {
                var vm = (AuditEventViewModel) ViewModel;
                // Keeps polling until the view model has at least one detail; it then stops
                // whether or not the audit type enables item scanning, and reveals the result
                // layout and button only when it does.
                if (vm != null && vm.Details != null && vm.Details.Count > 0)
                {
                    if (vm._auditevent != null)
                    {
                        if (vm._auditevent.Type.ItemScanEnable)
                        {
                            LineaImageesult.Visibility = ViewStates.Visible;
                            fab.Visibility = ViewStates.Visible;
                            vm.ischeckbioxched = false;
                        }
                    }
                    Listtimer.Stop();
                }
            });
        }


        private void Actualresult_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done)
            {
                // Trimmed value shown in the dialog; the history takes it only when it is not
                // empty, but the dialog opens either way.
                var resu = Actualresult.Text.Trim();
                if (!String.IsNullOrEmpty(Actualresult.Text.Trim()))
                {
                    scantext.Insert(0, Actualresult.Text.Trim());

                    // Inserting at the front and dropping the last entry keeps the newest five:
                    // with five entries a sixth goes in at index 0 and the oldest, now at index 5,
                    // is removed.
                    if (scantext.Count > 5)
                    {
                        scantext.RemoveAt(scantext.Count - 1);
                    }
                }

                Activity.RunOnUiThread(() =>
                {
                    var vm = (AuditEventViewModel) ViewModel;

                    var builder = new AlertDialog.Builder(Activity);
                    builder.SetTitle("Do you want to continue with this scanned result?").SetMessage(resu);
                    builder.SetPositiveButton("Continue", delegate
                    {
                        // Continue opens DisplayFragment through the activity's fragment manager
                        // and passes the view model, so the dialog can append its Detail to it.
                        FragmentTransaction transaction = ((Activity) this.Activity).FragmentManager.BeginTransaction();
                        DisplayFragment fragment = DisplayFragment.NewInstance(new Bundle(), vm, Actualresult.Text.Trim());
                        fragment.Show(transaction, "DisplayFragment");
                    });
                    builder.SetNegativeButton("Cancel", delegate { });
                    builder.Show();
                });

            }
        }

        async void Imageesult_Click(object sender, EventArgs e)
        {
            // ZXing is initialised with the application before a scanner is created; a null result
            // is ignored, so no dialog appears.
            ZXing.Mobile.MobileBarcodeScanner.Initialize(Activity.Application);
            ZXing.Mobile.MobileBarcodeScannerBase scanner = new ZXing.Mobile.MobileBarcodeScanner();
            scanner.TopText = "Hold the camera up to the barcode\nAbout 6 inches away";
            scanner.BottomText = "Wait for the barcode to automatically scan!";

            var result = await scanner.Scan();
            if (result != null)
            {
                HandleScanResult(result);
            }
        }

        void HandleScanResult(ZXing.Result result)
        {
            // Same five-entry history rule as for typed values; a result with empty text stays out
            // of the history but is still offered in the dialog.
            if (!String.IsNullOrEmpty(result?.Text))
            {
                scantext.Insert(0, result?.Text);

                if (scantext.Count > 5)
                {
                    scantext.RemoveAt(scantext.Count - 1);
                }
            }


            Activity.RunOnUiThread(() =>
            {
                AuditEventViewModel vm = (AuditEventViewModel) ViewModel;
                var resu = result?.Text;

                var builder = new AlertDialog.Builder(Activity);
                builder.SetTitle("Do you want to continue with this scanned result?").SetMessage(resu);
                builder.SetPositiveButton("Continue", delegate
                {
                    FragmentTransaction transaction = ((Activity) this.Activity).FragmentManager.BeginTransaction();
                    DisplayFragment fragment = DisplayFragment.NewInstance(new Bundle(), vm, resu);
                    fragment.Show(transaction, "DisplayFragment");
                });
                builder.SetNegativeButton("Cancel", delegate { });
                builder.Show();
            });



        }

        void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Activity.RunOnUiThread(() =>
            {
                var vm = (AuditEventViewModel) ViewModel;
                if (vm != null)
                {
                    // Stops only after it has changed the hint; while the hint already equals
                    // ScanLabelText it keeps firing.
                    if (Scanserach.Hint != vm.ScanLabelText)
                    {
                        Scanserach.Hint = vm.ScanLabelText;
                        timer.Stop();
                    }
                }
            });
        }

        public void HideKeyPad(View pview)
        {
            // Hides the soft keyboard for the window that holds pview; 0 passes no extra flags.
            var imm = Android.App.Application.Context.GetSystemService(Context.InputMethodService) as InputMethodManager;
            imm.HideSoftInputFromWindow(pview.WindowToken, 0);
        }

        private void Scanserach_EditorAction(object sender, TextView.EditorActionEventArgs e)
        {
            if (e.ActionId == ImeAction.Done)
            {
                string value = Scanserach.Text;
                var vm = (AuditEventViewModel) ViewModel;

                // The hint is reset to the label, the typed text goes to OnScan, and Listtimer
                // then polls until Details is no longer empty.
                Scanserach.Hint = vm.ScanLabelText;
                vm.OnScan.Execute(value);


                Listtimer.Start();
            }
        }


        public override string UniqueImmutableCacheTag
        {
            get { return GetHashCode().ToString(); }
        }

        private static void ClickNext(object sender, EventArgs e)
        {
            ViewPager.CurrentItem = ViewPager.CurrentItem + 1;
        }

        private void clickPrev(object sender, EventArgs e)
        {
            ViewPager.CurrentItem = ViewPager.CurrentItem - 1;
        }

        private void HelpButton_Click(object sender, EventArgs args)
        {
            // Opens the help dialog through the activity's fragment manager under the tag
            // "HelpFragment".
            FragmentTransaction transaction = ((Activity) this.Activity).FragmentManager.BeginTransaction();
            new HelpFragment().Show(transaction, "HelpFragment");
        }

    }
}
