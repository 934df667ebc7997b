/*
 * Translates the colour-scheme choice between three forms: the application enum, the VTK
 * colour-series enum used for rendering, and the localized display name from Resources.
 * GetVtkColorSchemes and the VTK overload of GetColorSchemes form a round trip except for RAINBOW.
 * RAINBOW leaves as CUSTOM and comes back only through that overload's bool flag. ToString and the
 * string overload of GetColorSchemes form the display round trip. Both throw ArgumentException on
 * anything they do not recognise.
 */
using Electre_Terra.Properties;
using System;
using Kitware.VTK;

namespace Electre_Terra
{
    /// <summary>
    /// Static helper class. Only GetVtkColorSchemes is declared as an extension method; the other
    /// helpers are called through the class name.
    /// </summary>
    public static class ExtensionColorSchemes
    {
        /// <summary>
        /// Extension method, so callers can write scheme.GetVtkColorSchemes(). Each named scheme
        /// maps to the VTK member of the same name. For the Brewer palettes it picks the _11
        /// variant for diverging and the _9 variant for sequential. The qualitative palettes have
        /// no size suffix.
        /// </summary>
        public static vtkColorSeries.ColorSchemes GetVtkColorSchemes(this EColorSchemes colorScheme)
        {
            switch (colorScheme)
            {
                case EColorSchemes.SPECTRUM: 
                    return vtkColorSeries.ColorSchemes.SPECTRUM;
                case EColorSchemes.WARM: 
                    return vtkColorSeries.ColorSchemes.WARM;
                case EColorSchemes.COOL: 
                    return vtkColorSeries.ColorSchemes.COOL;
                case EColorSchemes.BLUES: 
                    return vtkColorSeries.ColorSchemes.BLUES;
                case EColorSchemes.WILD_FLOWER: 
                    return vtkColorSeries.ColorSchemes.WILD_FLOWER;
                case EColorSchemes.CITRUS: 
                    return vtkColorSeries.ColorSchemes.CITRUS;
                case EColorSchemes.BREWER_DIVERGING_PURPLE_ORANGE:
                    return vtkColorSeries.ColorSchemes.BREWER_DIVERGING_PURPLE_ORANGE_11;
                case EColorSchemes.BREWER_DIVERGING_SPECTRAL:
                    return vtkColorSeries.ColorSchemes.BREWER_DIVERGING_SPECTRAL_11;
                case EColorSchemes.BREWER_DIVERGING_BROWN_BLUE_GREEN:
                    return vtkColorSeries.ColorSchemes.BREWER_DIVERGING_BROWN_BLUE_GREEN_11;
                case EColorSchemes.BREWER_SEQUENTIAL_BLUE_GREEN:
                    return vtkColorSeries.ColorSchemes.BREWER_SEQUENTIAL_BLUE_GREEN_9;
                case EColorSchemes.BREWER_SEQUENTIAL_YELLOW_ORANGE_BROWN:
                    return vtkColorSeries.ColorSchemes.BREWER_SEQUENTIAL_YELLOW_ORANGE_BROWN_9;
                case EColorSchemes.BREWER_SEQUENTIAL_BLUE_PURPLE:
                    return vtkColorSeries.ColorSchemes.BREWER_SEQUENTIAL_BLUE_PURPLE_9;
                // The qualitative palettes exist in VTK under a single name each, so they map
                // straight across with no size choice.
                case EColorSchemes.BREWER_QUALITATIVE_ACCENT:
                    return vtkColorSeries.ColorSchemes.BREWER_QUALITATIVE_ACCENT;
                case EColorSchemes.BREWER_QUALITATIVE_DARK2:
                    return vtkColorSeries.ColorSchemes.BREWER_QUALITATIVE_DARK2;
                case EColorSchemes.BREWER_QUALITATIVE_SET2:
                    return vtkColorSeries.ColorSchemes.BREWER_QUALITATIVE_SET2;
                case EColorSchemes.BREWER_QUALITATIVE_PASTEL2:
                    return vtkColorSeries.ColorSchemes.BREWER_QUALITATIVE_PASTEL2;
                case EColorSchemes.BREWER_QUALITATIVE_PASTEL1:
                    return vtkColorSeries.ColorSchemes.BREWER_QUALITATIVE_PASTEL1;
                case EColorSchemes.BREWER_QUALITATIVE_SET1:
                    return vtkColorSeries.ColorSchemes.BREWER_QUALITATIVE_SET1;
                case EColorSchemes.BREWER_QUALITATIVE_PAIRED:
                    return vtkColorSeries.ColorSchemes.BREWER_QUALITATIVE_PAIRED;
                case EColorSchemes.BREWER_QUALITATIVE_SET3:
                    return vtkColorSeries.ColorSchemes.BREWER_QUALITATIVE_SET3;
                // RAINBOW shares the default branch, so it becomes CUSTOM, and so does any value
                // not listed. CUSTOM alone therefore cannot tell a rainbow from an unknown scheme.
                // Example: RAINBOW gives CUSTOM, and GetColorSchemes(CUSTOM, true) gives RAINBOW
                // again.
                case EColorSchemes.RAINBOW:
                default: 
                    return vtkColorSeries.ColorSchemes.CUSTOM;
            }
        }

