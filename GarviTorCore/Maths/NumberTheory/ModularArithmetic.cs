namespace GarviTor.Maths.NumberTheory
{
    public static class ModularArithmetic
    {
        /// <summary>
        /// The representative of value modulo modulus in [0, modulus), also for negative values
        /// (for example -1 mod 10 is 9).
        /// </summary>
        public static int ModularReduction(int value, uint modulus)
        {
            var m = (long)modulus;
            return (int)(((value % m) + m) % m);
        }
    }
}
