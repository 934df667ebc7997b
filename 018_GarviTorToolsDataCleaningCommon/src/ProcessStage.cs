/*
 * Names each pipeline stage kind; JSON stage keys map to these values, and the factory and
 * verification switch on them.
 */
namespace GarviTor.Tools.DataCleaning.Common
{
    public enum ProcessStage
    {
        Extents,
        ThinByGrid,
        RangeFilter,
        SORFilter,
        NoiseFilter,
        IntensityFilter,
        ElevationFilter,
        NormalSpaceFilter,
        UniformSpaceFilter,
        RadiusOutlierFilter,
        TransientFilter,
        TimeFilter,
        EdgeFilter,
    }
}
