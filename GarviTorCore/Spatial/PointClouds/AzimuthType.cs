namespace GarviTor.Spatial.PointClouds
{
    /// <summary>The range azimuths are given in.</summary>
    public enum AzimuthType
    {
        /// <summary>-180° to 180°, zero along +X, increasing towards +Y.</summary>
        MinusPiToPi,
        /// <summary>0° to 360°, zero along +X, increasing towards +Y.</summary>
        ZeroToTwoPi
    }
}
