using System;

namespace BoardViewer
{
  /// <summary>The length unit of the board data, named on the second line of Parameters.txt.</summary>
  public class Units
  {
    public enum Kind { mil, inch, mm }

    public readonly Kind Value;

    public Units(string name)
    {
      Value = (Kind)Enum.Parse(typeof(Kind), name.Trim(), true);
    }

    public Units(Kind kind)
    {
      Value = kind;
    }

    public override string ToString()
    {
      return Value.ToString();
    }
  }
}
