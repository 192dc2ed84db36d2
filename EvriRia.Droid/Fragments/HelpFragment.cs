/*
 * Shows the Help layout as a dialog; its back button only dismisses it, and the fragment keeps no
 * state and returns nothing to the screen that opened it.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace EvriRia.Droid.Fragments
{
    public class HelpFragment : DialogFragment
    {
        Button btn_prev;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.Help, container, false);
            btn_prev = view.FindViewById<Button>(Resource.Id.btn_prev);

            btn_prev.Click += Btn_prev_Click;
            return view;
        }

        void Btn_prev_Click(object sender, EventArgs e)
        {

            Dismiss();
        }
    }
}
