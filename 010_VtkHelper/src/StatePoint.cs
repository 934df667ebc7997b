/*
 * Declares named enum values numbered from zero in order; nothing in this file attaches behaviour
 * to them.
 */
using Kitware.VTK;


namespace VtkHelper
{
    public enum StatePoint
    {
        None,
        Past,
        Actual,
        Futur,
        In,
        Vp,
        NotUsed,
        Used,
        Validated,
        VpUsed,
        GlobalCurrentUsed,
        ElectrodeValidated,
        Base,
        New,
        Current,
        Next,
        Injection,
        Measurement
    };
}
