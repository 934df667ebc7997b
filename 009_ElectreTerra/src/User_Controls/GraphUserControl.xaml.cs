/*
 * Shows a measurement sequence in a VTK render window: report points, gap-filler points and
 * electrodes, optionally overlaid with a roll-along sequence, and lets the user step through
 * injections. InitControl rereads display preferences, creates the RenderWindow once, then either
 * starts the background worker, whose DoWork fills the shared GraphData singleton off the UI
 * thread before RunWorkerCompleted calls DrawGraph, or calls DrawGraph directly when the data is
 * already filled. Each drawn category becomes a subset in the render window, and its index is kept
 * in a nullable field so later redraws and colour updates replace that subset in place instead of
 * adding another. Step-by-step mode walks the device's injections and their MN cuts, marks point
 * states in GraphData, and recolours points from RgbByState, either manually or on a
 * DispatcherTimer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using ControlzEx.Theming;
using Electre_Terra;
using Kitware.VTK;
using LoggerWpf;
using CLI;
using Microsoft.Win32;
using Utils;
using VtkHelper;
using ColorSchemes = Kitware.VTK.vtkColorSeries.ColorSchemes;
using LUTMode = Kitware.VTK.vtkColorSeries.LUTMode;

#nullable disable
namespace Electre_Terra.User_Controls;

public partial class GraphUserControl : UserControl, INotifyPropertyChanged
{
	/// <summary>
	/// When true, InitControl refills the point data through the worker even if GraphData is
	/// already filled; it is reset to false just before the worker starts.
	/// </summary>
	public bool UpdatePoint { get; set; }

	/// <summary>
	/// Invoked by the worker completion handler when a cancel action is pending, after the progress
	/// ring has been hidden.
	/// </summary>
	public Action EndThreadAction;

	/// <summary>
	/// Inputs for DrawGraphWorker_DoWork, replaced in InitControl with the device's current lists
	/// before the worker starts, so the worker reads a fixed set for the whole run.
	/// </summary>
	private List<QuadripoleCLI> m_quadripoles = new List<QuadripoleCLI>();

	private List<ElectrodeCLI> m_listElectrodes = new List<ElectrodeCLI>();

	private List<QuadripoleCLI> m_quadripolesRollAlong = new List<QuadripoleCLI>();

	private List<ElectrodeCLI> m_listElectrodesRollAlong = new List<ElectrodeCLI>();

	private ETypeOfMeasurementCLI m_typeOfMeasurement;

	private ETypeOfMeasurementCLI m_typeOfMeasurementRollAlong;

	/// <summary>
	/// Injections keyed by the (A, B) electrode id pair. Step-by-step mode walks them in the
	/// dictionary's enumeration order using ElementAt with m_index_injections.
	/// </summary>
	private Dictionary<Tuple<int, int>, InjectionCLI> m_injs = new Dictionary<Tuple<int, int>, InjectionCLI>();

	/// <summary>
	/// MN cuts of the current injection; each inner list of (M, N) pairs is one step of the
	/// animation, selected by m_index_cut_mn_injection.
	/// </summary>
	private List<List<Tuple<int, int>>> m_listMn = new List<List<Tuple<int, int>>>();

	/// <summary>
	/// Supplied by the owner to store and read the pending cancel action. FinishAllThread,
	/// InitControl and the completion handler call them without a null check, so both must be
	/// assigned before a draw starts.
	/// </summary>
	public Action<Page2D.ECancelThreadAction> SetCancelThreadAction;

	public Func<Page2D.ECancelThreadAction> GetCancelThreadAction;

	public BackgroundWorker m_drawGraphWorker = new BackgroundWorker();

	/// <summary>
	/// Opacity of the original sequence's subsets while a roll-along is drawn over them; 255 is
	/// used otherwise, so the original sequence is dimmed behind the roll-along.
	/// </summary>
	private const int m_opacity_original_seq = 80;

	/// <summary>
	/// Step-by-step cursors: the injection being shown and the MN cut within it. StartStepByStep
	/// resets both to zero and Step advances them.
	/// </summary>
	private int m_index_injections;

	private int m_index_cut_mn_injection;

	/// <summary>
	/// Index into the render window's cube-axes list; null until DrawCubeAxeActor first adds the
	/// axes, after which the axes are replaced in place.
	/// </summary>
	protected int? m_indexCubeAxeActor;

	protected RenderWindow m_renderWindow;

	protected ColorSchemes m_report_point_color_schemes = ColorSchemes.BREWER_QUALITATIVE_PAIRED;

	protected bool m_report_point_rainbow;

	/// <summary>
	/// Subset indices returned by the render window. Each stays null until its first draw adds the
	/// subset; later draws call ReplacePoints or ReplaceSurface at the same index, so update code
	/// can address the subset directly.
	/// </summary>
	private int? m_indexSubsetSelectedPoint;

	private int? m_indexSubsetGapfiller;

	private int? m_indexSubsetReportPoint;

	private int? m_indexSubsetElectrode;

	/// <summary>
	/// Lookup-table indices passed to FillListReportColor; when null or out of range of the render
	/// window's list, a new table is generated and added instead of updating one.
	/// </summary>
	private int? m_indexLookupTable;

	private int? m_indexSubsetGapfillerRollAlong;

	private int? m_indexSubsetReportPointRollAlong;

	private int? m_indexSubsetElectrodeRollAlong;

	private int? m_indexLookupTableRollAlong;

	/// <summary>
	/// Dependency properties, so the owning page can bind the parent page, the redraw request and
	/// the roll-along switch in XAML.
	/// </summary>
	public static DependencyProperty PageParentProperty = DependencyProperty.Register("PageParent", typeof (Page2D), typeof (GraphUserControl));

	public static DependencyProperty NeedUpdateGraphProperty = DependencyProperty.Register("NeedUpdateGraph", typeof (bool), typeof (GraphUserControl));

	public static DependencyProperty DrawRollAlongProperty = DependencyProperty.Register("DrawRollAlong", typeof (bool), typeof (GraphUserControl));

	private bool m_activeProgressRingGraph;

	private Visibility m_visibilityShowGapfillerButton;

	private bool m_showGapfillerChecked;

	private bool m_adapt_ratio_to_window = true;

	private bool m_buttonAnimateEnabled = true;

	private bool m_show3DPlotChecked;

	private bool m_step_by_step_active;

	private bool m_autoAnimate;

	private bool m_buttonSpeedMinusEnabled;

	private bool m_buttonSpeedPlusEnabled;

	private bool m_stepByStepOneStepEnabled;

	protected double ElevationAngleDegree { get; set; } = 45.0;

	protected double AzimuthAngleDegree { get; set; } = 45.0;

	/// <summary>
	/// Clamped by TimerIntervalMilliseconds into [TimerIntervalMillisecondsMin,
	/// TimerIntervalMillisecondsMax] and moved by TimerIntervalMillisecondsStep.
	/// </summary>
	private int m_timerIntervalMilliseconds = 500;

	public int TimerIntervalMillisecondsMin { get; } = 100;

	public int TimerIntervalMillisecondsMax { get; } = 1000;

	public int TimerIntervalMillisecondsStep { get; } = 100;

	private bool m_showElectrodeChecked = true;

	private bool m_show2DScatterPlotChecked = true;

	/// <summary>
	/// Text shown under the graph; step-by-step mode replaces it with the range of quadripoles in
	/// the current step.
	/// </summary>
	private string m_textInfoClickedPoint = Properties.Resources.ClickGraphGetInfo;

	public event PropertyChangedEventHandler PropertyChanged;

	/// <summary>
	/// Raises PropertyChanged for XAML bindings; because DataContext is this control, every bound
	/// property relies on it.
	/// </summary>
	protected void OnPropertyChanged([CallerMemberName]  string name = null)
	{
		this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
	}

	/// <summary>
	/// Set to false at the end of DrawGraph. InitControl returns early when it is false, unless the
	/// rereading of preferences found a changed colour.
	/// </summary>
	public bool NeedUpdateGraph
	{
		get
		{
			return (bool)this.GetValue(NeedUpdateGraphProperty);
		}
		set
		{
			this.SetValue(NeedUpdateGraphProperty, value);
		}
	}

	public Page2D PageParent
	{
		get
		{
			return (Page2D)this.GetValue(PageParentProperty);
		}
		set
		{
			this.SetValue(PageParentProperty, value);
		}
	}

	public bool DrawingRollAlong
	{
		get
		{
			return (bool)this.GetValue(DrawRollAlongProperty);
		}
		set
		{
			this.SetValue(DrawRollAlongProperty, value);
		}
	}

	/// <summary>
	/// Point colours, as 0–255 RGB, used only while step-by-step is active, chosen by each point's
	/// StatePoint. Lookups use the indexer, so a state without an entry here throws.
	/// </summary>
	private Dictionary<StatePoint, int[]> RgbByState = new Dictionary<StatePoint, int[]>
	{
		{
			StatePoint.Base,
			new int[3] { 196, 196, 196 }
		},
		{
			StatePoint.New,
			new int[3] { 168, 254, 255 }
		},
		{
			StatePoint.Current,
			new int[3] { 94, 100, 255 }
		},
		{
			StatePoint.Next,
			new int[3] { 196, 196, 196 }
		},
		{
			StatePoint.Injection,
			new int[3] { 255, 0, 0 }
		},
		{
			StatePoint.Measurement,
			new int[3] { 0, 0, 255 }
		}
	};

	/// <summary>
	/// Uniform colour given to the original sequence's report points while a roll-along is drawn
	/// and those points are not being stepped through.
	/// </summary>
	private int[] RgbReportPointRollAlong = new int[3] { 173, 173, 173 };

	private DispatcherTimer m_timerAnimateStepByStep = new DispatcherTimer();

	/// <summary>
	/// Positions and colours of the selected-point subset, drawn two pixels larger than the other
	/// points and hidden whenever the graph is redrawn or stepping starts.
	/// </summary>
	private List<Point3D> m_selectedPoints = new List<Point3D>();

	private List<Point3D> m_selectedPointsColors = new List<Point3D>();

	/// <summary>
	/// Replaced by ReadRegistry, the settings dialog or UpdateBackgroundGraphColor, and pushed to
	/// the render window on every draw.
	/// </summary>
	public Color BackgroundColor { get; set; } = Color.FromRgb(220, 220, 220);

	private LUTMode m_report_point_lut_mode = LUTMode.CATEGORICAL;

	/// <summary>
	/// Clamps before storing, for example 50 becomes 100 and 1200 becomes 1000, then pushes the
	/// result into the timer so a running animation uses the new interval from its next tick.
	/// </summary>
	public int TimerIntervalMilliseconds
	{
		get
		{
			return this.m_timerIntervalMilliseconds;
		}
		set
		{
			if (value < this.TimerIntervalMillisecondsMin)
			{
				this.m_timerIntervalMilliseconds = this.TimerIntervalMillisecondsMin;
			}
			else if (value > this.TimerIntervalMillisecondsMax)
			{
				this.m_timerIntervalMilliseconds = this.TimerIntervalMillisecondsMax;
			}
			else
			{
				this.m_timerIntervalMilliseconds = value;
			}

			this.m_timerAnimateStepByStep.Interval = TimeSpan.FromMilliseconds(this.TimerIntervalMilliseconds);
			this.OnPropertyChanged("m_timerIntervalMilliseconds");
		}
	}

	/// <summary>
	/// Controls whether the gap-filler subsets are shown; UpdateVisibilityGapfillerElectrode reads
	/// it. VisibilityShowGapfillerButton forces it to false when the button is hidden.
	/// </summary>
	public bool ShowGapfillerChecked
	{
		get
		{
			return this.m_showGapfillerChecked;
		}
		set
		{
			this.m_showGapfillerChecked = value;
			this.OnPropertyChanged("ShowGapfillerChecked");
		}
	}

	/// <summary>
	/// Auto-property, so each writer raises PropertyChanged by hand. InitControl sets it false
	/// before a redraw; every drawing exit path, including cancellation, sets it back to true.
	/// </summary>
	public bool IsThreadIsNotBusy { get; set; }

	/// <summary>
	/// When false, GetScaleCamera returns a unit scale so the scene keeps its real proportions.
	/// </summary>
	public bool AdaptRatioToWindow
	{
		get
		{
			return this.m_adapt_ratio_to_window;
		}
		set
		{
			this.m_adapt_ratio_to_window = value;
			this.OnPropertyChanged("AdaptRatioToWindow");
		}
	}

	public bool ButtonAnimateEnabled
	{
		get
		{
			return this.m_buttonAnimateEnabled;
		}
		set
		{
			this.m_buttonAnimateEnabled = value;
			this.OnPropertyChanged("ButtonAnimateEnabled");
		}
	}

	public bool Show2DScatterPlotChecked
	{
		get
		{
			return this.m_show2DScatterPlotChecked;
		}
		set
		{
			this.m_show2DScatterPlotChecked = value;
			this.OnPropertyChanged("Show2DScatterPlotChecked");
		}
	}

	public bool Show3DPlotChecked
	{
		get
		{
			return this.m_show3DPlotChecked;
		}
		set
		{
			this.m_show3DPlotChecked = value;
			this.OnPropertyChanged("Show3DPlotChecked");
		}
	}

	/// <summary>
	/// The size is stored in the GraphData singleton, so every instance shares it. After clamping
	/// into [1, 20], it is pushed to every subset already drawn. The selected-point subset gets
	/// size + 2. The report-point subsets are touched only in scatter mode, because in 3D mode that
	/// index holds a surface.
	/// </summary>
	public int SizePoint
	{
		get
		{
			return GraphData.Instance.SizePoint;
		}
		set
		{
			if (value < this.MinSizePoint)
			{
				GraphData.Instance.SizePoint = this.MinSizePoint;
			}
			else if (value > this.MaxSizePoint)
			{
				GraphData.Instance.SizePoint = this.MaxSizePoint;
			}
			else
			{
				GraphData.Instance.SizePoint = value;
			}

			if (this.m_renderWindow != null)
			{
				if (this.Show2DScatterPlotChecked && this.m_indexSubsetReportPoint.HasValue)
				{
					this.m_renderWindow.m_subsets[this.m_indexSubsetReportPoint.Value].SetActorPointSize(GraphData.Instance.SizePoint);
				}

				if (this.m_indexSubsetGapfiller.HasValue)
				{
					this.m_renderWindow.m_subsets[this.m_indexSubsetGapfiller.Value].SetActorPointSize(GraphData.Instance.SizePoint);
				}

				if (this.m_indexSubsetElectrode.HasValue)
				{
					this.m_renderWindow.m_subsets[this.m_indexSubsetElectrode.Value].SetActorPointSize(GraphData.Instance.SizePoint);
				}

				if (this.m_indexSubsetSelectedPoint.HasValue)
				{
					this.m_renderWindow.m_subsets[this.m_indexSubsetSelectedPoint.Value].SetActorPointSize(GraphData.Instance.SizePoint + 2);
				}

				if (this.Show2DScatterPlotChecked && this.m_indexSubsetReportPointRollAlong.HasValue)
				{
					this.m_renderWindow.m_subsets[this.m_indexSubsetReportPointRollAlong.Value].SetActorPointSize(GraphData.Instance.SizePoint);
				}

				if (this.m_indexSubsetGapfillerRollAlong.HasValue)
				{
					this.m_renderWindow.m_subsets[this.m_indexSubsetGapfillerRollAlong.Value].SetActorPointSize(GraphData.Instance.SizePoint);
				}

				if (this.m_indexSubsetElectrodeRollAlong.HasValue)
				{
					this.m_renderWindow.m_subsets[this.m_indexSubsetElectrodeRollAlong.Value].SetActorPointSize(GraphData.Instance.SizePoint);
				}

				// Renders once after all subsets are resized rather than once per subset.
				this.GraphRenderControl.RenderWindow.Render();
			}

			this.OnPropertyChanged("SizePoint");
		}
	}

	public int MinSizePoint { get; } = 1;

	public int MaxSizePoint { get; } = 20;

	public static int MaxCoefSpacing => TerraDeviceCli.MaxCoefSpacing;

	public string TextInfoClickedPoint
	{
		get
		{
			return this.m_textInfoClickedPoint;
		}
		set
		{
			this.m_textInfoClickedPoint = value;
			this.OnPropertyChanged("TextInfoClickedPoint");
		}
	}

	public int MaxProgressBarStepByStep { get; set; } = 100;

	public int PositionProgressBarStepByStep { get; set; }

	/// <summary>
	/// Setting the same value does nothing, so repeated bindings do not restart the walk.
	/// Auto-animation is always stopped first. Entering the mode hides the selected point and
	/// starts from the first injection. Leaving it recolours every point with its normal colours
	/// through UpdateAllPoints and re-renders.
	/// </summary>
	public bool StepByStepActive
	{
		get
		{
			return this.m_step_by_step_active;
		}
		set
		{
			if (this.m_step_by_step_active == value)
			{
				return;
			}
			this.AutoAnimate = false;
			this.m_step_by_step_active = value;
			this.OnPropertyChanged("StepByStepActive");
			this.StepByStepOneStepEnabled = this.m_step_by_step_active;
			if (this.m_step_by_step_active)
			{
				if (this.m_renderWindow != null)
				{
					this.TextInfoClickedPoint = Properties.Resources.ClickGraphGetInfo;
					if (this.m_indexSubsetSelectedPoint.HasValue)
					{
						this.m_renderWindow.m_subsets[this.m_indexSubsetSelectedPoint.Value].SetVisibility(false);
					}
				}

				// StartStepByStep may call into the device to compute injections; a failure is
				// logged and leaves the mode flag set.
				try
				{
					this.StartStepByStep();
				}
				catch (Exception ex)
				{
					LoggerUI.Instance.Add(ESystemLog.GraphUserControl, "StepByStepActive - StartStepByStep() : " + ex.Message, SeverityLogger.Error);
				}
			}
			else
			{
				this.TextInfoClickedPoint = Properties.Resources.ClickGraphGetInfo;
				this.UpdateAllPoints();
				if (this.m_renderWindow != null)
				{
					this.m_renderWindow.Render();
					this.GraphRenderControl.RenderWindow.Render();
				}
			}
		}
	}

	/// <summary>
	/// The speed buttons follow the flag but their setters may still disable them at the interval
	/// limits. The single-step button is enabled only while stepping without the timer. The timer
	/// is started or stopped to match the flag.
	/// </summary>
	public bool AutoAnimate
	{
		get
		{
			return this.m_autoAnimate;
		}
		set
		{
			this.m_autoAnimate = value;
			this.OnPropertyChanged("AutoAnimate");
			this.ButtonSpeedMinusEnabled = this.m_autoAnimate;
			this.ButtonSpeedPlusEnabled = this.m_autoAnimate;
			if (this.StepByStepActive)
			{
				this.StepByStepOneStepEnabled = !this.m_autoAnimate;
			}
			else
			{
				StepByStepOneStepEnabled = false;
			}

			try
			{
				this.AutoAnimateStepByStep(value);
			}
			catch (Exception ex)
			{
				LoggerUI.Instance.Add(ESystemLog.GraphUserControl, "Auto animate : " + ex.Message, SeverityLogger.Error);
				global::System.Windows.MessageBox.Show(ex.Message);
			}
		}
	}

	/// <summary>
	/// Refuses to enable when one more step would go below the minimum interval. For example, at
	/// 100 ms, 100 − 100 = 0 &lt; 100, so the button stays disabled.
	/// </summary>
	public bool ButtonSpeedMinusEnabled
	{
		get
		{
			return this.m_buttonSpeedMinusEnabled;
		}
		set
		{
			if (value && this.TimerIntervalMilliseconds - this.TimerIntervalMillisecondsStep < this.TimerIntervalMillisecondsMin)
			{
				this.m_buttonSpeedMinusEnabled = false;
			}
			else
			{
				this.m_buttonSpeedMinusEnabled = value;
			}

			this.OnPropertyChanged("ButtonSpeedMinusEnabled");
		}
	}

	/// <summary>
	/// Refuses to enable when one more step would exceed the maximum interval. For example, at 1000
	/// ms, 1000 + 100 &gt; 1000, so the button stays disabled.
	/// </summary>
	public bool ButtonSpeedPlusEnabled
	{
		get
		{
			return this.m_buttonSpeedPlusEnabled;
		}
		set
		{
			if (value && this.TimerIntervalMilliseconds + this.TimerIntervalMillisecondsStep > this.TimerIntervalMillisecondsMax)
			{
				this.m_buttonSpeedPlusEnabled = false;
			}
			else
			{
				this.m_buttonSpeedPlusEnabled = value;
			}

			this.OnPropertyChanged("ButtonSpeedPlusEnabled");
		}
	}

	public bool StepByStepOneStepEnabled
	{
		get
		{
			return this.m_stepByStepOneStepEnabled;
		}
		set
		{
			this.m_stepByStepOneStepEnabled = value;
			this.OnPropertyChanged("StepByStepOneStepEnabled");
		}
	}

	/// <summary>
	/// Also notifies the two derived visibilities, which have no setters of their own, so the graph
	/// and the progress ring swap.
	/// </summary>
	public bool IsActiveProgressRingGraph
	{
		get
		{
			return this.m_activeProgressRingGraph;
		}
		set
		{
			this.m_activeProgressRingGraph = value;
			this.OnPropertyChanged("IsActiveProgressRingGraph");
			this.OnPropertyChanged("VisibilityProgressGraph");
			this.OnPropertyChanged("VisibilityGraph");
		}
	}

	/// <summary>
	/// Hidden rather than Collapsed, so the graph host keeps its layout size while the progress
	/// ring is shown.
	/// </summary>
	public Visibility VisibilityGraph
	{
		get
		{
			if (!this.m_activeProgressRingGraph)
			{
				return Visibility.Visible;
			}
			return Visibility.Hidden;
		}
	}

	public Visibility VisibilityProgressGraph
	{
		get
		{
			if (!this.m_activeProgressRingGraph)
			{
				return Visibility.Hidden;
			}
			return Visibility.Visible;
		}
	}

	/// <summary>
	/// Hiding the button also unchecks the gap-filler toggle, so a hidden gap-filler subset cannot
	/// be left visible without a way to switch it off.
	/// </summary>
	public Visibility VisibilityShowGapfillerButton
	{
		get
		{
			return this.m_visibilityShowGapfillerButton;
		}
		set
		{
			this.m_visibilityShowGapfillerButton = value;
			if (this.m_visibilityShowGapfillerButton != Visibility.Visible)
			{
				this.ShowGapfillerChecked = false;
			}
			this.OnPropertyChanged("VisibilityShowGapfillerButton");
		}
	}

	public bool ShowElectrodesChecked
	{
		get
		{
			return this.m_showElectrodeChecked;
		}
		set
		{
			this.m_showElectrodeChecked = value;
			this.OnPropertyChanged("ShowElectrodesChecked");
		}
	}

	/// <summary>
	/// ReadRegistry runs before InitializeComponent, so stored colours are in place before bindings
	/// first read them. The initial point size comes from the electrode count when a parent page is
	/// set. For example, 100 electrodes gives 5, 200 gives 3, and 300 gives 2.
	/// </summary>
	public GraphUserControl()
	{
		this.ReadRegistry();
		this.InitializeComponent();
		base.DataContext = this;
		if (this.PageParent is { })
		{
			if (this.PageParent.m_device.Grid.NbElectrodes < 128)
			{
				this.SizePoint = 5;
			}
			else if (this.PageParent.m_device.Grid.NbElectrodes >= 128 && this.PageParent.m_device.Grid.NbElectrodes < 256)
			{
				this.SizePoint = 3;
			}
			else
			{
				this.SizePoint = 2;
			}
		}

		// Cancellation support is needed because FinishAllThread and InitControl call CancelAsync.
		this.m_drawGraphWorker.WorkerSupportsCancellation = true;
		this.m_drawGraphWorker.DoWork += this.DrawGraphWorker_DoWork;
		this.m_drawGraphWorker.RunWorkerCompleted += this.DrawGraphWorker_RunWorkerCompleted;
		this.m_timerAnimateStepByStep.Interval = TimeSpan.FromMilliseconds(this.TimerIntervalMilliseconds);
		this.m_timerAnimateStepByStep.Tick += this.TimerAnimateStepByStep_Tick;
		this.IsActiveProgressRingGraph = false;
	}

	/// <summary>
	/// Loads the report-point colour scheme, background colour and electrode colour from the
	/// current user's registry. Any missing subkey on the path returns with nothing changed. A
	/// missing BackgroundColor subkey also skips the electrode colour, because that return comes
	/// first. A value of the wrong type throws on the int? cast and is only logged.
	/// </summary>
	internal void ReadRegistry()
	{
		var settings = Registry.CurrentUser.OpenSubKey("Software", true)?.OpenSubKey("EvveVo", false)?.OpenSubKey("ElectreTerra", false)?.OpenSubKey("Preferences", false)?.OpenSubKey("Graph", false);
		
		if (settings == null) return;

		try
		{
			int? reportPointColor = (int?)settings.GetValue("ReportPointColor");
			if (reportPointColor.HasValue)
				this.UpdateColorReportPoint((EColorSchemes)reportPointColor.Value);
		}
		catch (Exception ex)
		{
			LoggerUI.Instance.Add(ESystemLog.MainWindow, $"Registry get value 'ReportPointColor' : {ex.Message}", SeverityLogger.Error);
		}

		// Set background color
		var bColor = settings.OpenSubKey("BackgroundColor", false);
		if (bColor == null) return;
		
		try
		{
			int? r = (int?)bColor.GetValue("BackgroundColorR");
			int? g = (int?)bColor.GetValue("BackgroundColorG");
			int? b = (int?)bColor.GetValue("BackgroundColorB");
			if (r.HasValue && g.HasValue && b.HasValue)
			{
				// In an unchecked context, the byte casts keep the low 8 bits, so a stored 300
				// would become 44.
				BackgroundColor = Color.FromRgb((byte)r.Value, (byte)g.Value, (byte)b.Value);
			}
		}
		catch (Exception ex)
		{
			LoggerUI.Instance.Add(ESystemLog.MainWindow, $"Registry get value 'BackgroundColorR, G or B' : {ex.Message}", SeverityLogger.Error);
		}
	
		// Set electrode color
		var eColor = settings.OpenSubKey("ElectrodeColor", false);
		if (eColor == null) return;
		
		try
		{
			int? r = (int?)eColor.GetValue("ElectrodeColorR");
			int? g = (int?)eColor.GetValue("ElectrodeColorG");
			int? b = (int?)eColor.GetValue("ElectrodeColorB");
			if (r.HasValue && g.HasValue && b.HasValue)
			{
				GraphData.Instance.m_electrodeColor = Color.FromRgb((byte)r.Value, (byte)g.Value, (byte)b.Value);
			}
		}
		catch (Exception ex)
		{
			LoggerUI.Instance.Add(ESystemLog.MainWindow, $"Registry get value 'ElectrodeColorR, G or B' : {ex.Message}", SeverityLogger.Error);
		}
	}

	public bool ThreadIsBusy()
	{
		return this.m_drawGraphWorker.IsBusy;
	}

	/// <summary>
	/// Records the action before cancelling, so the completion handler sees it and runs
	/// EndThreadAction instead of drawing. CancelAsync only requests cancellation; the draw methods
	/// poll CancellationPending between steps.
	/// </summary>
	public void FinishAllThread(Page2D.ECancelThreadAction action)
	{
		this.SetCancelThreadAction(action);
		if (this.m_drawGraphWorker.IsBusy)
		{
			this.m_drawGraphWorker.CancelAsync();
		}
	}

	/// <summary>
	/// BackgroundWorker raises this on the thread that started it, here the UI thread, so VTK and
	/// bound properties can be touched. The pending action is reset to None only after
	/// EndThreadAction succeeds; if it throws, the action stays set.
	/// </summary>
	private void DrawGraphWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
	{
		if (this.GetCancelThreadAction() != Page2D.ECancelThreadAction.None)
		{
			this.IsActiveProgressRingGraph = false;
			try
			{
				this.EndThreadAction();
				this.SetCancelThreadAction(Page2D.ECancelThreadAction.None);
			}
			catch (Exception ex)
			{
				LoggerUI.Instance.Add(ESystemLog.TabCreation2D, "Error end thread action : " + ex.Message, SeverityLogger.Error);
			}
			return;
		}

		DrawGraph(m_drawGraphWorker);
	}

	/// <summary>
	/// Runs off the UI thread and only fills GraphData, both the main and roll-along point lists.
	/// When both main input lists are empty, nothing is filled, including roll-along data.
	/// </summary>
	private void DrawGraphWorker_DoWork(object sender, DoWorkEventArgs e)
	{
		if (this.m_quadripoles.Count == 0 && this.m_listElectrodes.Count == 0)
		{
			return;
		}

		GraphData.Instance.FillPoints(this.m_quadripoles, this.m_listElectrodes, this.m_typeOfMeasurement, this.m_drawGraphWorker);
		GraphData.Instance.FillPointsRollAlong(this.m_quadripolesRollAlong, this.m_listElectrodesRollAlong, this.m_typeOfMeasurementRollAlong, this.m_drawGraphWorker);
	}

	/// <summary>
	/// Draws the main sequence in order: report points, gap-fillers, electrodes, then the hidden
	/// selected-point subset. It checks cancellation between steps, and a null worker skips every
	/// check. Each cancelled exit hides the ring and reports not busy, so the UI is released.
	/// </summary>
	private void DrawSequenceGraph(BackgroundWorker bw)
	{
		this.IsActiveProgressRingGraph = true;

		if (bw is { } && bw.CancellationPending)
		{
			IsActiveProgressRingGraph = false;
			IsThreadIsNotBusy = true; 
            OnPropertyChanged("IsThreadIsNotBusy");
			return;
		}

		this.DrawReportPoint();

		if (bw is { } && bw.CancellationPending)
		{
			IsActiveProgressRingGraph = false;
			IsThreadIsNotBusy = true; 
            OnPropertyChanged("IsThreadIsNotBusy");
			return;
		}

		this.DrawGapfiller();

		if (bw is { } && bw.CancellationPending)
		{
			IsActiveProgressRingGraph = false;
			IsThreadIsNotBusy = true; 
            OnPropertyChanged("IsThreadIsNotBusy");
			return;
		}

		this.DrawElectrode();

		if (bw is { } && bw.CancellationPending)
		{
			IsActiveProgressRingGraph = false;
			IsThreadIsNotBusy = true; 
            OnPropertyChanged("IsThreadIsNotBusy");
			return;
		}

		this.DrawSelectedPoint();

		if (bw is { } && bw.CancellationPending)
		{
			IsActiveProgressRingGraph = false;
			IsThreadIsNotBusy = true; 
            OnPropertyChanged("IsThreadIsNotBusy");
			return;
		}

		// Handlers are removed before being added on every draw, so each redraw keeps a single
		// subscription to the interactor style.
		if (this.m_renderWindow is { })
		{
			this.m_renderWindow.InitPointPicker();
			this.m_renderWindow.m_renderWindowInteractor.m_style.MouseMoveEvt -= this.StyleMouseMoveEvt;
			this.m_renderWindow.m_renderWindowInteractor.m_style.MouseMoveEvt += this.StyleMouseMoveEvt;
			this.m_renderWindow.m_renderWindowInteractor.m_style.LeftButtonPressEvt -= this.StyleLeftButtonMousePress;
			this.m_renderWindow.m_renderWindowInteractor.m_style.LeftButtonPressEvt += this.StyleLeftButtonMousePress;
			this.m_renderWindow.SetBackground(this.BackgroundColor.R, this.BackgroundColor.G, this.BackgroundColor.B);
		}

		// Applies the toggle states without rendering, because DrawGraph renders once at the end.
		this.UpdateVisibilityGapfillerElectrode(false);
		this.IsActiveProgressRingGraph = false;
	}

	/// <summary>
	/// Same sequence as DrawSequenceGraph for the roll-along subsets, without a selected-point
	/// subset or a mouse-move hook. It dereferences m_renderWindow directly, so it relies on
	/// InitControl having created it.
	/// </summary>
	private void DrawRollAlong(BackgroundWorker bw)
	{
		this.IsActiveProgressRingGraph = true;

		if (bw is { } && bw.CancellationPending)
		{
			IsActiveProgressRingGraph = false;
			IsThreadIsNotBusy = true; 
            OnPropertyChanged("IsThreadIsNotBusy");
			return;
		}

		this.DrawReportPointRollAlong();

		if (bw is { } && bw.CancellationPending)
		{
			IsActiveProgressRingGraph = false;
			IsThreadIsNotBusy = true; 
            OnPropertyChanged("IsThreadIsNotBusy");
			return;
		}

		this.DrawGapfillerRollAlong();

		if (bw is { } && bw.CancellationPending)
		{
			IsActiveProgressRingGraph = false;
			IsThreadIsNotBusy = true; 
            OnPropertyChanged("IsThreadIsNotBusy");
			return;
		}

		this.DrawElectrodeRollAlong();

		if (bw is { } && bw.CancellationPending)
		{
			IsActiveProgressRingGraph = false;
			IsThreadIsNotBusy = true; 
            OnPropertyChanged("IsThreadIsNotBusy");
			return;
		}

		this.m_renderWindow.InitPointPicker();
		this.m_renderWindow.m_renderWindowInteractor.m_style.LeftButtonPressEvt -= this.StyleLeftButtonMousePress;
		this.m_renderWindow.m_renderWindowInteractor.m_style.LeftButtonPressEvt += this.StyleLeftButtonMousePress;
		this.m_renderWindow.SetBackground(this.BackgroundColor.R, this.BackgroundColor.G, this.BackgroundColor.B);
		this.UpdateVisibilityGapfillerElectrode(false);
		this.IsActiveProgressRingGraph = false;
	}

	/// <summary>
	/// Collects the index of every drawn subset, with roll-along subsets only while that overlay is
	/// drawn, so the axes box bounds all visible data. It adds the axes the first time and replaces
	/// them in place afterwards, keeping m_indexCubeAxeActor stable.
	/// </summary>
	private void DrawCubeAxeActor()
	{
		if (this.m_renderWindow is null)
		{
			return;
		}

		this.IsActiveProgressRingGraph = true;
		List<int> indexSubsetsForGrid = new List<int>();
		if (this.m_indexSubsetReportPoint.HasValue)
		{
			indexSubsetsForGrid.Add(this.m_indexSubsetReportPoint.Value);
		}

		if (this.m_indexSubsetGapfiller.HasValue)
		{
			indexSubsetsForGrid.Add(this.m_indexSubsetGapfiller.Value);
		}

		if (this.m_indexSubsetElectrode.HasValue)
		{
			indexSubsetsForGrid.Add(this.m_indexSubsetElectrode.Value);
		}

		if (this.DrawingRollAlong)
		{
			if (this.m_indexSubsetReportPointRollAlong.HasValue)
			{
				indexSubsetsForGrid.Add(this.m_indexSubsetReportPointRollAlong.Value);
			}

			if (this.m_indexSubsetGapfillerRollAlong.HasValue)
			{
				indexSubsetsForGrid.Add(this.m_indexSubsetGapfillerRollAlong.Value);
			}

			if (this.m_indexSubsetElectrodeRollAlong.HasValue)
			{
				indexSubsetsForGrid.Add(this.m_indexSubsetElectrodeRollAlong.Value);
			}
		}

		if (!this.m_indexCubeAxeActor.HasValue)
		{
			this.m_indexCubeAxeActor = this.m_renderWindow.AddCubeAxe(indexSubsetsForGrid);
		}
		else
		{
			this.m_renderWindow.ReplaceCubeAxe(this.m_indexCubeAxeActor.Value, indexSubsetsForGrid);
		}

		this.SetCubeActorAxeLabel();
		this.IsActiveProgressRingGraph = false;
	}

	/// <summary>
	/// Resets the camera to look along +Y from −Y with Z up, then turns it 45° in azimuth and 25°
	/// in elevation on the 3D page, or leaves it front-on elsewhere. The ratio transform is applied
	/// before ResetCamera so the fit uses the scaled scene, then the camera zooms by 1.5.
	/// </summary>
	private void SetCamera()
	{
		if (this.m_renderWindow is null)
		{
			return;
		}

		vtkCamera cameraPtr = this.m_renderWindow.Renderer.GetActiveCamera();
		cameraPtr.SetViewUp(0.0, 0.0, 1.0);
		cameraPtr.SetFocalPoint(0.0, 0.0, 0.0);
		cameraPtr.SetPosition(0.0, -1.0, 0.0);

		if (MainWindow.EPage.page3D == ((MainWindow)Application.Current.MainWindow).Page)
		{
			cameraPtr.Azimuth(45.0);
			cameraPtr.Elevation(25.0);
		}
		else
		{
			cameraPtr.Azimuth(0.0);
			cameraPtr.Elevation(0.0);
		}

		this.ChangeRatio(cameraPtr);
		this.m_renderWindow.Renderer.ResetCamera();
		cameraPtr.Zoom(1.5);
		this.GraphRenderControl.RenderWindow.Render();
	}

	/// <summary>
	/// Runs on the UI thread, either from the worker's completion or from InitControl with a null
	/// worker. VTK warnings are shown only in advanced mode. A roll-along failure is logged, and
	/// the main sequence, axes and camera still finish. Axes follow the subsets because they take
	/// their bounds, and the camera follows the axes because GetScaleCamera reads their bounds.
	/// </summary>
	private void DrawGraph(BackgroundWorker bw)
	{
		LogTimer logTimer = new LogTimer();
		if (this.PageParent is null || bw is { } && bw.CancellationPending)
		{
			IsActiveProgressRingGraph = false;
			IsThreadIsNotBusy = true;
			OnPropertyChanged("IsThreadIsNotBusy");
			return;
		}

		bool isAdvencedMode = ((MainWindow)Application.Current.MainWindow).IsAdvancedMode;
		if (isAdvencedMode)
		{
			vtkObject.GlobalWarningDisplayOn();
		}
		else
		{
			vtkObject.GlobalWarningDisplayOff();
		}

		this.DrawSequenceGraph(bw);
		if (this.DrawingRollAlong)
		{
			try
			{
				this.DrawRollAlong(bw);
			}
			catch (Exception ex)
			{
				LoggerUI.Instance.Add(ESystemLog.GraphUserControl, "draw roll along : " + ex, SeverityLogger.Error);
			}
		}

		this.DrawCubeAxeActor();
		this.GraphRenderControl.RenderWindow.Render();
		this.SetCamera();
		logTimer.Stop(ESystemLog.TabGraph2D, "DrawGraph");
		this.IsThreadIsNotBusy = true;
		this.OnPropertyChanged("IsThreadIsNotBusy");
		// Clearing the request makes the next InitControl a no-op unless preferences changed or
		// the owner sets it again.
		this.NeedUpdateGraph = false;
	}

	/// <summary>
	/// Shows a hand cursor when the mouse is over a picked data point. It picks at the event
	/// position, rebuilds a point locator on the picked actor's input and checks that a closest
	/// point exists. Any missing actor, mapper or input clears the override. Mouse.OverrideCursor
	/// is global to the application, so every early exit resets it to null.
	/// </summary>
	private void MouseMoveOnGraph()
	{
		if (this.m_renderWindow is null || this.StepByStepActive)
		{
			Mouse.OverrideCursor = null;
			return;
		}

		int[] eventPosition = this.m_renderWindow.m_renWin.GetInteractor().GetEventPosition();
		int eventPositionX = eventPosition[0];
		int eventPositionY = eventPosition[1];
		_ = this.m_renderWindow.m_renderWindowInteractor.m_style.FindPokedRenderer(eventPositionX, eventPositionY);
		this.m_renderWindow.m_pickerMouseCursor.Pick(eventPositionX, eventPositionY, 0.0, this.m_renderWindow.Renderer);
		double[] pickPosition = this.m_renderWindow.m_pickerMouseCursor.GetPickPosition();
		vtkActor actor = this.m_renderWindow.m_pickerMouseCursor.GetActor();
		if (actor is null)
		{
			Mouse.OverrideCursor = null;
			return;
		}

		vtkMapper mapper = actor.GetMapper();
		if (mapper is null)
		{
			Mouse.OverrideCursor = null;
			return;
		}

		vtkDataSet input = mapper.GetInput();
		if (input is null)
		{
			Mouse.OverrideCursor = null;
			return;
		}

		this.m_renderWindow.m_staticPointLocator.SetDataSet(input);
		this.m_renderWindow.m_staticPointLocator.BuildLocator();
		long closestPointId = this.m_renderWindow.m_staticPointLocator.FindClosestPoint(pickPosition[0], pickPosition[1], pickPosition[2]);
		if (closestPointId >= 0L)
		{
			if (base.Cursor != Cursors.Hand)
			{
				Mouse.OverrideCursor = Cursors.Hand;
			}
		}
		else
		{
			Mouse.OverrideCursor = null;
		}
	}

	/// <summary>
	/// Handles the click first, then forwards to the trackball style, so camera rotation still
	/// starts on the same press. A selection failure is logged and does not block the forward.
	/// </summary>
	private void StyleLeftButtonMousePress(vtkObject sender, vtkObjectEventArgs e)
	{
		try
		{
			this.SelectPointOnGraph();
		}
		catch (Exception ex)
		{
			LoggerUI.Instance.Add(ESystemLog.GraphUserControl, "Fail select point on graph : " + ex.Message, SeverityLogger.Error);
		}
		vtkInteractorStyleTrackballCamera vtkInteractorStyleTrackballCamera = (vtkInteractorStyleTrackballCamera)sender;
		vtkInteractorStyleTrackballCamera?.OnLeftButtonDown();
	}

	/// <summary>
	/// Forwards to the trackball style after updating the cursor, so dragging keeps rotating the
	/// camera.
	/// </summary>
	private void StyleMouseMoveEvt(vtkObject sender, vtkObjectEventArgs e)
	{
		try
		{
			this.MouseMoveOnGraph();
		}
		catch (Exception ex)
		{
			LoggerUI.Instance.Add(ESystemLog.GraphUserControl, "Fail select point on graph : " + ex.Message, SeverityLogger.Error);
		}
		vtkInteractorStyleTrackballCamera vtkInteractorStyleTrackballCamera = (vtkInteractorStyleTrackballCamera)sender;
		vtkInteractorStyleTrackballCamera?.OnMouseMove();
	}

	/// <summary>
	/// Copies positions out of the state points; colours come from GraphData's gap-filler colour
	/// list. The subset is built before the render-window check, so without a window it is simply
	/// dropped.
	/// </summary>
	private void DrawGapfiller()
	{
		int opacity = this.DrawingRollAlong ? m_opacity_original_seq : 255;
		List<Point3D> positions = new List<Point3D>();
		foreach (Point3DState point in GraphData.Instance.m_gapfillerPoints)
		{
			positions.Add(new Point3D(point.X, point.Y, point.Z));
		}

		SubsetPoint3D subsetPoint3D = new SubsetPoint3D(positions, GraphData.Instance.m_gapfillerColors, "Gapfiller", opacity);
		subsetPoint3D.SetActorPointSize(this.SizePoint);
		if (this.m_renderWindow is null)
		{
			return;
		}

		if (!this.m_indexSubsetGapfiller.HasValue)
		{
			this.m_indexSubsetGapfiller = this.m_renderWindow.AddPoints(subsetPoint3D);
		}
		else
		{
			this.m_renderWindow.ReplacePoints(this.m_indexSubsetGapfiller.Value, subsetPoint3D);
		}
	}

	private void DrawGapfillerRollAlong()
	{
		List<Point3D> positions = new List<Point3D>();
		foreach (Point3DState point in GraphData.Instance.m_gapfillerPointsRollAlong)
		{
			positions.Add(new Point3D(point.X, point.Y, point.Z));
		}

		SubsetPoint3D subsetPoint3D = new SubsetPoint3D(positions, GraphData.Instance.m_gapfillerColorsRollAlong, "Gapfiller roll along", 255);
		subsetPoint3D.SetActorPointSize(this.SizePoint);
		if (this.m_renderWindow is null)
		{
			return;
		}

		if (!this.m_indexSubsetGapfillerRollAlong.HasValue)
		{
			this.m_indexSubsetGapfillerRollAlong = this.m_renderWindow.AddPoints(subsetPoint3D);
		}
		else
		{
			this.m_renderWindow.ReplacePoints(this.m_indexSubsetGapfillerRollAlong.Value, subsetPoint3D);
		}
	}

	/// <summary>
	/// Refills the electrode list from the parent page's device before building the subset, so
	/// electrode positions reflect the current grid.
	/// </summary>
	private void DrawElectrode()
	{
		this.FillListElectrode();
		int opacity = this.DrawingRollAlong ? m_opacity_original_seq : 255;
		List<Point3D> positions = new List<Point3D>();
		foreach (Point3DState electrodePoint in GraphData.Instance.m_electrodePoints)
		{
			positions.Add(new Point3D(electrodePoint.X, electrodePoint.Y, electrodePoint.Z));
		}

		SubsetPoint3D subsetPoint3D = new SubsetPoint3D(positions, GraphData.Instance.m_electrodeColors, "Electrode", opacity);
		subsetPoint3D.SetActorPointSize(this.SizePoint);
		if (this.m_renderWindow is null)
		{
			return;
		}

		if (!this.m_indexSubsetElectrode.HasValue)
		{
			this.m_indexSubsetElectrode = this.m_renderWindow.AddPoints(subsetPoint3D);
		}
		else
		{
			this.m_renderWindow.ReplacePoints(this.m_indexSubsetElectrode.Value, subsetPoint3D);
		}
	}

	private void DrawElectrodeRollAlong()
	{
		this.FillListElectrodeRollAlong();
		List<Point3D> positions = new List<Point3D>();
		foreach (Point3DState electrodePoint in GraphData.Instance.m_electrodePointsRollAlong)
		{
			positions.Add(new Point3D(electrodePoint.X, electrodePoint.Y, electrodePoint.Z));
		}

		SubsetPoint3D subsetPoint3D = new SubsetPoint3D(positions, GraphData.Instance.m_electrodeColorsRollAlong, "Electrode roll along", 255);
		subsetPoint3D.SetActorPointSize(this.SizePoint);
		if (this.m_renderWindow is null)
		{
			return;
		}

		if (!this.m_indexSubsetElectrodeRollAlong.HasValue)
		{
			this.m_indexSubsetElectrodeRollAlong = this.m_renderWindow.AddPoints(subsetPoint3D);
		}
		else
		{
			this.m_renderWindow.ReplacePoints(this.m_indexSubsetElectrodeRollAlong.Value, subsetPoint3D);
		}
	}

	/// <summary>
	/// Created hidden; it is shown only by selection code, and redraws keep it hidden until a point
	/// is selected again.
	/// </summary>
	private void DrawSelectedPoint()
	{
		SubsetPoint3D subsetPoint3D = new SubsetPoint3D(this.m_selectedPoints, this.m_selectedPointsColors, "Selected points", 255);
		subsetPoint3D.SetActorPointSize(this.SizePoint + 2);
		subsetPoint3D.SetVisibility(false);
		if (this.m_renderWindow is null)
		{
			return;
		}

		if (!this.m_indexSubsetSelectedPoint.HasValue)
		{
			this.m_indexSubsetSelectedPoint = this.m_renderWindow.AddPoints(subsetPoint3D);
		}
		else
		{
			this.m_renderWindow.ReplacePoints(this.m_indexSubsetSelectedPoint.Value, subsetPoint3D);
		}
	}

	/// <summary>
	/// The Z axis gets the depth label for time measurements and the report-point label otherwise.
	/// It does nothing until the axes exist.
	/// </summary>
	private void SetCubeActorAxeLabel()
	{
		if (!this.m_indexCubeAxeActor.HasValue)
		{
			return;
		}

		this.m_renderWindow.m_listCubeAxeActor[this.m_indexCubeAxeActor.Value].LabelAxisX = Properties.Resources.XSpacingM;
		this.m_renderWindow.m_listCubeAxeActor[this.m_indexCubeAxeActor.Value].LabelAxisY = Properties.Resources.YSpacingM;

		if (this.PageParent is { } && this.PageParent.m_device.Grid.TypeOfMeasurement == ETypeOfMeasurementCLI.Time)
		{
			this.m_renderWindow.m_listCubeAxeActor[this.m_indexCubeAxeActor.Value].LabelAxisZ = Properties.Resources.ZSpacingM;
		}
		else
		{
			this.m_renderWindow.m_listCubeAxeActor[this.m_indexCubeAxeActor.Value].LabelAxisZ = Properties.Resources.ReportPointM;
		}
	}

	/// <summary>
	/// Chooses the background from the detected application theme: slate grey for Dark, light grey
	/// for Light, no theme or any other scheme. It dereferences m_renderWindow, so it must not run
	/// before InitControl.
	/// </summary>
	public void UpdateBackgroundGraphColor(bool render = true)
	{
		Theme theme = ThemeManager.Current.DetectTheme(Application.Current);
		string baseColorScheme = theme != null ? theme.BaseColorScheme : "Light";
		this.BackgroundColor = Color.FromRgb(112, 128, 144);

		switch (baseColorScheme)
		{
			case "Dark":
			{
				this.BackgroundColor = Color.FromRgb(112, 128, 144);
				break;
			}
			case "Light":
			default:
			{
				this.BackgroundColor = Color.FromRgb(220, 220, 220);
				break;
			}
		}

		this.m_renderWindow.SetBackground(this.BackgroundColor.R, this.BackgroundColor.G, this.BackgroundColor.B);
		if (render)
		{
			this.GraphRenderControl.RenderWindow.Render();
		}
	}

	private void SettingGraphButton_Click(object sender, RoutedEventArgs e)
	{
		this.OpenSettings();
	}

	private void FillScreenButton_Click(object sender, RoutedEventArgs e)
	{
		this.FillScreen();
	}

	private void Elevation45Button_Click(object sender, RoutedEventArgs e)
	{
		this.Elevation(this.ElevationAngleDegree);
	}

	private void Azimuth45Button_Click(object sender, RoutedEventArgs e)
	{
		this.Azimuth(this.AzimuthAngleDegree);
	}

	private void XZButton_Click(object sender, RoutedEventArgs e)
	{
		this.SetCameraViewXZ();
	}

	private void XYButton_Click(object sender, RoutedEventArgs e)
	{
		this.SetCameraViewXY();
	}

	private void YZButton_Click(object sender, RoutedEventArgs e)
	{
		this.SetCameraViewYZ();
	}

	private void ZoomOutButton_Click(object sender, RoutedEventArgs e)
	{
		this.ZoomOut();
	}

	private void ZoomInButton_Click(object sender, RoutedEventArgs e)
	{
		this.ZoomIn();
	}

	private void ShowGapfillerButton_Click(object sender, RoutedEventArgs e)
	{
		this.UpdateVisibilityGapfillerElectrode();
	}

	private void ShowElectrodesButton_Click(object sender, RoutedEventArgs e)
	{
		this.UpdateVisibilityGapfillerElectrode();
	}

	/// <summary>
	/// Keyboard shortcuts for the graph host. A and E rotate by the configured angles. Ctrl+E and
	/// Ctrl+G toggle electrodes and gap-fillers. Ctrl+Z, Ctrl+Y and Ctrl+X select the XY, XZ and YZ
	/// views. Plus or F7 zooms in, and minus or F6 zooms out.
	/// </summary>
	private void WindowsFormsHostGraph_KeyDown(object sender, KeyEventArgs e)
	{
		if (this.m_renderWindow is null)
		{
			return;
		}

		Key key = e.Key;
		switch (key)
		{
			case Key.A:
			{
				this.Azimuth(this.AzimuthAngleDegree);
				break;
			}
			case Key.E:
			{
				if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
				{
					this.ShowElectrodesChecked = !this.ShowElectrodesChecked;
					this.UpdateVisibilityGapfillerElectrode();
				}
				else
				{
					this.Elevation(this.ElevationAngleDegree);
				}

				break;
			}
			case Key.G:
			{
				if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
				{
					this.ShowGapfillerChecked = !this.ShowGapfillerChecked;
					this.UpdateVisibilityGapfillerElectrode();
				}

				break;
			}
			case Key.Z:
			{
				if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
				{
					this.SetCameraViewXY();
				}

				break;
			}
			case Key.Y:
			{
				if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
				{
					this.SetCameraViewXZ();
				}

				break;
			}
			case Key.X:
			{
				if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
				{
					this.SetCameraViewYZ();
				}

				break;
			}
			case Key.Add:
			case Key.F7:
			{
				this.ZoomIn();
				break;
			}
			case Key.Subtract:
			case Key.F6:
			{
				this.ZoomOut();
				break;
			}
		}
	}

	/// <summary>
	/// Entry point for showing the graph. It snapshots the preference values, rereads the registry,
	/// and requests a redraw if any differ. It creates the RenderWindow once, then returns unless a
	/// redraw is needed. Point data is refilled through the worker when GraphData is not filled or
	/// UpdatePoint is set; otherwise it draws directly on this thread.
	/// </summary>
	public void InitControl()
	{
		bool report_point_rainbow = this.m_report_point_rainbow;
		ColorSchemes report_point_color_schemes = this.m_report_point_color_schemes;
		Color backgroundColor = this.BackgroundColor;
		Color? electrodeColor = GraphData.Instance.m_electrodeColor;
		this.ReadRegistry();
		if (report_point_rainbow != this.m_report_point_rainbow || report_point_color_schemes != this.m_report_point_color_schemes || this.BackgroundColor != backgroundColor || electrodeColor != GraphData.Instance.m_electrodeColor)
		{
			this.NeedUpdateGraph = true;
		}

		if (this.m_renderWindow is null)
		{
			this.m_renderWindow = new RenderWindow(this.GraphRenderControl.RenderWindow);
		}

		if (!this.NeedUpdateGraph)
		{
			return;
		}

		this.IsActiveProgressRingGraph = true;
		this.IsThreadIsNotBusy = false;
		this.OnPropertyChanged("IsThreadIsNotBusy");
		// Button visibility is set from the current GraphData before drawing, so the gap-filler
		// toggle state is known when visibility is applied.
		this.UpdateButtons();
		this.Refresh();
		if (GraphData.Instance.NotFilled || this.UpdatePoint)
		{
			if (!this.m_drawGraphWorker.IsBusy)
			{
				this.m_quadripolesRollAlong.Clear();
				this.m_listElectrodesRollAlong.Clear();
				this.m_quadripoles.Clear();
				this.m_listElectrodes.Clear();
				if (this.PageParent is { })
				{
					// Roll-along inputs are taken only when the device has a roll-along; otherwise
					// they stay as the emptied lists.
					this.m_quadripoles = this.PageParent.m_device.Quadripoles;
					this.m_listElectrodes = this.PageParent.m_device.Grid.ListElectrodes;
					this.m_typeOfMeasurement = this.PageParent.m_device.Grid.TypeOfMeasurement;
					if (this.PageParent.m_device.RollAlong is { })
					{
						this.m_quadripolesRollAlong = this.PageParent.m_device.RollAlong.Quadripoles;
						this.m_listElectrodesRollAlong = this.PageParent.m_device.RollAlong.Grid.ListElectrodes;
						this.m_typeOfMeasurementRollAlong = this.PageParent.m_device.RollAlong.Grid.TypeOfMeasurement;
					}
				}

				this.UpdatePoint = false;
				this.m_drawGraphWorker.RunWorkerAsync();
			}
			else
			{
				this.SetCancelThreadAction(Page2D.ECancelThreadAction.RedrawGraphGraphPage);
				if (this.m_drawGraphWorker.IsBusy)
				{
					this.m_drawGraphWorker.CancelAsync();
				}
			}
		}
		else
		{
			this.DrawGraph(null);
		}
	}

	private void ButtonExport_Click(object sender, RoutedEventArgs e)
	{
		try
		{
			this.SaveSnapshotGraph();
		}
		catch (Exception ex)
		{
			LoggerUI.Instance.Add(ESystemLog.GraphUserControl, "Fail save spashot graph : " + ex.Message, SeverityLogger.Error);
			global::System.Windows.MessageBox.Show(Properties.Resources.MessageFailExport + " (" + ex.Message + ")");
		}
	}

	private void ButtonPrint_Click(object sender, RoutedEventArgs e)
	{
		try
		{
			this.PrintSnapshotGraph();
		}
		catch (Exception ex)
		{
			LoggerUI.Instance.Add(ESystemLog.GraphUserControl, "Fail save spashot graph : " + ex.Message, SeverityLogger.Error);
			global::System.Windows.MessageBox.Show(Properties.Resources.MessageFailPrint + " (" + ex.Message + ")");
		}
	}

	/// <summary>
	/// Opens the settings dialog with Apply as a live callback, so changes preview while the dialog
	/// is open. On an explicit false result the dialog's initial values are reapplied, reverting
	/// any preview. On true or null the dialog's current values are applied.
	/// </summary>
	public void OpenSettings()
	{
		this.ReadRegistry();
		GraphSettingWindow graphSettingWindow = new GraphSettingWindow(this.Apply, ExtensionColorSchemes.GetColorSchemes(this.m_report_point_color_schemes, this.m_report_point_rainbow), GraphData.Instance.m_electrodeColor, this.BackgroundColor);
		graphSettingWindow.Owner = Application.Current.MainWindow;
		graphSettingWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
		bool? dialogResult = graphSettingWindow.ShowDialog();
		EColorSchemes colorSchemesReportPoint = graphSettingWindow.ColorSchemesReportPoint;
		Color? electrodeColor = graphSettingWindow.ElectrodeColor;
		Color colorBackground = graphSettingWindow.ColorBackground;
		if (dialogResult.HasValue && !dialogResult.Value)
		{
			colorSchemesReportPoint = graphSettingWindow.InitialColorSchemesReportPoint;
			electrodeColor = graphSettingWindow.InitialElectrodeColor;
			colorBackground = graphSettingWindow.InitialBackgroundColor;
		}

		try
		{
			this.Apply(colorSchemesReportPoint, electrodeColor, colorBackground);
		}
		catch (Exception ex)
		{
			LoggerUI.Instance.Add(ESystemLog.GraphUserControl, "Apply " + ex.Message, SeverityLogger.Error);
		}
	}

	/// <summary>
	/// Refits the view to the window with the current orientation: ratio transform, reset, then the
	/// same 1.5 zoom used by SetCamera.
	/// </summary>
	private void FillScreen()
	{
		if (this.m_renderWindow is null)
		{
			return;
		}

		vtkCamera vtkCamera = this.m_renderWindow.Renderer.GetActiveCamera();
		this.ChangeRatio(vtkCamera);
		this.m_renderWindow.Renderer.ResetCamera();
		vtkCamera.Zoom(1.5);
		if (this.GraphRenderControl.RenderWindow is { })
		{
			this.GraphRenderControl.RenderWindow.Render();
		}
	}

	private void Elevation(double angle)
	{
		if (this.m_renderWindow is null)
		{
			return;
		}

		this.m_renderWindow.Elevation(angle);
		this.GraphRenderControl.RenderWindow.Render();
	}

	private void Azimuth(double angle)
	{
		if (this.m_renderWindow is null)
		{
			return;
		}

		this.m_renderWindow.Azimuth(this.AzimuthAngleDegree);
		this.GraphRenderControl.RenderWindow.Render();
	}

	private void SetCameraViewXZ()
	{
		if (this.m_renderWindow is null)
		{
			return;
		}

		this.m_renderWindow.XZView();
		this.GraphRenderControl.RenderWindow.Render();
	}

	private void SetCameraViewXY()
	{
		if (this.m_renderWindow is null)
		{
			return;
		}

		this.m_renderWindow.XYView();
		this.GraphRenderControl.RenderWindow.Render();
	}

	private void SetCameraViewYZ()
	{
		if (this.m_renderWindow is null)
		{
			return;
		}

		this.m_renderWindow.YZView();
		this.GraphRenderControl.RenderWindow.Render();
	}

	private void ZoomIn()
	{
		if (this.m_renderWindow is null)
		{
			return;
		}

		this.m_renderWindow.ZoomIn();
		this.GraphRenderControl.RenderWindow.Render();
	}

	private void ZoomOut()
	{
		if (this.m_renderWindow is null)
		{
			return;
		}

		this.m_renderWindow.ZoomOut();
		this.GraphRenderControl.RenderWindow.Render();
	}

	/// <summary>
	/// An empty name or missing window does nothing. Save errors are logged and shown, not thrown,
	/// so callers such as printing continue afterwards.
	/// </summary>
	private void SaveSnapshotGraph(string filename)
	{
		if (filename == "" || this.m_renderWindow is null)
		{
			return;
		}

		try
		{
			this.m_renderWindow.SaveAsImage(filename);
		}
		catch (Exception ex)
		{
			LoggerUI.Instance.Add(ESystemLog.GraphUserControl, "Failed to save graph vtk to png : " + ex.Message, SeverityLogger.Error);
			global::System.Windows.MessageBox.Show(Properties.Resources.FailSaveImage + " : " + ex.Message);
		}
	}

	/// <summary>
	/// Asks for a PNG path, defaulting to the name "Sequence"; cancelling the dialog returns
	/// without saving.
	/// </summary>
	private void SaveSnapshotGraph()
	{
		if (this.m_renderWindow is null)
		{
			return;
		}

		string fileName = "";
		SaveFileDialog saveFileDialog = new SaveFileDialog();
		saveFileDialog.FileName = "Sequence";
		saveFileDialog.DefaultExt = ".png";
		saveFileDialog.Filter = Properties.Resources.FilterNamePNG + "|*.png";
		if (saveFileDialog.ShowDialog().GetValueOrDefault())
		{
			fileName = saveFileDialog.FileName;
		}
		else
		{
			return;
		}

		if (fileName == "")
		{
			global::System.Windows.MessageBox.Show(Properties.Resources.FailSaveImage);
			return;
		}

		this.SaveSnapshotGraph(fileName);
	}

	/// <summary>
	/// Saves the current view to a fixed temp PNG, then prints it stretched to the page bounds. The
	/// image is opened and disposed inside the page handler, so the file is not held between pages.
	/// Nothing is printed unless the print dialog returns OK.
	/// </summary>
	private void PrintSnapshotGraph()
	{
		string filename = System.IO.Path.GetTempPath() + "tmp.png";
		this.SaveSnapshotGraph(filename);
		PrintDocument printDocument = new PrintDocument();
		printDocument.PrintPage += delegate(object sender, PrintPageEventArgs args)
		{
			using (var img = System.Drawing.Image.FromFile(filename))
			{
				if (args.Graphics is { })
				{
					args.Graphics.DrawImage(img, args.PageBounds);
				}
			}
		};

		System.Windows.Forms.PrintDialog printDialog = new System.Windows.Forms.PrintDialog();
		if (printDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
		{
			printDocument.PrinterSettings = printDialog.PrinterSettings;
			printDocument.Print();
		}
	}

	/// <summary>
	/// Flags the parent page so its configuration view refreshes colours, stores the new
	/// report-point scheme, electrode colour and background, then rebuilds all drawn subsets
	/// through UpdateDataGraph.
	/// </summary>
	private void Apply(EColorSchemes colorSchemesReportPoint, Color? colorElectrode, Color colorBackground)
	{
		if (this.PageParent is { })
		{
			this.PageParent.NeedUpdateGraphColorPageConfig = true;
		}
		this.UpdateColorReportPoint(colorSchemesReportPoint);
		GraphData.Instance.m_electrodeColor = colorElectrode;
		this.BackgroundColor = colorBackground;
		if (this.m_renderWindow is { })
		{
			this.m_renderWindow.SetBackground(this.BackgroundColor.R, this.BackgroundColor.G, this.BackgroundColor.B);
		}

		UpdateDataGraph();
	}

	/// <summary>
	/// Rainbow is held as a separate flag because it is not one of the VTK schemes. If the scheme
	/// cannot be converted, the error is logged and the previous scheme is kept.
	/// </summary>
	private void UpdateColorReportPoint(EColorSchemes colorSchemes)
	{
		if (colorSchemes == EColorSchemes.Rainbow)
		{
			this.m_report_point_rainbow = true;
		}
		else
		{
			this.m_report_point_rainbow = false;
			try
			{
				this.m_report_point_color_schemes = ExtensionColorSchemes.GetVtkColorSchemes(colorSchemes);
			}
			catch (Exception ex)
			{
				LoggerUI.Instance.Add(ESystemLog.TabGraph2D, "GetVtkColorSchemes : " + ex.Message, SeverityLogger.Error);
			}
		}
	}

	/// <summary>
	/// Recolours the graph after a settings change without the worker. It refills only the
	/// categories already drawn, updates their subsets, rebounds the axes and resets the camera as
	/// SetCamera does. It dereferences m_renderWindow, so it needs a prior InitControl.
	/// </summary>
	public void UpdateDataGraph()
	{
		this.IsActiveProgressRingGraph = true;
		this.Refresh();
		if (this.m_indexSubsetReportPoint.HasValue)
		{
			this.FillListReportPoint();
		}

		if (this.m_indexSubsetGapfiller.HasValue)
		{
			this.FillListGapfiller();
		}

		if (this.m_indexSubsetElectrode.HasValue)
		{
			this.FillListElectrode();
		}

		if (this.m_indexSubsetReportPointRollAlong.HasValue)
		{
			this.FillListReportPointRollAlong();
		}

		if (this.m_indexSubsetGapfillerRollAlong.HasValue)
		{
			this.FillListGapfillerRollAlong();
		}

		if (this.m_indexSubsetElectrodeRollAlong.HasValue)
		{
			this.FillListElectrodeRollAlong();
		}

		UpdateButtons();
		this.UpdateReportPoint(render: false);
		this.UpdateGapfiller(render: false);
		this.UpdateElectrodes(render: false);
		if (this.DrawingRollAlong)
		{
			this.UpdateReportPointRollAlong(render: false);
			this.UpdateGapfillerRollAlong(render: false);
			this.UpdateElectrodesRollAlong(render: false);
		}

		// The axes update expects one list of subset indices per axes actor; only one axes actor
		// is used, so a single list is passed.
		List<List<int>> indexPolydataByActor = new List<List<int>>();
		List<int> subsetIndices = new List<int>();
		if (this.m_indexSubsetReportPoint.HasValue)
		{
			subsetIndices.Add(this.m_indexSubsetReportPoint.Value);
		}

		if (this.m_indexSubsetGapfiller.HasValue)
		{
			subsetIndices.Add(this.m_indexSubsetGapfiller.Value);
		}

		if (this.m_indexSubsetElectrode.HasValue)
		{
			subsetIndices.Add(this.m_indexSubsetElectrode.Value);
		}

		if (this.DrawingRollAlong)
		{
			if (this.m_indexSubsetReportPointRollAlong.HasValue)
			{
				subsetIndices.Add(this.m_indexSubsetReportPointRollAlong.Value);
			}

			if (this.m_indexSubsetGapfillerRollAlong.HasValue)
			{
				subsetIndices.Add(this.m_indexSubsetGapfillerRollAlong.Value);
			}

			if (this.m_indexSubsetElectrodeRollAlong.HasValue)
			{
				subsetIndices.Add(this.m_indexSubsetElectrodeRollAlong.Value);
			}
		}

		indexPolydataByActor.Add(subsetIndices);
		SetCubeActorAxeLabel();
		this.m_renderWindow.UpdateAllCubeAxe(indexPolydataByActor);
		if (this.m_indexSubsetSelectedPoint.HasValue)
		{
			this.m_renderWindow.m_subsets[this.m_indexSubsetSelectedPoint.Value].SetVisibility(false);
			this.m_renderWindow.m_subsets[this.m_indexSubsetSelectedPoint.Value].Update(this.m_selectedPoints);
			this.m_renderWindow.m_subsets[this.m_indexSubsetSelectedPoint.Value].Modified();
		}

		this.UpdateVisibilityGapfillerElectrode();
		vtkCamera vtkCamera = this.m_renderWindow.Renderer.GetActiveCamera();
		vtkCamera.SetViewUp(0.0, 0.0, 1.0);
		vtkCamera.SetFocalPoint(0.0, 0.0, 0.0);
		vtkCamera.SetPosition(0.0, -1.0, 0.0);
		if (MainWindow.EPage.page3D == ((MainWindow)System.Windows.Application.Current.MainWindow).Page)
		{
			vtkCamera.Azimuth(45.0);
			vtkCamera.Elevation(25.0);
		}
		else
		{
			vtkCamera.Azimuth(0.0);
			vtkCamera.Elevation(0.0);
		}

		this.ChangeRatio(vtkCamera);
		this.m_renderWindow.Renderer.ResetCamera();
		vtkCamera.Zoom(1.5);
		this.GraphRenderControl.RenderWindow.Render();
		this.IsActiveProgressRingGraph = false;
	}

	/// <summary>
	/// Shows or hides the gap-filler and electrode subsets, main and roll-along alike, from the two
	/// toggles. Subsets never drawn are skipped, and nothing happens without a render window.
	/// </summary>
	private void UpdateVisibilityGapfillerElectrode(bool render = true)
	{
		if (this.m_renderWindow is { })
		{
			if (this.m_indexSubsetGapfiller.HasValue)
			{
				if (this.ShowGapfillerChecked)
				{
					this.m_renderWindow.ShowSubset(this.m_indexSubsetGapfiller.Value);
				}
				else
				{
					this.m_renderWindow.HideSubset(this.m_indexSubsetGapfiller.Value);
				}
			}

			if (this.m_indexSubsetElectrode.HasValue)
			{
				if (this.ShowElectrodesChecked)
				{
					this.m_renderWindow.ShowSubset(this.m_indexSubsetElectrode.Value);
				}
				else
				{
					this.m_renderWindow.HideSubset(this.m_indexSubsetElectrode.Value);
				}
			}

			if (this.m_indexSubsetGapfillerRollAlong.HasValue)
			{
				if (this.ShowGapfillerChecked)
				{
					this.m_renderWindow.ShowSubset(this.m_indexSubsetGapfillerRollAlong.Value);
				}
				else
				{
					this.m_renderWindow.HideSubset(this.m_indexSubsetGapfillerRollAlong.Value);
				}
			}

			if (this.m_indexSubsetElectrodeRollAlong.HasValue)
			{
				if (this.ShowElectrodesChecked)
				{
					this.m_renderWindow.ShowSubset(this.m_indexSubsetElectrodeRollAlong.Value);
				}
				else
				{
					this.m_renderWindow.HideSubset(this.m_indexSubsetElectrodeRollAlong.Value);
				}
			}

			if (render)
			{
				this.GraphRenderControl.RenderWindow.Render();
			}
		}
	}

	/// <summary>
	/// Returns a scale that stretches the scene to fill the window. For example, an 800×400 window
	/// gives an aspect of 2. With axes extents of 100 in X, 50 in Y and 20 in Z, the scale is X =
	/// 2, Y = 2·100/50 = 4 and Z = 100/20 = 5. A zero height, Y extent or Z extent gives 1 for that
	/// term.
	/// </summary>
	private void GetScaleCamera(out double xScale, out double yScale, out double zScale)
	{
		xScale = 1.0;
		yScale = 1.0;
		zScale = 1.0;
		if (!this.AdaptRatioToWindow)
		{
			return;
		}

		if (!this.m_indexCubeAxeActor.HasValue)
		{
			return;
		}

		if (this.m_renderWindow is null)
		{
			return;
		}

		double[] bounds = this.m_renderWindow.m_listCubeAxeActor[this.m_indexCubeAxeActor.Value].m_actor.GetBounds();
		int width = GraphRenderControl.Width;
		int height = GraphRenderControl.Height;
		double aspectRatio = (height == 0) ? 1.0 : ((double)width / height);
		double xExtent = System.Math.Abs(bounds[1] - bounds[0]);
		double yExtent = System.Math.Abs(bounds[3] - bounds[2]);
		double zExtent = System.Math.Abs(bounds[5] - bounds[4]);
		double xToZRatio = (zExtent == 0.0) ? 1.0 : (xExtent / zExtent);
		vtkTransform.New();
		xScale = aspectRatio;
		yScale = ((yExtent > 0.0) ? (xScale * (xExtent / yExtent)) : 1.0);
		zScale = xToZRatio;
	}

	/// <summary>
	/// Applies the scale as the camera's model transform, so the view is stretched while the subset
	/// data stays unscaled.
	/// </summary>
	private void ChangeRatio(vtkCamera camera)
	{
		double xScale;
		double yScale;
		double zScale;
		this.GetScaleCamera(out xScale, out yScale, out zScale);
		vtkTransform vtkTransform = vtkTransform.New();
		vtkTransform.Scale(xScale, yScale, zScale);
		camera.SetModelTransformMatrix(vtkTransform.GetMatrix());
	}

	/// <summary>
	/// Recolours only the point set currently stepped: the roll-along set when it is drawn,
	/// otherwise the main set.
	/// </summary>
	private void UpdateAllPoints()
	{
		if (this.DrawingRollAlong)
		{
			this.UpdateReportPointRollAlong(render: false);
			this.UpdateElectrodesRollAlong(render: false);
			this.UpdateGapfillerRollAlong(render: false);
			return;
		}

		this.UpdateReportPoint(render: false);
		this.UpdateElectrodes(render: false);
		this.UpdateGapfiller(render: false);
	}

	/// <summary>
	/// Recomputes positions and colours for the existing report-point subset. It does nothing if
	/// that subset was never drawn.
	/// </summary>
	private void UpdateReportPoint(bool render = true)
	{
		if (this.m_renderWindow is null)
		{
			return;
		}

		if (!this.m_indexSubsetReportPoint.HasValue)
		{
			return;
		}

		List<Point3D> colors = new List<Point3D>();
		this.FillListReportColor(GraphData.Instance.m_reportPoints, colors);
		List<Point3D> positions = new List<Point3D>();
		foreach (Point3DValue reportPoint in GraphData.Instance.m_reportPoints)
		{
			positions.Add(new Point3D(reportPoint.X, reportPoint.Y, reportPoint.Z));
		}

		this.m_renderWindow.m_subsets[this.m_indexSubsetReportPoint.Value].Update(positions, colors);
		if (render)
		{
			this.GraphRenderControl.RenderWindow.Render();
		}
	}

	/// <summary>
	/// Rebuilds the passed colour list in place, so GraphData keeps the new colours. State colours
	/// are used only while stepping and only for the set being stepped: the roll-along set, or the
	/// main set when no roll-along is drawn. Every other set gets the single default colour.
	/// </summary>
	private void UpdatePoints(int? index, List<Point3DState> points, List<Point3D> colors, int[] defaultRgb, bool rollAlong)
	{
		if (this.m_renderWindow is null || !index.HasValue)
		{
			return;
		}

		colors.Clear();
		foreach (Point3DState point in points)
		{
			if (this.StepByStepActive && (rollAlong || !this.DrawingRollAlong))
			{
				int[] stateRgb = this.RgbByState[point.State];
				Point3D stateColour = new Point3D(stateRgb[0], stateRgb[1], stateRgb[2]);
				colors.Add(stateColour);
			}
			else
			{
				Point3D defaultColour = new Point3D(defaultRgb[0], defaultRgb[1], defaultRgb[2]);
				colors.Add(defaultColour);
			}
		}

		List<Point3D> positions = new List<Point3D>();
		foreach (Point3DState point2 in points)
		{
			positions.Add(new Point3D(point2.X, point2.Y, point2.Z));
		}

		this.m_renderWindow.m_subsets[index.Value].Update(positions, colors);
	}

	private void UpdateGapfiller(bool render = true)
	{
		this.UpdatePoints(this.m_indexSubsetGapfiller, GraphData.Instance.m_gapfillerPoints, GraphData.Instance.m_gapfillerColors, new int[3]
		{
			GraphData.Instance.m_gapfillerColor.R,
			GraphData.Instance.m_gapfillerColor.G,
			GraphData.Instance.m_gapfillerColor.B
		}, rollAlong: false);
	}

	/// <summary>
	/// Requires GraphData's electrode colour to have a value, because .Value throws on a null
	/// Color?.
	/// </summary>
	private void UpdateElectrodes(bool render = true)
	{
		this.UpdatePoints(this.m_indexSubsetElectrode, GraphData.Instance.m_electrodePoints, GraphData.Instance.m_electrodeColors, new int[3]
		{
			GraphData.Instance.m_electrodeColor.Value.R,
			GraphData.Instance.m_electrodeColor.Value.G,
			GraphData.Instance.m_electrodeColor.Value.B
		}, rollAlong: false);
	}

	private void UpdateReportPointRollAlong(bool render = true)
	{
		if (this.m_renderWindow is null)
		{
			return;
		}

		if (!this.m_indexSubsetReportPointRollAlong.HasValue)
		{
			return;
		}

		List<Point3D> colors = new List<Point3D>();
		this.FillListReportColorRollAlong(GraphData.Instance.m_reportPointsRollAlong, colors);
		List<Point3D> positions = new List<Point3D>();
		foreach (Point3DValue point in GraphData.Instance.m_reportPointsRollAlong)
		{
			positions.Add(new Point3D(point.X, point.Y, point.Z));
		}

		this.m_renderWindow.m_subsets[this.m_indexSubsetReportPointRollAlong.Value].Update(positions, colors);
		if (render)
		{
			this.GraphRenderControl.RenderWindow.Render();
		}
	}

	private void UpdateGapfillerRollAlong(bool render = true)
	{
		this.UpdatePoints(this.m_indexSubsetGapfillerRollAlong, GraphData.Instance.m_gapfillerPointsRollAlong, GraphData.Instance.m_gapfillerColorsRollAlong, new int[3]
		{
			GraphData.Instance.m_gapfillerColor.R,
			GraphData.Instance.m_gapfillerColor.G,
			GraphData.Instance.m_gapfillerColor.B
		}, rollAlong: true);
	}

	private void UpdateElectrodesRollAlong(bool render = true)
	{
		this.UpdatePoints(this.m_indexSubsetElectrodeRollAlong, GraphData.Instance.m_electrodePointsRollAlong, GraphData.Instance.m_electrodeColorsRollAlong, new int[3]
		{
			GraphData.Instance.m_electrodeColor.Value.R,
			GraphData.Instance.m_electrodeColor.Value.G,
			GraphData.Instance.m_electrodeColor.Value.B
		}, rollAlong: true);
	}

	/// <summary>
	/// Shows the gap-filler toggle only when gap-filler points exist. It checks the electrode
	/// toggle exactly when electrode points exist, which overrides any earlier user choice.
	/// </summary>
	public void UpdateButtons()
	{
		if (GraphData.Instance.m_gapfillerPoints.Count() > 0)
		{
			this.VisibilityShowGapfillerButton = Visibility.Visible;
		}
		else
		{
			this.VisibilityShowGapfillerButton = Visibility.Hidden;
		}

		this.ShowElectrodesChecked = GraphData.Instance.m_electrodePoints.Count() > 0;
	}

	/// <summary>
	/// Refills gap-filler points from the device. While stepping, it then reapplies state colours,
	/// so a refill during the walk does not lose the step highlighting.
	/// </summary>
	private void FillListGapfiller()
	{
		if (!(this.PageParent is { }))
		{
			return;
		}

		GraphData.Instance.FillListGapfiller(this.PageParent.m_device.Quadripoles, this.PageParent.m_device.Grid.TypeOfMeasurement, null);
		if (this.StepByStepActive)
		{
			GraphData.Instance.m_gapfillerColors.Clear();
			foreach (Point3DState gapfillerPoint in GraphData.Instance.m_gapfillerPoints)
			{
				int[] stateRgb = this.RgbByState[gapfillerPoint.State];
				Point3D stateColour = new Point3D(stateRgb[0], stateRgb[1], stateRgb[2]);
				GraphData.Instance.m_gapfillerColors.Add(stateColour);
			}
		}
	}

	/// <summary>
	/// A failure filling electrodes is logged and leaves the previous electrode points in
	/// GraphData.
	/// </summary>
	private void FillListElectrode()
	{
		if (!(this.PageParent is { }))
		{
			return;
		}

		try
		{
			GraphData.Instance.FillListElectrode(this.PageParent.m_device.Grid.ListElectrodes, this.PageParent.m_device.Grid.TypeOfMeasurement, null);
		}
		catch (Exception ex)
		{
			LoggerUI.Instance.Add(ESystemLog.GraphUserControl, "FillListElectrode : " + ex.Message, SeverityLogger.Error);
		}
	}

	private void FillListReportPoint()
	{
		if (!(this.PageParent is { }))
		{
			return;
		}

		GraphData.Instance.FillListReportPoint(this.PageParent.m_device.Quadripoles, this.PageParent.m_device.Grid.TypeOfMeasurement, null);
	}

	private void FillListReportColor(List<Point3DValue> valuePoints, List<Point3D> colors)
	{
		this.FillListReportColor(this.m_indexLookupTable, valuePoints, colors, rollAlong: false);
	}

	/// <summary>
	/// The three roll-along fillers do nothing when the device has no roll-along.
	/// </summary>
	private void FillListGapfillerRollAlong()
	{
		if (!(this.PageParent is { }) || this.PageParent.m_device.RollAlong is null)
		{
			return;
		}

		GraphData.Instance.FillListGapfillerRollAlong(this.PageParent.m_device.RollAlong.Quadripoles, this.PageParent.m_device.RollAlong.Grid.TypeOfMeasurement, null);
	}

	private void FillListElectrodeRollAlong()
	{
		if (!(this.PageParent is { }) || this.PageParent.m_device.RollAlong is null)
		{
			return;
		}

		try
		{
			GraphData.Instance.FillListElectrodeRollAlong(this.PageParent.m_device.RollAlong.Grid.ListElectrodes, this.PageParent.m_device.RollAlong.Grid.TypeOfMeasurement, null);
		}
		catch (Exception ex)
		{
			LoggerUI.Instance.Add(ESystemLog.GraphUserControl, "FillListElectrodeRollAlong : " + ex.Message, SeverityLogger.Error);
		}
	}

	private void FillListReportPointRollAlong()
	{
		if (!(this.PageParent is { }) || this.PageParent.m_device.RollAlong is null)
		{
			return;
		}

		GraphData.Instance.FillListReportPointRollAlong(this.PageParent.m_device.RollAlong.Quadripoles, this.PageParent.m_device.RollAlong.Grid.TypeOfMeasurement, null);
	}

	private void FillListReportColorRollAlong(List<Point3DValue> valuePoints, List<Point3D> colors)
	{
		this.FillListReportColor(this.m_indexLookupTableRollAlong, valuePoints, colors, rollAlong: true);
	}

	/// <summary>
	/// Fills colours for report points in three cases. While stepping the set, it uses state
	/// colours. For the main set under a roll-along, it uses uniform grey. Otherwise it uses a
	/// lookup table over the sorted distinct non-zero values, with one label per value. For
	/// example, values [2, 0, 1, 2] give spacings [1, 2]. Lookup colours in 0–1 are scaled to
	/// 0–255.
	/// </summary>
	private void FillListReportColor(int? indexLookupTable, List<Point3DValue> valuePoints, List<Point3D> colors, bool rollAlong)
	{
		colors.Clear();
		if (this.m_renderWindow is null)
		{
			return;
		}

		if (this.StepByStepActive)
		{
			if (rollAlong || !this.DrawingRollAlong)
			{
				foreach (Point3DValue valuePoint in valuePoints)
				{
					int[] stateRgb = this.RgbByState[valuePoint.State];
					Point3D stateColour = new Point3D(stateRgb[0], stateRgb[1], stateRgb[2]);
					colors.Add(stateColour);
				}

				return;
			}
		}

		if (!rollAlong && this.DrawingRollAlong)
		{
			foreach (Point3DValue valuePoint2 in valuePoints)
			{
				Point3D greyColour = new Point3D(this.RgbReportPointRollAlong[0], this.RgbReportPointRollAlong[1], this.RgbReportPointRollAlong[2]);
				colors.Add(greyColour);
			}

			return;
		}

		if (valuePoints.Count != 0)
		{
			valuePoints.Min((Point3DValue x) => x.Value);
		}

		if (valuePoints.Count != 0)
		{
			valuePoints.Max((Point3DValue x) => x.Value);
		}

		List<double> spacings = (from p in valuePoints.Select((Point3DValue x) => x.Value).Distinct()
			where p != 0.0
			select p).ToList();
		spacings.Sort();
		List<string> spacingLabels = new List<string>();
		for (int i = 0; i < spacings.Count; i++)
		{
			spacingLabels.Add(Properties.Resources.Spacing + " " + spacings.ElementAt(i) + " x A ");
		}

		global::VtkHelper.LookupTable lookupTable;
		// Reuses and updates an existing lookup table when the index is valid; otherwise it
		// generates a table with the same inputs and registers it with the render window.
		if (indexLookupTable.HasValue && indexLookupTable.Value < this.m_renderWindow.m_listLookupTable.Count)
		{
			if (this.m_report_point_rainbow)
			{
				this.m_renderWindow.m_listLookupTable[indexLookupTable.Value].UpdateLookupTable(spacings, true, true, spacingLabels);
			}
			else
			{
				this.m_renderWindow.m_listLookupTable[indexLookupTable.Value].UpdateLookupTable(spacings, this.m_report_point_color_schemes, this.m_report_point_lut_mode, spacingLabels);
			}

			lookupTable = this.m_renderWindow.m_listLookupTable[indexLookupTable.Value];
		}
		else
		{
			if (this.m_report_point_rainbow)
			{
				lookupTable = global::VtkHelper.LookupTable.GenerateRainbow(spacings, true, spacingLabels);
			}
			else
			{
				lookupTable = global::VtkHelper.LookupTable.Generate(spacings, this.m_report_point_color_schemes, this.m_report_point_lut_mode, spacingLabels);
			}

			indexLookupTable = this.m_renderWindow.AddLookup(lookupTable);
		}

		for (int j = 0; j < valuePoints.Count(); j++)
		{
			double[] color = lookupTable.GetColor(valuePoints[j].Value);
			colors.Add(new Point3D(color[0] * 255.0, color[1] * 255.0, color[2] * 255.0));
		}
	}

	/// <summary>
	/// Advances one step per tick while stepping is active. Errors are logged, so the timer keeps
	/// running.
	/// </summary>
	private void TimerAnimateStepByStep_Tick(object sender, EventArgs e)
	{
		if (!this.StepByStepActive)
		{
			return;
		}

		try
		{
			this.Step();
		}
		catch (Exception ex)
		{
			LoggerUI.Instance.Add(ESystemLog.GraphUserControl, "TimerAnimateStepByStep_Tick - Step() : " + ex.Message, SeverityLogger.Error);
		}
	}

	/// <summary>
	/// Starts the injection walk. It sets every point to Next, picks the roll-along or main
	/// injections, and asks the device to compute them if empty. If they are still empty, it stops
	/// there. Otherwise it resets the cursors, sizes the progress bar to the injection count and
	/// draws the first MN cut of the first injection.
	/// </summary>
	private void StartStepByStep()
	{
		if (!(this.PageParent is { }))
		{
			return;
		}

		GraphData.Instance.SetStateAllPoints(StatePoint.Next);
		InjectionsCLI injectionsCLI;
		if (this.DrawingRollAlong)
		{
			injectionsCLI = this.PageParent.m_device.RollAlong.ListInjections;
		}
		else
		{
			injectionsCLI = this.PageParent.m_device.ListInjections;
		}

		this.m_index_injections = 0;
		this.m_index_cut_mn_injection = 0;
		CancelProgressCallbackCli p = new CancelProgressCallbackCli();
		if (injectionsCLI.IsEmpty)
		{
			if (this.DrawingRollAlong)
			{
				this.PageParent.m_device.RollAlong.ComputeInjection(p);
			}
			else
			{
				this.PageParent.m_device.ComputeInjection(p);
			}
		}

		if (injectionsCLI.IsEmpty)
		{
			return;
		}

		m_injs = injectionsCLI.ListInjections;
		if (this.m_index_injections >= this.m_injs.Count)
		{
			return;
		}

		KeyValuePair<Tuple<int, int>, InjectionCLI> keyValuePair = this.m_injs.ElementAt(this.m_index_injections);
		int idA = keyValuePair.Key.Item1;
		int idB = keyValuePair.Key.Item2;
		this.m_listMn = keyValuePair.Value.ListMN;
		if (this.m_index_cut_mn_injection >= this.m_listMn.Count)
		{
			return;
		}

		List<Tuple<int, int>> listMNInjection = this.m_listMn.ElementAt(this.m_index_cut_mn_injection);
		List<QuadripoleCLI> quadripoles;
		if (this.DrawingRollAlong)
		{
			quadripoles = this.PageParent.m_device.RollAlong.GetQuadripoles(p, idA, idB, listMNInjection);
		}
		else
		{
			quadripoles = this.PageParent.m_device.GetQuadripoles(p, idA, idB, listMNInjection);
		}

		this.MaxProgressBarStepByStep = this.m_injs.Count();
		this.PositionProgressBarStepByStep = 0;
		this.OnPropertyChanged("MaxProgressBarStepByStep");
		this.OnPropertyChanged("PositionProgressBarStepByStep");
		try
		{
			this.DrawStep(quadripoles);
		}
		catch (Exception ex)
		{
			LoggerUI.Instance.Add(ESystemLog.GraphUserControl, "StartStepByStep - DrawStep() : " + ex.Message, SeverityLogger.Error);
		}
	}

	/// <summary>
	/// Advances to the next MN cut, wrapping to the next injection and bumping the progress bar
	/// when the cuts run out. For example, with injections of 3 and 2 cuts, the steps go (0,0),
	/// (0,1), (0,2), (1,0), (1,1), then stepping ends. Ending sets StepByStepActive to false, which
	/// restores normal colours.
	/// </summary>
	private void Step()
	{
		if (!(this.PageParent is { }))
		{
			return;
		}

		this.m_index_cut_mn_injection++;
		if (this.m_index_cut_mn_injection >= this.m_listMn.Count)
		{
			this.m_index_cut_mn_injection = 0;
			this.m_index_injections++;
			this.PositionProgressBarStepByStep++;
			this.OnPropertyChanged("PositionProgressBarStepByStep");
			if (this.m_index_injections >= this.m_injs.Count)
			{
				this.StepByStepActive = false;
				this.OnPropertyChanged("StepByStepActive");
				return;
			}

			this.m_listMn = this.m_injs.ElementAt(this.m_index_injections).Value.ListMN;
		}

		if (this.m_index_injections >= this.m_injs.Count)
		{
			this.StepByStepActive = false;
			this.OnPropertyChanged("StepByStepActive");
			return;
		}

		KeyValuePair<Tuple<int, int>, InjectionCLI> keyValuePair = this.m_injs.ElementAt(this.m_index_injections);
		int idA = keyValuePair.Key.Item1;
		int idB = keyValuePair.Key.Item2;
		CancelProgressCallbackCli p = new CancelProgressCallbackCli();
		List<Tuple<int, int>> listMNInjection = this.m_listMn.ElementAt(this.m_index_cut_mn_injection);
		List<QuadripoleCLI> quadripoles;
		if (this.DrawingRollAlong)
		{
			quadripoles = this.PageParent.m_device.RollAlong.GetQuadripoles(p, idA, idB, listMNInjection);
		}
		else
		{
			quadripoles = this.PageParent.m_device.GetQuadripoles(p, idA, idB, listMNInjection);
		}

		try
		{
			this.DrawStep(quadripoles);
		}
		catch (Exception ex)
		{
			LoggerUI.Instance.Add(ESystemLog.GraphUserControl, "Step - DrawStep() : " + ex.Message, SeverityLogger.Error);
		}
	}

	/// <summary>
	/// Shows the 1-based range of quadripole ids in the step. For example, ids 4 to 9 display as 5
	/// ... 10. An empty list clears the text.
	/// </summary>
	private void ListQuadripoleOnTxtInfo(List<QuadripoleCLI> quadripoles)
	{
		if (quadripoles.Count == 0)
		{
			this.TextInfoClickedPoint = "";
			return;
		}

		int minId = int.MaxValue;
		int maxId = int.MinValue;
		foreach (QuadripoleCLI quadripole in quadripoles)
		{
			minId = Math.Min(minId, quadripole.Id);
			maxId = Math.Max(maxId, quadripole.Id);
		}

		this.TextInfoClickedPoint = Properties.Resources.Quadripoles + " " + (minId + 1) + " ... " + (maxId + 1);
	}

	/// <summary>
	/// Draws one step. The first quadripole's A and B electrodes form the injection set. The
	/// distinct M and N electrode positions across all quadripoles form the measurement set, and
	/// every report point is collected. Ids of 0 or less are skipped, and failed electrode lookups
	/// are ignored. For time measurements, Z is negated to match the plotted depth. GraphData then
	/// marks states, and all points are recoloured.
	/// </summary>
	private void DrawStep(List<QuadripoleCLI> quadripoles)
	{
		if (!(this.PageParent is { }) || quadripoles.Count == 0)
		{
			return;
		}

		this.ListQuadripoleOnTxtInfo(quadripoles);
		List<Point3D> reportPointPoints = new List<Point3D>();
		List<Point3D> gapfillerPoints = new List<Point3D>();
		List<Point3D> electrodePositionOccurrences = new List<Point3D>();
		GridCLI gridCLI;
		if (this.DrawingRollAlong)
		{
			gridCLI = this.PageParent.m_device.RollAlong.Grid;
		}
		else
		{
			gridCLI = this.PageParent.m_device.Grid;
		}

		ElectrodeCLI elecA = null;
		ElectrodeCLI elecB = null;
		if (quadripoles.First().IdA > 0)
		{
			try
			{
				elecA = gridCLI.GetElectrode(quadripoles.First().IdA);
			}
			catch (Exception)
			{
			}
		}

		if (quadripoles.First().IdB > 0)
		{
			try
			{
				elecB = gridCLI.GetElectrode(quadripoles.First().IdB);
			}
			catch (Exception)
			{
			}
		}

		bool isTimeMeasurement = gridCLI.TypeOfMeasurement == ETypeOfMeasurementCLI.Time;
		if (elecA is { })
		{
			gapfillerPoints.Add(new Point3D(elecA.X, elecA.Y, isTimeMeasurement ? (0.0 - elecA.Z) : elecA.Z));
		}

		if (elecB is { })
		{
			gapfillerPoints.Add(new Point3D(elecB.X, elecB.Y, isTimeMeasurement ? (0.0 - elecB.Z) : elecB.Z));
		}

		double x = 0.0, y = 0.0, z = 0.0, value = 0.0;
		foreach (QuadripoleCLI item in quadripoles)
		{
			item.GetReportPoint(gridCLI.TypeOfMeasurement, ref x, ref y, ref z, ref value);
			reportPointPoints.Add(new Point3D(x, y, z));
			ElectrodeCLI elecM = null;
			ElectrodeCLI elecN = null;
			if (item.IdM > 0)
			{
				try
				{
					elecM = gridCLI.GetElectrode(item.IdM);
				}
				catch (Exception)
				{
				}
			}

			if (item.IdN > 0)
			{
				try
				{
					elecN = gridCLI.GetElectrode(item.IdN);
				}
				catch (Exception)
				{
				}
			}

			if (elecM is { } && !electrodePositionOccurrences.Any((Point3D p) => p is { } && p.X == elecM.X && p.Y == elecM.Y && p.Z == elecM.Z))
			{
				electrodePositionOccurrences.Add(new Point3D(elecM.X, elecM.Y, isTimeMeasurement ? (0.0 - elecM.Z) : elecM.Z));
			}

			if (elecN is { } && !electrodePositionOccurrences.Any((Point3D p) => p is { } && p.X == elecN.X && p.Y == elecN.Y && p.Z == elecN.Z))
			{
				electrodePositionOccurrences.Add(new Point3D(elecN.X, elecN.Y, isTimeMeasurement ? (0.0 - elecN.Z) : elecN.Z));
			}
		}

		// State updates go to the set being stepped, so the other sequence keeps its colours.
		if (this.DrawingRollAlong)
		{
			GraphData.Instance.UpdateState(GraphData.Instance.m_reportPointsRollAlong, reportPointPoints);
			GraphData.Instance.UpdateState(GraphData.Instance.m_gapfillerPointsRollAlong, reportPointPoints);
			GraphData.Instance.UpdateStateElectrodes(GraphData.Instance.m_electrodePointsRollAlong, gapfillerPoints, electrodePositionOccurrences);
		}
		else
		{
			GraphData.Instance.UpdateState(GraphData.Instance.m_reportPoints, reportPointPoints);
			GraphData.Instance.UpdateState(GraphData.Instance.m_gapfillerPoints, reportPointPoints);
			GraphData.Instance.UpdateStateElectrodes(GraphData.Instance.m_electrodePoints, gapfillerPoints, electrodePositionOccurrences);
		}

		this.UpdateAllPoints();
		if (this.m_renderWindow is { })
		{
			this.m_renderWindow.Render();
			this.GraphRenderControl.RenderWindow.Render();
		}
	}

	/// <summary>
	/// Manual single step; ignored unless stepping is active.
	/// </summary>
	private void ButtonStepByStep_Click(object sender, RoutedEventArgs e)
	{
		if (!this.StepByStepActive)
		{
			return;
		}

		this.Step();
	}

	private void AutoAnimateStepByStep(bool start = true)
	{
		if (start)
		{
			this.m_timerAnimateStepByStep.Start();
		}
		else
		{
			this.m_timerAnimateStepByStep.Stop();
		}
	}

	/// <summary>
	/// Adds one step to the timer interval, clamping at the limits and setting both buttons to
	/// match. For example, 500 becomes 600 with both buttons enabled, while 900 reaches 900 + 100 ≥
	/// 1000 and becomes 1000 with the plus button disabled.
	/// </summary>
	private void SpeedUpStepByStep()
	{
		if (this.TimerIntervalMilliseconds + this.TimerIntervalMillisecondsStep <= this.TimerIntervalMillisecondsMin)
		{
			this.TimerIntervalMilliseconds = this.TimerIntervalMillisecondsMin;
			this.ButtonSpeedMinusEnabled = false;
			this.ButtonSpeedPlusEnabled = true;
		}
		else if (this.TimerIntervalMilliseconds + this.TimerIntervalMillisecondsStep >= this.TimerIntervalMillisecondsMax)
		{
			this.TimerIntervalMilliseconds = this.TimerIntervalMillisecondsMax;
			this.ButtonSpeedMinusEnabled = true;
			this.ButtonSpeedPlusEnabled = false;
		}
		else
		{
			this.TimerIntervalMilliseconds += this.TimerIntervalMillisecondsStep;
			this.ButtonSpeedMinusEnabled = this.TimerIntervalMilliseconds - this.TimerIntervalMillisecondsStep >= this.TimerIntervalMillisecondsMin;
			this.ButtonSpeedPlusEnabled = this.TimerIntervalMilliseconds + this.TimerIntervalMillisecondsStep <= this.TimerIntervalMillisecondsMax;
		}

		LoggerUI.Instance.Add(ESystemLog.GraphUserControl, "New timer interval step by step auto = " + this.TimerIntervalMilliseconds, SeverityLogger.Info);
	}

	/// <summary>
	/// Removes one step from the timer interval, clamping at the limits. For example, 200 reaches
	/// 200 − 100 ≤ 100 and becomes 100 with the minus button disabled, while 500 becomes 400 with
	/// both buttons enabled.
	/// </summary>
	private void SpeedDownStepByStep()
	{
		if (this.TimerIntervalMilliseconds - this.TimerIntervalMillisecondsStep <= this.TimerIntervalMillisecondsMin)
		{
			this.TimerIntervalMilliseconds = this.TimerIntervalMillisecondsMin;
			this.ButtonSpeedMinusEnabled = false;
			this.ButtonSpeedPlusEnabled = true;
		}
		else if (this.TimerIntervalMilliseconds - this.TimerIntervalMillisecondsStep >= this.TimerIntervalMillisecondsMax)
		{
			this.TimerIntervalMilliseconds = this.TimerIntervalMillisecondsMax;
			this.ButtonSpeedMinusEnabled = true;
			this.ButtonSpeedPlusEnabled = false;
		}
		else
		{
			this.TimerIntervalMilliseconds -= this.TimerIntervalMillisecondsStep;
			this.ButtonSpeedMinusEnabled = this.TimerIntervalMilliseconds - this.TimerIntervalMillisecondsStep >= this.TimerIntervalMillisecondsMin;
			this.ButtonSpeedPlusEnabled = this.TimerIntervalMilliseconds + this.TimerIntervalMillisecondsStep <= this.TimerIntervalMillisecondsMax;
		}

		LoggerUI.Instance.Add(ESystemLog.GraphUserControl, "New timer interval step by step auto = " + this.TimerIntervalMilliseconds, SeverityLogger.Info);
	}

	private void ButtonSpeedPlus_Click(object sender, RoutedEventArgs e)
	{
		try
		{
			this.SpeedUpStepByStep();
		}
		catch (Exception ex)
		{
			LoggerUI.Instance.Add(ESystemLog.GraphUserControl, "Up speed step buy step : " + ex.Message, SeverityLogger.Error);
			global::System.Windows.MessageBox.Show(ex.Message);
		}
	}

	private void ButtonSpeedMinus_Click(object sender, RoutedEventArgs e)
	{
		try
		{
			this.SpeedDownStepByStep();
		}
		catch (Exception ex)
		{
			LoggerUI.Instance.Add(ESystemLog.GraphUserControl, "Down speed step by step : " + ex.Message, SeverityLogger.Error);
			global::System.Windows.MessageBox.Show(ex.Message);
		}
	}

	/// <summary>
	/// Draws report points as a scatter subset, a surface, or both under the same index. When both
	/// are checked, the surface replaces the scatter subset at that index. Colours are computed
	/// once for both. In surface mode, the lookup table is set on the mapper so colours map by
	/// value.
	/// </summary>
	private void DrawReportPoint()
	{
		if (this.m_renderWindow is null)
		{
			return;
		}

		List<Point3D> colors = new List<Point3D>();
		this.FillListReportColor(GraphData.Instance.m_reportPoints, colors);
		List<Point3D> positions = new List<Point3D>();
		foreach (Point3DValue reportPoint in GraphData.Instance.m_reportPoints)
		{
			positions.Add(new Point3D(reportPoint.X, reportPoint.Y, reportPoint.Z));
		}

		if (this.Show2DScatterPlotChecked)
		{
			int opacity = this.DrawingRollAlong ? m_opacity_original_seq : 255;
			SubsetPoint3D subsetPoint3D = new SubsetPoint3D(positions, colors, "ReportPoint", opacity);
			subsetPoint3D.SetActorPointSize(this.SizePoint);
			if (!this.m_indexSubsetReportPoint.HasValue)
			{
				this.m_indexSubsetReportPoint = this.m_renderWindow.AddPoints(subsetPoint3D);
			}
			else
			{
				this.m_renderWindow.ReplacePoints(this.m_indexSubsetReportPoint.Value, subsetPoint3D);
			}
		}

		if (this.Show3DPlotChecked)
		{
			SubsetSurface subsetSurface = new SubsetSurface(positions, colors, "ReportPoint");
			if (!this.m_indexSubsetReportPoint.HasValue)
			{
				this.m_indexSubsetReportPoint = this.m_renderWindow.AddSurface(subsetSurface);
			}
			else
			{
				this.m_renderWindow.ReplaceSurface(this.m_indexSubsetReportPoint.Value, subsetSurface);
			}

			if (this.m_indexLookupTable.HasValue)
			{
				this.m_renderWindow.m_subsets[this.m_indexSubsetReportPoint.Value].m_mapper.SetLookupTable(this.m_renderWindow.m_listLookupTable[this.m_indexLookupTable.Value].m_lut);
			}
		}
	}

	/// <summary>
	/// Roll-along counterpart of DrawReportPoint, always at full opacity and using the roll-along
	/// lookup-table index.
	/// </summary>
	private void DrawReportPointRollAlong()
	{
		if (this.m_renderWindow is null)
		{
			return;
		}

		List<Point3D> colors = new List<Point3D>();
		this.FillListReportColorRollAlong(GraphData.Instance.m_reportPointsRollAlong, colors);
		List<Point3D> positions = new List<Point3D>();
		foreach (Point3DValue point in GraphData.Instance.m_reportPointsRollAlong)
		{
			positions.Add(new Point3D(point.X, point.Y, point.Z));
		}

		if (this.Show2DScatterPlotChecked)
		{
			SubsetPoint3D subsetPoint3D = new SubsetPoint3D(positions, colors, "ReportPoint roll along", 255);
			subsetPoint3D.SetActorPointSize(this.SizePoint);
			if (!this.m_indexSubsetReportPointRollAlong.HasValue)
			{
				this.m_indexSubsetReportPointRollAlong = this.m_renderWindow.AddPoints(subsetPoint3D);
			}
			else
			{
				this.m_renderWindow.ReplacePoints(this.m_indexSubsetReportPointRollAlong.Value, subsetPoint3D);
			}
		}

		if (this.Show3DPlotChecked)
		{
			SubsetSurface subsetSurface = new SubsetSurface(positions, colors, "ReportPoint");
			if (!this.m_indexSubsetReportPointRollAlong.HasValue)
			{
				this.m_indexSubsetReportPointRollAlong = this.m_renderWindow.AddSurface(subsetSurface);
			}
			else
			{
				this.m_renderWindow.ReplaceSurface(this.m_indexSubsetReportPointRollAlong.Value, subsetSurface);
			}

			if (this.m_indexLookupTableRollAlong.HasValue)
			{
				this.m_renderWindow.m_subsets[this.m_indexSubsetReportPointRollAlong.Value].m_mapper.SetLookupTable(this.m_renderWindow.m_listLookupTable[this.m_indexLookupTableRollAlong.Value].m_lut);
			}
		}
	}
}
