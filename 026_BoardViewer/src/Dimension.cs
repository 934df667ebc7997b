/*
 * Pairs a length with its unit; both are fixed at construction and cannot change afterwards.
 */
namespace BoardViewer
{
  /// <summary>A length with its unit.</summary>
  public class Dimension
  {
    public readonly double Value;
    public readonly Units Units;

    public Dimension(double value, Units units)
    {
      Value = value;
      Units = units;
    }
  }
}
