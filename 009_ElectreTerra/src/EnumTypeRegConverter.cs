/*
 * Two one-way WPF converters turn supply-setting enum values into display text. One gives the Vab
 * voltage label and the other the regulation mode label, with localized Resources text where a
 * resource is used. Both treat a null or non-matching input the same as their default branch.
 */
using Electre_Terra.Properties;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Electre_Terra
{
    public class EnumVabVConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as cast to a nullable yields no value for null or for a boxed value of another
            // type, so such input shows 12 V instead of failing.
            CLI.EVabV? vabV = value as CLI.EVabV?;

            if (!vabV.HasValue)
                return @"12 V";

            switch (vabV.Value)
            {
                case CLI.EVabV.Vab25:
                    return @"25 V";
                case CLI.EVabV.Vab50:
                    return @"50 V";
                case CLI.EVabV.Vab100:
                    return @"100 V";
                case CLI.EVabV.Vab200:
                    return @"200 V";
                case CLI.EVabV.Vab400:
                    return @"400 V";
                case CLI.EVabV.Vab800:
                    return @"800 V";
                // Only Maximum is localized; the voltage steps are fixed text, and any member not
                // listed falls to the 12 V default.
                case CLI.EVabV.Maximum:
                    return Resources.VabMaximum;
                default: return @"12 V";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class EnumTypeRegConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Same fallback as the voltage converter: null, a value of another type or an unlisted
            // member all show the VabRegulated label.
            CLI.ETypeReg? typeReg = value as CLI.ETypeReg?;

            if (!typeReg.HasValue)
                return Resources.VabRegulated;

            switch (typeReg.Value)
            {
                case CLI.ETypeReg.VabRegulated:
                    return Resources.VabRegulated;
                case CLI.ETypeReg.IabRegulated:
                    return Resources.IabRegulated;
                case CLI.ETypeReg.SetFixedVab:
                    return Resources.SetFixedVab;
                case CLI.ETypeReg.SetFixedIab:
                    return Resources.SetFixedIab;
                case CLI.ETypeReg.ExternalDc:
                    return Resources.ExternalDc;
                default:
                    return Resources.VabRegulated;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
