/*
 * Supplies two lookups for an electrode array type: its display label from Resources, and the
 * three flags a, b and n that InfElectrode sets from the array family.
 */
using System;
using Electre_Terra.Properties;

namespace Electre_Terra
{
    public class ExtensionElArray
    {
        /// <summary>
        /// Never throws, unlike the other enum-to-text helpers, but the fallback text is the
        /// untranslated member name.
        /// </summary>
        public static string ToString(CLI.EElArray elArray)
        {
            switch (elArray)
            {
                case CLI.EElArray.MIXED_ARRAY: return Resources.MixedArray;
                case CLI.EElArray.DIPOLE_DIPOLE: return Resources.DipoleDipole;
                case CLI.EElArray.DIPOLE_DIPOLE_EQUATORIAL: return Resources.DipoleDipoleEquatorial;
                case CLI.EElArray.POLE_DIPOLE_FORWARD: return Resources.PoleDipoleForward;
                case CLI.EElArray.POLE_DIPOLE_REVERSE: return Resources.PoleDipoleReverse;
                case CLI.EElArray.WENNER: return Resources.Wenner;
                case CLI.EElArray.WENNER_SCHLUMBERGER: return Resources.WennerSchlumberger;
                case CLI.EElArray.SCHLUMBERGER_RECIPROCAL: return Resources.WsReciprocal;
                case CLI.EElArray.GRADIANT: return Resources.Gradient;
                case CLI.EElArray.COMPLETE_POLE_POLE: return Resources.CompletePolePole;
                case CLI.EElArray.CROSS_DIAGONAL_POLE_POLE: return Resources.CrossDiagonalPolePole;
                case CLI.EElArray.MULTI_GRADIANT: return Resources.Multigradiant;
                case CLI.EElArray.DIPOLE_DIPOLE_DIAGONAL: return Resources.CrossDiagonalDipoleDipole;
                case CLI.EElArray.POLE_DIPOLE_DIAGONAL_FORWARD: return Resources.CrossDiagonalPoleDipoleForward;
                case CLI.EElArray.POLE_DIPOLE_DIAGONAL_REVERSE: return Resources.CrossDiagonalPoleDipoleReverse;
                case CLI.EElArray.POLE_DIPOLE_COMPLETE: return Resources.PoleDipoleComplete;
                // Arrays with no label of their own (WENNER_ALPHA, EDITED, ...) show their name.
                default: return elArray.ToString();
            }
        }
        
        /// <summary>
        /// Outputs three independent flags named a, b and n. The pole-dipole family sets a only,
        /// GRADIANT sets a and b, and the two pole-pole arrays set a and n. Every other array
        /// leaves all three false. Example: POLE_DIPOLE_COMPLETE gives a true, b false and n false,
        /// while WENNER gives all false.
        /// </summary>
        public static void InfElectrode(CLI.EElArray elArray, out bool a, out bool b, out bool n)
        {
            // Out parameters must be assigned before returning. These defaults are also what
            // arrays outside the switch receive, so the cases only ever set flags to true.
            a = false;
            b = false;
            n = false;

            switch (elArray)
            {
                case CLI.EElArray.POLE_DIPOLE_FORWARD:
                case CLI.EElArray.POLE_DIPOLE_REVERSE:
                case CLI.EElArray.POLE_DIPOLE_DIAGONAL_FORWARD:
                case CLI.EElArray.POLE_DIPOLE_DIAGONAL_REVERSE:
                case CLI.EElArray.POLE_DIPOLE_COMPLETE:
                    a = true;
                    break;
                case CLI.EElArray.GRADIANT:
                    a = true;
                    b = true;
                    break;
                case CLI.EElArray.COMPLETE_POLE_POLE:
                case CLI.EElArray.CROSS_DIAGONAL_POLE_POLE:
                    a = true;
                    n = true;
                    break;
            }
        }
    }
}
