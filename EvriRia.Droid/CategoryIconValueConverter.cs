/*
 * Turns a category name into an image resource string of the form "res:" plus the lowercased name.
 * When a context is set and no drawable of that name exists, it returns "res:misc" instead.
 */
using MvvmCross.Platform.Converters;
using System;
using System.Globalization;
using Android.Content;

namespace EvriRia.Droid
{
    public class CategoryIconValueConverter : MvxValueConverter<string, string>
    {
        public static Context _context;

        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {             
            // With no context set, the name is passed through without being checked.
            if (_context != null)
            {
                int Id = _context.Resources.GetIdentifier(value.ToLower(), "drawable", _context.PackageName);
                if (Id == 0)
                    return "res:misc";
            }

            return "res:" + value.ToLower();
        }
    }
}
