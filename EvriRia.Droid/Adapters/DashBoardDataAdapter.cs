/*
 * Backs a dashboard list with a bound item collection. Every row is inflated from one full-width
 * row layout, whatever template is requested. GetItemViewType still reports 0 for Dashboard items
 * and 1 for anything else. SetItemsSource skips rebinding when it is handed the collection it
 * already holds.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Support.Design.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;

using MvvmCross.Binding.Droid.BindingContext;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid.Platform;
using MvvmCross.Binding.Droid.Views;
using Android.Views.Animations;
using Ralvavex.RenroZo.Audit.Model;

namespace EvriRia.Droid.Adapters
{
    public class DashBoardDataAdapter : MvxAdapter
    {
        private Context _context;
        private System.Collections.IEnumerable _itemsSource;
        private System.IDisposable _subscription;

        public DashBoardDataAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
            _context = context;
        }

        public override int GetItemViewType(int position)
        {
            object item = this.GetRawItem(position);
            if (item is Dashboard)
                return 0;
          
            return 1;      
        }

      
        protected override View GetBindableView(View convertView, object source, int templateId)
        {
            // Replaces the caller's template id, so both view types share this single layout.
            templateId = Resource.Layout.DashBoardDataRowFullwidth;
            return base.GetBindableView(convertView, source, templateId);
        }

        protected override void SetItemsSource(System.Collections.IEnumerable value)
        {
            // IEnumerable has no overloaded ==, so this is a reference check. A different
            // collection with the same contents still rebinds.
            if (_itemsSource == value)
                return;
            _itemsSource = value;
            base.SetItemsSource(value);
        }
    }
}
