/*
 * Turns an electrode array value into a Visibility for WPF bindings. An element is shown only when
 * the array is one of eight that have a picture and the matching image resource can be found in
 * the application resources. Every other outcome ends as Hidden, so the element keeps its layout
 * space while unseen. That includes an unlisted array, a value of another type and a failed
 * lookup.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Electre_Terra
{
    public class ElArrayImgVisibilityConverter: IValueConverter
    {
        /// <summary>
        /// The cast and each FindResource call run inside the try. FindResource throws when the key
        /// is absent, so a missing image gives Hidden rather than an exception in the binding.
        /// Example: DIPOLE_DIPOLE with Image.Array.DipoleDipole defined gives Visible, while
        /// MIXED_ARRAY has no case and falls through to Hidden.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                switch ((CLI.EElArray) value)
                {
                    case CLI.EElArray.POLE_DIPOLE_FORWARD:
                        if (Application.Current.FindResource("Image.Array.PoleDipoleForward") != null)
                            return Visibility.Visible;
                        break;
                    case CLI.EElArray.POLE_DIPOLE_REVERSE:
                        if (Application.Current.FindResource("Image.Array.PoleDipoleReverse") != null)
                            return Visibility.Visible;
                        break;
                    case CLI.EElArray.DIPOLE_DIPOLE:
                        if (Application.Current.FindResource("Image.Array.DipoleDipole") != null)
                            return Visibility.Visible;
                        break;
                    case CLI.EElArray.GRADIANT:
                        if (Application.Current.FindResource("Image.Array.Gradiant") != null)
                            return Visibility.Visible;
                        break;
                    case CLI.EElArray.COMPLETE_POLE_POLE:
                        if (Application.Current.FindResource("Image.Array.PolePole") != null)
                            return Visibility.Visible;
                        break;
                    case CLI.EElArray.WENNER_SCHLUMBERGER:
                        if (Application.Current.FindResource("Image.Array.WennerSchlumberger") != null)
                            return Visibility.Visible;
                        break;
                    case CLI.EElArray.WENNER:
                        if (Application.Current.FindResource("Image.Array.Wenner") != null)
                            return Visibility.Visible;
                        break;
                    case CLI.EElArray.DIPOLE_DIPOLE_EQUATORIAL:
                        if (Application.Current.FindResource("Image.Array.DipoleDipoleEquatorial") != null)
                            return Visibility.Visible;
                        break;
                }
            }
            catch (Exception)
            {
                return Visibility.Hidden;
            }
            return Visibility.Hidden;
        }

        /// <summary>
        /// Conversion is one-way only; a TwoWay binding that pushes a value back throws here.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