        /// <summary>
        /// Not an extension method (no this), so it is reached as
        /// ExtensionColorSchemes.ToString(scheme). Calling scheme.ToString() uses the enum's own
        /// ToString and yields the member name, not this localized text.
        /// </summary>
        public static string ToString(EColorSchemes colorSchemes)
        {
            switch (colorSchemes)
            {
                case EColorSchemes.SPECTRUM:
                    return Resources.Spectrum;
                case EColorSchemes.WARM:
                    return Resources.Warm;
                case EColorSchemes.COOL:
                    return Resources.Cool;
                case EColorSchemes.BLUES:
                    return Resources.Blues;
                case EColorSchemes.WILD_FLOWER:
                    return Resources.WildFlower;
                case EColorSchemes.CITRUS:
                    return Resources.Citrus;
                case EColorSchemes.BREWER_DIVERGING_PURPLE_ORANGE:
                    return Resources.BrewerDivergingPurpleOrange;
                case EColorSchemes.BREWER_DIVERGING_SPECTRAL:
                    return Resources.BrewerDivergingSpectral;
                case EColorSchemes.BREWER_DIVERGING_BROWN_BLUE_GREEN:
                    return Resources.BrewerDivergingBrownBlueGreen;
                case EColorSchemes.BREWER_SEQUENTIAL_BLUE_GREEN:
                    return Resources.BrewerSequencialBlueGreen;
                case EColorSchemes.BREWER_SEQUENTIAL_YELLOW_ORANGE_BROWN:
                    return Resources.BrewerSequencialYellowOrangeBrown;
                case EColorSchemes.BREWER_SEQUENTIAL_BLUE_PURPLE:
                    return Resources.BrewerSequencialBluePurple;
                case EColorSchemes.BREWER_QUALITATIVE_ACCENT:
                    return Resources.QualitativeAccent;
                case EColorSchemes.BREWER_QUALITATIVE_DARK2:
                    return Resources.QualitativeDark;
                case EColorSchemes.BREWER_QUALITATIVE_SET2:
                    return Resources.QualitativeSet2;
                case EColorSchemes.BREWER_QUALITATIVE_PASTEL2:
                    return Resources.QualitativePastel2;
                case EColorSchemes.BREWER_QUALITATIVE_PASTEL1:
                    return Resources.QualitativePastel1;
                case EColorSchemes.BREWER_QUALITATIVE_SET1:
                    return Resources.QualitativeSet1;
                case EColorSchemes.BREWER_QUALITATIVE_PAIRED:
                    return Resources.QualitativePaired;
                case EColorSchemes.BREWER_QUALITATIVE_SET3:
                    return Resources.QualitativeSet3;
                case EColorSchemes.RAINBOW:
                    return Resources.Rainbow;
                // Unlike GetVtkColorSchemes, which falls back to CUSTOM, an unlisted value here
                // throws, so every new scheme member needs a label added.
                default: throw new ArgumentException();
            }
        }

