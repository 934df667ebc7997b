using System;
using Electre_Terra.Properties;

namespace Electre_Terra
{
    /// <summary>
    /// Gives array labels and reports which electrodes of an array are placed at infinity.
    /// </summary>
    public class ExtensionElArray
    {
        public static string ToString(CLI.EElArray elArray)
        {
            switch (elArray)
            {
                case CLI.EElArray.MixedArray: return Resources.MixedArray;
                case CLI.EElArray.DipoleDipole: return Resources.DipoleDipole;
                case CLI.EElArray.DipoleDipoleEquatorial: return Resources.DipoleDipoleEquatorial;
                case CLI.EElArray.PoleDipoleForward: return Resources.PoleDipoleForward;
                case CLI.EElArray.PoleDipoleReverse: return Resources.PoleDipoleReverse;
                case CLI.EElArray.Wenner: return Resources.Wenner;
                case CLI.EElArray.WennerSchlumberger: return Resources.WennerSchlumberger;
                case CLI.EElArray.WsReciprocal: return Resources.WsReciprocal;
                case CLI.EElArray.Gradient: return Resources.Gradient;
                case CLI.EElArray.CompletePolePole: return Resources.CompletePolePole;
                case CLI.EElArray.CrossDiagonalPolePole: return Resources.CrossDiagonalPolePole;
                // This resource name is spelt "Multigradiant".
                case CLI.EElArray.Multigradient: return Resources.Multigradiant;
                case CLI.EElArray.CrossDiagonalDipoleDipole: return Resources.CrossDiagonalDipoleDipole;
                case CLI.EElArray.CrossDiagonalPoleDipoleForward: return Resources.CrossDiagonalPoleDipoleForward;
                case CLI.EElArray.CrossDiagonalPoleDipoleReverse: return Resources.CrossDiagonalPoleDipoleReverse;
                case CLI.EElArray.PoleDipoleComplete: return Resources.PoleDipoleComplete;
                default: throw new ArgumentOutOfRangeException();
            }
        }
        
        /// <summary>
        /// Sets a, b and n to true for the electrodes that are remote for the given array. Arrays
        /// not listed, for example Wenner, give all false. Example: Gradient gives a = b = true and
        /// n = false.
        /// </summary>
        public static void InfElectrode(CLI.EElArray elArray, out bool a, out bool b, out bool n)
        {
            // All outputs are reset first, so each call depends only on elArray.
            a = false;
            b = false;
            n = false;

            switch (elArray)
            {
                case CLI.EElArray.PoleDipoleForward:
                case CLI.EElArray.PoleDipoleReverse:
                case CLI.EElArray.CrossDiagonalPoleDipoleForward:
                case CLI.EElArray.CrossDiagonalPoleDipoleReverse:
                case CLI.EElArray.PoleDipoleComplete:
                    a = true;
                    break;
                case CLI.EElArray.Gradient:
                    a = true;
                    b = true;
                    break;
                case CLI.EElArray.CompletePolePole:
                case CLI.EElArray.CrossDiagonalPolePole:
                    a = true;
                    n = true;
                    break;
            }
        }
    }
}
