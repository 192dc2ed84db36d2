/*
 * Builds the audit review screen with three comment fields, a signature pad and a preview of the
 * stored signature. Fields and the preview are bound to an AuditEventViewModel. Accepting the
 * drawing stores it as bytes on the view model, and the binding converter then shows those bytes
 * in the preview. Binding Completed to IsLocked hides the signature buttons once the audit is
 * finished.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using EvriRia.Core.ViewModels;
using MvvmCross.Binding.BindingContext;
using Android.Support.V4.View;
using Android.Widget;
using EvriRia.Droid.Adapters;
using Android.Graphics;
using MvvmCross.Binding.Droid.Views;

namespace EvriRia.Droid.Fragments
{
    [Register("evriria.droid.fragments.ReviewFragment")]
    public class ReviewFragment : BaseFragment
    {
        private FragStateSupport _adapter;
        private ViewPager _pager;
        ImageView camerabutton;
        Signature signatureview;
        View _thisview;
        AuditEventViewModel vm;

        bool _islocked;
        Button clearsign;
        Button acceptsign;
        MvxImageView signature;
        LinearLayout signaturecontent;

        protected override int FragmentId => Resource.Layout.review;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            var baseview = base.OnCreateView(inflater, container, savedInstanceState);
            signaturecontent = baseview.FindViewById<LinearLayout>(Resource.Id.signaturecontainer);
            EditText editText3 = baseview.FindViewById<EditText>(Resource.Id.commentReview);
            EditText editText1 = baseview.FindViewById<EditText>(Resource.Id.commentSubmit);
            signature = baseview.FindViewById<MvxImageView>(Resource.Id.signature);
            EditText editText2 = baseview.FindViewById<EditText>(Resource.Id.commentApprove);
            clearsign = baseview.FindViewById<Button>(Resource.Id.clearsignbutton);
            acceptsign = baseview.FindViewById<Button>(Resource.Id.acceptsignbutton);
           // The drawing surface is created in code and added to the signature container, with a
           // white background behind the strokes.
           signatureview = new Signature(Context, null, baseview);
            signatureview.SetBackgroundColor(Color.White);
            signaturecontent.AddView(signatureview);
            acceptsign.Click += Acceptsign_Click;
            clearsign.Click += Clearsign_Click;
            // The untyped base ViewModel is cast here; with another type vm is null and the accept
            // handler would fail.
            vm = ViewModel as AuditEventViewModel;
            
            var set = this.CreateBindingSet<ReviewFragment, AuditEventViewModel>();

            set.Bind(editText3).For(x => x.Text).To(s => s.EmployeeComment.ReviewComment);

            set.Bind(editText1).For(x => x.Text).To(s => s.SupervisorComment.ReviewComment);

            set.Bind(editText2).For(x => x.Text).To(x => x.AuditEvent.AuditPoints);

            // The InMemoryImage converter turns the SignatureBytes array into a bitmap for the
            // preview whenever the view model raises a change.
            set.Bind(signature).For("Bitmap").To(x => x.SignatureBytes).WithConversion("InMemoryImage", null);

            // The buttons are looked up before Apply because applying this binding runs the
            // IsLocked setter, which touches them.
            set.Bind(this).For(x => x.IsLocked).To(x => x.Completed);

            set.Apply();
            return baseview;
        }

        private void Clearsign_Click(object sender, EventArgs e)
        {
            signatureview.Clear();
        }

        private void Acceptsign_Click(object sender, EventArgs e)
        {
            // The drawing is read back as Base64 text and decoded to raw bytes; setting
            // SignatureBytes updates the preview through its binding.
            vm.SignatureBytes = Convert.FromBase64String(signatureview.GetDrawingImageBase64(signaturecontent));
        }


        private void setAcceptedSign()
        {

            if (vm.SignatureBytes != null && vm.SignatureBytes.Length > 0)
            {
                var bytearray = Convert.FromBase64String(signatureview.GetDrawingImageBase64(signaturecontent));
                var imageBitmap = BitmapFactory.DecodeByteArray(bytearray, 0, bytearray.Length);

                signature?.SetImageBitmap(imageBitmap);
            }

        }

        public bool IsLocked
        {
            get { return _islocked; }

            set
            {
                _islocked = value;
                // Only hides the buttons; a later false value leaves them as they are.
                if (_islocked)
                {
                    clearsign.Visibility = ViewStates.Invisible;
                    acceptsign.Visibility = ViewStates.Invisible;
                }
            }
        }

    }
}
