/*
 * Dialog that shows one detail entry for a scanned material number and appends a new Detail to the
 * view model when closed with its back button. NewInstance puts the view model and material number
 * into fields. OnCreateView inflates the form, fills and locks the material field, and hides each
 * row whose visibility flag is false on the first existing detail. Btn_prev_Click dismisses the
 * dialog and builds a Detail from the field texts, taking kit number, order number and every
 * visibility flag from that same first detail, then adds it to the end of the list.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.OS;
using EvriRia.Core.ViewModels;
using EvriRia.Droid.InputFilters;
using EvriRia.Droid.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Droid.Views;
using Refractored.Fab;
using Android.Content;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Support.V7.Widget;
using Android.Widget;
using Ralvavex.RenroZo.Audit.Model;

namespace EvriRia.Droid.Fragments
{
    public class DisplayFragment : DialogFragment
    {

        /// <summary>
        /// Row containers, each hidden as a whole when its flag on the first detail is false.
        /// </summary>
        LinearLayout linerlayLic;
        EditText EditTextlic;
        LinearLayout linerlayMater;
        EditText EditTextmat;
        LinearLayout Linearmatdesc;
        EditText EditTextmatdesc;
        EditText EditTextorder;
        LinearLayout LinearLoc;
        LinearLayout LinearExpectedQty;
        LinearLayout LinearExpectedWeight;
        LinearLayout LinearActualWeight;
        LinearLayout LinearExpectedCartonType;
        LinearLayout LinearActualCartonType;
        LinearLayout LinearUom;
        LinearLayout LinearHawb;
        LinearLayout LinearWaveNumber;

        /// <summary>
        /// Text fields read back into the new Detail when the dialog is closed.
        /// </summary>
        EditText EditLoc;
        EditText EditExpectedqty;
        EditText EditExpWeight;
        EditText EditActWeight;
        EditText EditExptCarton;
        EditText EditActCarton;
        EditText EditTextUom;
        EditText EditTextHawb;
        EditText EditTextWave;


        /// <summary>
        /// Scanned material number, shown read-only in the material field.
        /// </summary>
        string metNum;


        Button btn_prev;


        /// <summary>
        /// Shared view model; the new Detail is added to its Details list, so the caller sees it
        /// without any result being returned.
        /// </summary>
        AuditEventViewModel AuditEventViewModel;

        /// <summary>
        /// Only Arguments carries the bundle; the view model and material number are set in fields
        /// on this instance alone, and the bundle does not carry them.
        /// </summary>
        public static DisplayFragment NewInstance(Bundle bundle, AuditEventViewModel aAuditEventViewModel,
            String aMetrialNum)
        {
            DisplayFragment fragment = new DisplayFragment();
            fragment.Arguments = bundle;
            fragment.AuditEventViewModel = aAuditEventViewModel;
            fragment.metNum = aMetrialNum;
            return fragment;

        }

        /// <summary>
        /// Despite its name this returns and creates nothing: it only swaps the view model on a
        /// fragment that already exists.
        /// </summary>
        public static void NewInstance(DisplayFragment fragment, AuditEventViewModel aAuditEventViewModel
        )
        {
            fragment.AuditEventViewModel = aAuditEventViewModel;

        }



        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container,
            Bundle savedInstanceState)
        {
            // Inflated without attaching to container, because the dialog fragment adds the view
            // itself.
            View view = inflater.Inflate(Resource.Layout.displayItem, container, false);

            linerlayLic = view.FindViewById<LinearLayout>(Resource.Id.linerlayLic);
            linerlayMater = view.FindViewById<LinearLayout>(Resource.Id.linerlayMater);
            Linearmatdesc = view.FindViewById<LinearLayout>(Resource.Id.linerlayMaterdesc);
            LinearLoc = view.FindViewById<LinearLayout>(Resource.Id.linerlayLoc);
            LinearExpectedQty = view.FindViewById<LinearLayout>(Resource.Id.linerlayExpectedQty);
            LinearExpectedWeight = view.FindViewById<LinearLayout>(Resource.Id.linerlayExpectedWeight);
            LinearActualWeight = view.FindViewById<LinearLayout>(Resource.Id.linerlayActualWeight);
            LinearExpectedCartonType = view.FindViewById<LinearLayout>(Resource.Id.linerlayExpectedCartonType);
            LinearActualCartonType = view.FindViewById<LinearLayout>(Resource.Id.linerlayActualCartonType);
            LinearUom = view.FindViewById<LinearLayout>(Resource.Id.linerlayUom);
            LinearHawb = view.FindViewById<LinearLayout>(Resource.Id.linerlayHawb);
            LinearWaveNumber = view.FindViewById<LinearLayout>(Resource.Id.linerlayWaveNumber);


            EditTextlic = view.FindViewById<EditText>(Resource.Id.editTextLic);
            EditTextmat = view.FindViewById<EditText>(Resource.Id.editTextMat);
            EditTextmatdesc = view.FindViewById<EditText>(Resource.Id.editTextMatdesc);
            EditLoc = view.FindViewById<EditText>(Resource.Id.editTextLoc);
            EditExpectedqty = view.FindViewById<EditText>(Resource.Id.editTextExpectedQty);
            EditExpWeight = view.FindViewById<EditText>(Resource.Id.editTextExpectedWeight);
            EditActWeight = view.FindViewById<EditText>(Resource.Id.editTextActualWeight);
            EditExptCarton = view.FindViewById<EditText>(Resource.Id.editTextExpectedCartonType);
            EditActCarton = view.FindViewById<EditText>(Resource.Id.editTextActualCartonType);
            EditTextUom = view.FindViewById<EditText>(Resource.Id.editTextUom);
            EditTextHawb = view.FindViewById<EditText>(Resource.Id.editTextHawb);
            EditTextWave = view.FindViewById<EditText>(Resource.Id.editTextWaveNumber);

            // The material number comes from the scan and cannot be edited here, so the stored
            // Material matches the scanned value.
            EditTextmat.Text = metNum;
            EditTextmat.Enabled = false;

            // Null when there is no view model; it is only indexed below after the null and Count
            // checks pass.
            IList<Detail> detailList = this.AuditEventViewModel?.Details;

            btn_prev = view.FindViewById<Button>(Resource.Id.btn_prev);
            btn_prev.Click += Btn_prev_Click;

            // With no view model, a null list or an empty list, every row keeps the visibility set
            // in the layout.
            if (this.AuditEventViewModel != null)
            {
                if (this.AuditEventViewModel.Details != null)
                {
                    if (this.AuditEventViewModel.Details.Count > 0)
                    {
                        // Only the first detail decides which rows show, and Gone removes a row
                        // from the layout instead of leaving a blank space; a first detail with
                        // IsHAWBVisible false and all other flags true hides only the HAWB row.
                        if (!detailList[0].IsLicensePlateVisible)
                        {
                            linerlayLic.Visibility = ViewStates.Gone;
                        }
                        if (!detailList[0].IsMaterialVisible)
                        {
                            linerlayMater.Visibility = ViewStates.Gone;
                        }
                        if (!detailList[0].IsMaterialDescVisible)
                        {
                            Linearmatdesc.Visibility = ViewStates.Gone;
                        }
                        if (!detailList[0].IsLocationVisible)
                        {
                            LinearLoc.Visibility = ViewStates.Gone;
                        }

                        if (!detailList[0].IsExpectedQtyVisible)
                        {
                            LinearExpectedQty.Visibility = ViewStates.Gone;
                        }

                        if (!detailList[0].IsExpectedWeightVisible)
                        {
                            LinearExpectedWeight.Visibility = ViewStates.Gone;
                        }

                        if (!detailList[0].IsActualWeightVisible)
                        {
                            LinearActualWeight.Visibility = ViewStates.Gone;
                        }

                        if (!detailList[0].IsExpectedCartonTypeVisible)
                        {
                            LinearExpectedCartonType.Visibility = ViewStates.Gone;
                        }
                        if (!detailList[0].IsActualCartonTypeVisible)
                        {
                            LinearActualCartonType.Visibility = ViewStates.Gone;
                        }
                        if (!detailList[0].IsUOMVisible)
                        {
                            LinearUom.Visibility = ViewStates.Gone;
                        }
                        if (!detailList[0].IsHAWBVisible)
                        {
                            LinearHawb.Visibility = ViewStates.Gone;
                        }
                        if (!detailList[0].IsWaveNumberVisible)
                        {
                            LinearWaveNumber.Visibility = ViewStates.Gone;
                        }


                    }
                }
            }

            return view;
        }

        private void Btn_prev_Click(object sender, EventArgs e)
        {
            // Dismissed before the Detail is built; the field values are still read from the views
            // afterwards.
            Dismiss();
            if (this.AuditEventViewModel != null)
            {


                var detailobj = new Detail();
                detailobj.LicensePlate = EditTextlic.Text;
                detailobj.Material = EditTextmat.Text;
                detailobj.MaterialDesc = EditTextmatdesc.Text;
                detailobj.Location = EditLoc.Text;
                // Each new entry counts as a single unit; no quantity field feeds it.
                detailobj.ActualQty = 1;
                // An empty numeric field leaves the Detail's default value; otherwise
                // Convert.ToDecimal parses with the current culture, so "12.5" gives 12.5 where
                // '.' is the decimal separator, and text that is not a number throws
                // FormatException.
                if (!String.IsNullOrEmpty(EditExpectedqty.Text))
                {
                    detailobj.ExpectedQty = Convert.ToDecimal(EditExpectedqty.Text);
                }
                if (!String.IsNullOrEmpty(EditExpWeight.Text))
                {
                    detailobj.ExpectedWeight = Convert.ToDecimal(EditExpWeight.Text);
                }
                // Text is copied even from hidden rows, so a hidden field contributes whatever it
                // holds, usually an empty string.
                detailobj.ExpectedCartonType = EditExptCarton.Text;
                if (!String.IsNullOrEmpty(EditActWeight.Text))
                {
                    detailobj.ActualWeight = Convert.ToDecimal(EditActWeight.Text);
                }
                detailobj.ActualCartonType = EditActCarton.Text;
                detailobj.HAWB = EditTextHawb.Text;
                detailobj.UOM = EditTextUom.Text;
                detailobj.WaveNumber = EditTextWave.Text;
                // Kit and order number have no field in this dialog, so they and all visibility
                // flags are copied from Details[0]; this relies on Details holding at least one
                // entry.
                detailobj.KitNumber = this.AuditEventViewModel.Details[0].KitNumber;
                detailobj.IsKitNumberVisible = this.AuditEventViewModel.Details[0].IsKitNumberVisible;
                detailobj.OrderNumber = this.AuditEventViewModel.Details[0].OrderNumber;
                detailobj.IsOrderNumberVisible = this.AuditEventViewModel.Details[0].IsOrderNumberVisible;
                detailobj.IsLicensePlateVisible = this.AuditEventViewModel.Details[0].IsLicensePlateVisible;
                detailobj.IsMaterialVisible = this.AuditEventViewModel.Details[0].IsMaterialVisible;
                detailobj.IsMaterialDescVisible = this.AuditEventViewModel.Details[0].IsMaterialDescVisible;
                detailobj.IsActualQtyVisible = this.AuditEventViewModel.Details[0].IsActualQtyVisible;
                detailobj.IsExpectedQtyVisible = this.AuditEventViewModel.Details[0].IsExpectedQtyVisible;
                detailobj.IsExpectedWeightVisible = this.AuditEventViewModel.Details[0].IsExpectedWeightVisible;
                detailobj.IsActualWeightVisible = this.AuditEventViewModel.Details[0].IsActualWeightVisible;
                detailobj.IsExpectedCartonTypeVisible = this.AuditEventViewModel.Details[0].IsExpectedCartonTypeVisible;
                detailobj.IsActualCartonTypeVisible = this.AuditEventViewModel.Details[0].IsActualCartonTypeVisible;
                detailobj.IsUOMVisible = this.AuditEventViewModel.Details[0].IsUOMVisible;
                detailobj.IsHAWBVisible = this.AuditEventViewModel.Details[0].IsHAWBVisible;
                detailobj.IsWaveNumberVisible = this.AuditEventViewModel.Details[0].IsWaveNumberVisible;
                // Flags the entry as added through this dialog.
                detailobj.IsNewlyAdded = true;


                // Appended at the end, so Details[0] stays the template for the next entry added
                // this way.
                this.AuditEventViewModel.Details.Add(detailobj);
            }
        }

    }
}