        /// <summary>
        /// Reverse of ToString. It compares the input with each localized name in turn using string
        /// equality, which is exact and case-sensitive, and returns the first match. The text must
        /// be worded as in the current resource culture. A name saved under another language, or
        /// with different case or spacing, does not match.
        /// </summary>
        public static EColorSchemes GetColorSchemes(string colorSchemes)
        {
            // The checks run in order, so if two resources ever held the same text the earlier
            // scheme would win.
            if (colorSchemes == Resources.Spectrum)
                return EColorSchemes.SPECTRUM;
            if (colorSchemes == Resources.Warm)
                return EColorSchemes.WARM;
            if (Resources.Cool == colorSchemes)
                return EColorSchemes.COOL;
            if (colorSchemes == Resources.Blues)
                return EColorSchemes.BLUES;
            if (colorSchemes == Resources.WildFlower)
                return EColorSchemes.WILD_FLOWER;
            if (colorSchemes == Resources.Citrus)
                return EColorSchemes.CITRUS;
            if (colorSchemes == Resources.BrewerDivergingPurpleOrange)
                return EColorSchemes.BREWER_DIVERGING_PURPLE_ORANGE;
            if (colorSchemes == Resources.BrewerDivergingSpectral)
                return EColorSchemes.BREWER_DIVERGING_SPECTRAL;
            if (colorSchemes == Resources.BrewerDivergingBrownBlueGreen)
                return EColorSchemes.BREWER_DIVERGING_BROWN_BLUE_GREEN;
            if (colorSchemes == Resources.BrewerSequencialBlueGreen)
                return EColorSchemes.BREWER_SEQUENTIAL_BLUE_GREEN;
            if (colorSchemes == Resources.BrewerSequencialYellowOrangeBrown)
                return EColorSchemes.BREWER_SEQUENTIAL_YELLOW_ORANGE_BROWN;
            if (colorSchemes == Resources.BrewerSequencialBluePurple)
                return EColorSchemes.BREWER_SEQUENTIAL_BLUE_PURPLE;
            if (colorSchemes == Resources.QualitativeAccent)
                return EColorSchemes.BREWER_QUALITATIVE_ACCENT;
            if (colorSchemes == Resources.QualitativeDark)
                return EColorSchemes.BREWER_QUALITATIVE_DARK2;
            if (colorSchemes == Resources.QualitativeSet2)
                return EColorSchemes.BREWER_QUALITATIVE_SET2;
            if (colorSchemes == Resources.QualitativePastel2)
                return EColorSchemes.BREWER_QUALITATIVE_PASTEL2;
            if (colorSchemes == Resources.QualitativePastel1)
                return EColorSchemes.BREWER_QUALITATIVE_PASTEL1;
            if (colorSchemes == Resources.QualitativeSet1)
                return EColorSchemes.BREWER_QUALITATIVE_SET1;
            if (colorSchemes == Resources.QualitativePaired)
                return EColorSchemes.BREWER_QUALITATIVE_PAIRED;
            if (colorSchemes == Resources.QualitativeSet3)
                return EColorSchemes.BREWER_QUALITATIVE_SET3;
            if (colorSchemes == Resources.Rainbow)
                return EColorSchemes.RAINBOW;
            // Null, empty or unknown text all end here, so callers must catch ArgumentException or
            // pass only strings produced by ToString.
            throw new ArgumentException();
        }

