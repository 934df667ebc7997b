/*
 * Extends a 3D coordinate with a StatePoint tag; constructors without a state leave State at its
 * type's default.
 */
namespace VtkHelper;

public class Point3DState : Point3D
{
    public StatePoint State { get; set; }

    public Point3DState():base()
    {
    }

    public Point3DState(double x, double y, double z) : base(x, y, z)
    {
    }

    public Point3DState(double x, double y, double z, StatePoint state) : base(x, y, z)
    {
        State = state;
    }
}
