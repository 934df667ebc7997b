/*
 * Holds one quadripole as a plain managed record: its id, the electrode ids A, B, M and N, its
 * spacing coefficient and level, depth, k factor and midpoint coordinates. No value is checked
 * when set. GetReportPoint turns the record into a point and a value, and the measurement type
 * chooses the coordinates.
 */
namespace CLI;

public class QuadripoleCLI
{
	private int m_id;

	private int m_idA;

	private int m_idB;

	private int m_idM;

	private int m_idN;

	private int m_spacingCoef;

	private int m_level;

	private double m_depth;

	private double m_kFactor;

	private double m_midPointX;

	private double m_midPointY;

	private double m_midPointZ;

	public int Id
	{
		get
		{
			return m_id;
		}
		set
		{
			m_id = value;
		}
	}

	public int IdA
	{
		get
		{
			return m_idA;
		}
		set
		{
			m_idA = value;
		}
	}

	public int IdB
	{
		get
		{
			return m_idB;
		}
		set
		{
			m_idB = value;
		}
	}

	public int IdM
	{
		get
		{
			return m_idM;
		}
		set
		{
			m_idM = value;
		}
	}

	public int IdN
	{
		get
		{
			return m_idN;
		}
		set
		{
			m_idN = value;
		}
	}

	public int SpacingCoef
	{
		get
		{
			return m_spacingCoef;
		}
		set
		{
			m_spacingCoef = value;
		}
	}

	public int Level
	{
		get
		{
			return m_level;
		}
		set
		{
			m_level = value;
		}
	}

	public double Depth
	{
		get
		{
			return m_depth;
		}
		set
		{
			m_depth = value;
		}
	}

	public double KFactor
	{
		get
		{
			return m_kFactor;
		}
		set
		{
			m_kFactor = value;
		}
	}

	public double MidPointX
	{
		get
		{
			return m_midPointX;
		}
		set
		{
			m_midPointX = value;
		}
	}

	public double MidPointY
	{
		get
		{
			return m_midPointY;
		}
		set
		{
			m_midPointY = value;
		}
	}

	public double MidPointZ
	{
		get
		{
			return m_midPointZ;
		}
		set
		{
			m_midPointZ = value;
		}
	}

	public QuadripoleCLI(int id, int idA, int idB, int idM, int idN, int spacingCoef, int level, double depth, double kFactor, double midPointX, double midPointY, double midPointZ)
	{
		m_id = id;
		m_idA = idA;
		m_idB = idB;
		m_idM = idM;
		m_idN = idN;
		m_spacingCoef = spacingCoef;
		m_level = level;
		m_depth = depth;
		m_kFactor = kFactor;
		m_midPointX = midPointX;
		m_midPointY = midPointY;
		m_midPointZ = midPointZ;
	}

	/// <summary>
	/// Every field is zero, so Id 0 sorts before any positive id under CompareQuadCli.
	/// </summary>
	public QuadripoleCLI()
	{
		m_id = 0;
		m_idA = 0;
		m_idB = 0;
		m_idM = 0;
		m_idN = 0;
		m_spacingCoef = 0;
		m_level = 0;
		m_depth = 0.0;
		m_kFactor = 0.0;
		m_midPointX = 0.0;
		m_midPointY = 0.0;
		m_midPointZ = 0.0;
	}

	/// <summary>
	/// For Borehole the point is (MidPointX, 0, -MidPointZ); otherwise it is (MidPointX, MidPointY,
	/// -Depth). A depth of 3.5 gives z = -3.5.
	/// </summary>
	public void GetReportPoint(ETypeOfMeasurementCLI typeOfMeasurement, ref double x, ref double y, ref double z, ref double value)
	{
		if (typeOfMeasurement == ETypeOfMeasurementCLI.Borehole)
		{
			x = m_midPointX;
			y = 0.0;
			z = -m_midPointZ;
			// In both branches the value is the spacing coefficient widened to double, not the k
			// factor.
			value = m_spacingCoef;
		}
		else
		{
			x = m_midPointX;
			y = m_midPointY;
			z = -m_depth;
			value = m_spacingCoef;
		}
	}
}