        /// <summary>
        /// Reverse of GetVtkColorSchemes. The rainbow flag carries what the VTK value cannot, since
        /// RAINBOW was sent to VTK as CUSTOM. The caller must supply that flag.
        /// </summary>
        public static EColorSchemes GetColorSchemes(vtkColorSeries.ColorSchemes colorSchemes, bool rainbow)
        {
            // Checked first, so when it is true the VTK value is ignored entirely, even a named
            // one such as WARM.
            if (rainbow)
                return EColorSchemes.RAINBOW;
            if (colorSchemes == vtkColorSeries.ColorSchemes.SPECTRUM)
                return EColorSchemes.SPECTRUM;
            if (colorSchemes == vtkColorSeries.ColorSchemes.WARM)
                return EColorSchemes.WARM;
            if (vtkColorSeries.ColorSchemes.COOL == colorSchemes)
                return EColorSchemes.COOL;
            if (colorSchemes == vtkColorSeries.ColorSchemes.BLUES)
                return EColorSchemes.BLUES;
            if (colorSchemes == vtkColorSeries.ColorSchemes.WILD_FLOWER)
                return EColorSchemes.WILD_FLOWER;
            if (colorSchemes == vtkColorSeries.ColorSchemes.CITRUS)
                return EColorSchemes.CITRUS;
            // Only the exact size variants that GetVtkColorSchemes produces are accepted: _11 here
            // for diverging and, below, _9 for sequential. Any other size of the same palette
            // reaches the throw at the end.
            if (colorSchemes == vtkColorSeries.ColorSchemes.BREWER_DIVERGING_PURPLE_ORANGE_11)
                return EColorSchemes.BREWER_DIVERGING_PURPLE_ORANGE;
            if (colorSchemes == vtkColorSeries.ColorSchemes.BREWER_DIVERGING_SPECTRAL_11)
                return EColorSchemes.BREWER_DIVERGING_SPECTRAL;
            if (colorSchemes == vtkColorSeries.ColorSchemes.BREWER_DIVERGING_BROWN_BLUE_GREEN_11)
                return EColorSchemes.BREWER_DIVERGING_BROWN_BLUE_GREEN;
            if (colorSchemes == vtkColorSeries.ColorSchemes.BREWER_SEQUENTIAL_BLUE_GREEN_9)
                return EColorSchemes.BREWER_SEQUENTIAL_BLUE_GREEN;
            if (colorSchemes == vtkColorSeries.ColorSchemes.BREWER_SEQUENTIAL_YELLOW_ORANGE_BROWN_9)
                return EColorSchemes.BREWER_SEQUENTIAL_YELLOW_ORANGE_BROWN;
            if (colorSchemes == vtkColorSeries.ColorSchemes.BREWER_SEQUENTIAL_BLUE_PURPLE_9)
                return EColorSchemes.BREWER_SEQUENTIAL_BLUE_PURPLE;
            if (colorSchemes == vtkColorSeries.ColorSchemes.BREWER_QUALITATIVE_ACCENT)
                return EColorSchemes.BREWER_QUALITATIVE_ACCENT;
            if (colorSchemes == vtkColorSeries.ColorSchemes.BREWER_QUALITATIVE_DARK2)
                return EColorSchemes.BREWER_QUALITATIVE_DARK2;
            if (colorSchemes == vtkColorSeries.ColorSchemes.BREWER_QUALITATIVE_SET2)
                return EColorSchemes.BREWER_QUALITATIVE_SET2;
            if (colorSchemes == vtkColorSeries.ColorSchemes.BREWER_QUALITATIVE_PASTEL2)
                return EColorSchemes.BREWER_QUALITATIVE_PASTEL2;
            if (colorSchemes == vtkColorSeries.ColorSchemes.BREWER_QUALITATIVE_PASTEL1)
                return EColorSchemes.BREWER_QUALITATIVE_PASTEL1;
            if (colorSchemes == vtkColorSeries.ColorSchemes.BREWER_QUALITATIVE_SET1)
                return EColorSchemes.BREWER_QUALITATIVE_SET1;
            if (colorSchemes == vtkColorSeries.ColorSchemes.BREWER_QUALITATIVE_PAIRED)
                return EColorSchemes.BREWER_QUALITATIVE_PAIRED;
            if (colorSchemes == vtkColorSeries.ColorSchemes.BREWER_QUALITATIVE_SET3)
                return EColorSchemes.BREWER_QUALITATIVE_SET3;
            // CUSTOM with rainbow false ends here with ArgumentException, as does any VTK scheme
            // that GetVtkColorSchemes does not produce.
            throw new ArgumentException();
        }
    }
}
