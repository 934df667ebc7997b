/*
 * Adds a scalar Value to a tagged 3D point; constructors that omit it leave Value at zero.
 */
namespace VtkHelper;

public class Point3DValue : Point3DState
{
    public double Value { get; set; }

    public Point3DValue()
    {
    }

    public Point3DValue(double x, double y, double z, StatePoint state) : base(x, y, z, state)
    {

    }
    public Point3DValue(double x, double y, double z, StatePoint state,double value) : base(x, y, z, state)
    {
        Value = value;
    }
}
