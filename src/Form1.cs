/*
 * Holds the state of a Windows Forms window that handles up to four serial devices at once. Each
 * device has its own port name, frame count, frame lists, connection result and capture state,
 * plus ZedGraph curves for plotting. Twenty-four public events (six frame kinds for each of four
 * devices) use explicit add and remove accessors. Those accessors combine handlers into, or remove
 * them from, private delegate fields, under a lock on the form instance. IsNumeric is a static,
 * culture-independent check on whether a string parses as a number.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using ZedGraph;
using Infragistics.Win.Misc;
using Label = System.Windows.Forms.Label;

namespace EntornoDesarrolloAlgoritmo
{
	public partial class Form1 : Form
	{



		private bool iniciales;

		//COM Port name
		public string ComPort;
		/// <summary>
		/// ComPort2 to ComPort4 follow ComPort. Throughout this class, a per-device set has an
		/// unsuffixed first member and suffixes 2 to 4 for the rest.
		/// </summary>
		public string ComPort2;
		public string ComPort3;
		public string ComPort4;

		//Number of Frames
		public int NumFrames;
		public int NumFrames2;
		public int NumFrames3;
		public int NumFrames4;

		/// <summary>
		/// The ArrayList is untyped, so every element comes back as object and must be cast to its
		/// real type when read.
		/// </summary>
		private ArrayList ContadorFrames;
		private ArrayList ContadorFrames2;
		private ArrayList ContadorFrames3;
		private ArrayList ContadorFrames4;

		//Paquetes
		private int packet_lenghtAlgoritmo;
		/// <summary>
		/// There are six packet lengths, one for each frame kind, and these are the same six kinds
		/// as the six event groups below. A length applies to all four devices and is not kept per
		/// port.
		/// </summary>
		private int packet_lenghtAlgoritmoT;
		private int packet_lenghtDigital;
		private int packet_lenghtFisicos;
		private int packet_lenghtCuaternio;
		private int packet_lenghtCuaternioF;

#pragma warning disable 0414
		/// <summary>
		/// Each of these 24 private delegates backs the public event of the same name declared
		/// below. A field stays null until the first handler is added, and becomes null again once
		/// the last one is removed.
		/// </summary>
		private EventHandler frameReceivedDigitalIMU1Handler;

		private EventHandler frameReceivedDigitalIMU2Handler;

		private EventHandler frameReceivedDigitalIMU3Handler;

		private EventHandler frameReceivedDigitalIMU4Handler;

		private EventHandler frameReceivedFisicosIMU1Handler;

		private EventHandler frameReceivedFisicosIMU2Handler;

		private EventHandler frameReceivedFisicosIMU3Handler;

		private EventHandler frameReceivedFisicosIMU4Handler;

		private EventHandler frameReceivedAlgoritmoTIMU1Handler;

		private EventHandler frameReceivedAlgoritmoTIMU2Handler;

		private EventHandler frameReceivedAlgoritmoTIMU3Handler;

		private EventHandler frameReceivedAlgoritmoTIMU4Handler;

		private EventHandler frameReceivedAlgoritmoIMU1Handler;

		private EventHandler frameReceivedAlgoritmoIMU2Handler;

		private EventHandler frameReceivedAlgoritmoIMU3Handler;

		private EventHandler frameReceivedAlgoritmoIMU4Handler;

		private EventHandler frameReceivedCuaternioIMU1Handler;

		private EventHandler frameReceivedCuaternioIMU2Handler;

		private EventHandler frameReceivedCuaternioIMU3Handler;

		private EventHandler frameReceivedCuaternioIMU4Handler;

		private EventHandler frameReceivedCuaternioFIMU1Handler;

		private EventHandler frameReceivedCuaternioFIMU2Handler;

		private EventHandler frameReceivedCuaternioFIMU3Handler;

		private EventHandler frameReceivedCuaternioFIMU4Handler;

		public int aux;

		private bool disc;

		/// <summary>
		/// There is one connection result per port, so each device's connection outcome can be
		/// checked independently of the other three.
		/// </summary>
		private CONNECT_RESULT Connect_Result;

		private CONNECT_RESULT Connect_Result2;

		private CONNECT_RESULT Connect_Result3;

		private CONNECT_RESULT Connect_Result4;

		/// <summary>
		/// These fields are public, unlike the connection results, so other classes can read and
		/// set the capture state of each device directly.
		/// </summary>
		public CAPTURE_STATE CaptureState;
		public CAPTURE_STATE CaptureState2;
		public CAPTURE_STATE CaptureState3;
		public CAPTURE_STATE CaptureState4;

		/// <summary>
		/// MyFs and MySw are held as fields, not locals, so the same stream and writer stay
		/// reachable across calls. There is only one pair, shared by all four devices.
		/// </summary>
		private FileStream MyFs;

		private StreamWriter MySw;

		/// <summary>
		/// There is one frame list per device, with the same untyped ArrayList casting rule as the
		/// frame counters.
		/// </summary>
		private ArrayList MyFrame;

		private ArrayList MyFrame2;

		private ArrayList MyFrame3;

		private ArrayList MyFrame4;

		//Graficas Fisicos
		LineItem MyLineCurveAccX;
		/// <summary>
		/// Each device gets nine curves, covering X, Y and Z for three quantities, which makes 36
		/// curve fields across devices one to four.
		/// </summary>
		LineItem MyLineCurveAccY;
		LineItem MyLineCurveAccZ;
		LineItem MyLineCurveGyrX;
		LineItem MyLineCurveGyrY;
		LineItem MyLineCurveGyrZ;
		LineItem MyLineCurveMagX;
		LineItem MyLineCurveMagY;
		LineItem MyLineCurveMagZ;

		LineItem MyLineCurveAccX2;
		LineItem MyLineCurveAccY2;
		LineItem MyLineCurveAccZ2;
		LineItem MyLineCurveGyrX2;
		LineItem MyLineCurveGyrY2;
		LineItem MyLineCurveGyrZ2;
		LineItem MyLineCurveMagX2;
		LineItem MyLineCurveMagY2;
		LineItem MyLineCurveMagZ2;

		LineItem MyLineCurveAccX3;
		LineItem MyLineCurveAccY3;
		LineItem MyLineCurveAccZ3;
		LineItem MyLineCurveGyrX3;
		LineItem MyLineCurveGyrY3;
		LineItem MyLineCurveGyrZ3;
		LineItem MyLineCurveMagX3;
		LineItem MyLineCurveMagY3;
		LineItem MyLineCurveMagZ3;

		LineItem MyLineCurveAccX4;
		LineItem MyLineCurveAccY4;
		LineItem MyLineCurveAccZ4;
		LineItem MyLineCurveGyrX4;
		LineItem MyLineCurveGyrY4;
		LineItem MyLineCurveGyrZ4;
		LineItem MyLineCurveMagX4;
		LineItem MyLineCurveMagY4;
		LineItem MyLineCurveMagZ4;
		

		/// <summary>
		/// Each device gets four curves, W, X, Y and Z, which makes 16 fields across the four
		/// devices.
		/// </summary>
		LineItem MyLineCurveCuaW;
		LineItem MyLineCurveCuaX;
		LineItem MyLineCurveCuaY;
		LineItem MyLineCurveCuaZ;
		LineItem MyLineCurveCuaW2;
		LineItem MyLineCurveCuaX2;
		LineItem MyLineCurveCuaY2;
		LineItem MyLineCurveCuaZ2;

		LineItem MyLineCurveCuaW3;
		LineItem MyLineCurveCuaX3;
		LineItem MyLineCurveCuaY3;
		LineItem MyLineCurveCuaZ3;
		LineItem MyLineCurveCuaW4;
		LineItem MyLineCurveCuaX4;
		LineItem MyLineCurveCuaY4;
		LineItem MyLineCurveCuaZ4;

		/// <summary>
		/// There is one pane per quantity, not per device. The names match the three ZedGraph
		/// controls declared further down.
		/// </summary>
		GraphPane MyPaneAcc;
		GraphPane MyPaneGyr;
		GraphPane MyPaneMag;

		private float Temp;
		private float Temp2;
		private float Temp3;
		private float Temp4;
		private int SSAux;
		private int MMAux;
		private int HHAux;
		/// <summary>
		/// There is one port-name array per device, so each of the four port selections keeps its
		/// own list.
		/// </summary>
		private string[] ports;
		private string[] ports2;
		private string[] ports3;
		private string[] ports4;

		private TreeNode TechIMU4;

		private TreeNode TechIMU3;

		private TreeNode TechIMU2;

		private TreeNode TechIMU1;

		/// <summary>
		/// This flag pairs with the Cube3D field that follows it.
		/// </summary>
		private bool Cubo3Dabierto;


		private Cube3D c;

		private TechIMU1_Gauge g;

		private TechIMU1_Gauge g2;

		private TechIMU1_Gauge g3;

		private TechIMU1_Gauge g4;

		private TechIMU1_GaugeCua gCUA;

		private TechIMU1_GaugeCua gCUA2;

		private TechIMU1_GaugeCua gCUA3;

		private TechIMU1_GaugeCua gCUA4;


		/// <summary>
		/// There are eight flags, one for each gauge field above, matched by suffix: plain, 2, 3
		/// and 4, then CUA to CUA4.
		/// </summary>
		private bool TechIMU1GaugeAbierto;

		private bool TechIMU1GaugeAbierto2;

		private bool TechIMU1GaugeAbierto3;

		private bool TechIMU1GaugeAbierto4;

		private bool TechIMU1GaugeAbiertoCUA;

		private bool TechIMU1GaugeAbiertoCUA2;

		private bool TechIMU1GaugeAbiertoCUA3;

		private bool TechIMU1GaugeAbiertoCUA4;

		private string serial1;

		private string serial2;

		private string serial3;

		private string serial4;

		public float MrotINV;//INVERSA
#pragma warning restore 0414

		/// <summary>
		/// ALINEAR is one shared flag, while ALINEANDO to ALINEANDO4 give one flag per device. All
		/// five are public fields with no locking, unlike the event subscriptions.
		/// </summary>
		public bool ALINEAR;

		public bool ALINEANDO;

		public bool ALINEANDO2;

		public bool ALINEANDO3;

		public bool ALINEANDO4;

		/// <summary>
		/// This is the standard Windows Forms container for components that are not controls, so
		/// they can be disposed together with the form.
		/// </summary>
		private IContainer components;
		private Button button_Connect;
		private ComboBox comboBox_Connect;
		private Button button_Save;
		private SaveFileDialog saveFileDialog_Save;
		private Button button_Stop;
		private ZedGraphControl zedGraphControl_Acc;
		private ZedGraphControl zedGraphControl_Gyr;
		private ZedGraphControl zedGraphControl_Mag;
		private PictureBox pictureBox1;
		private UltraTilePanel ultraTilePanel1;
		private UltraTile ultraTile1;
		private UltraTile ultraTile3;
		private ComboBox comboBox_Connect2;
		private RadioButton radioButton1;
		private RadioButton radioButton2;
		private RadioButton radioButton3;
		private RadioButton radioButton4;
		private Button button_STARTNEW;
		private ComboBox comboBox_Connect3;
		private ComboBox comboBox_Connect4;
		private CheckBox checkBox_IMU1;
		private CheckBox checkBox_IMU2;
		private CheckBox checkBox_IMU3;
		private CheckBox checkBox_IMU4;
		private GroupBox groupBox1;
		private GroupBox groupBox2;
		private NumericUpDown numericUpDown_Frec;
		/// <summary>
		/// Label resolves through the using alias at the top of the file to
		/// System.Windows.Forms.Label, so there is no ambiguity with the other imported namespaces.
		/// </summary>
		private Label label1_Frec;
		private GroupBox groupBox3;
		private TreeView arbolEjes;
		private TextBox textBox_NumFrames;
		private Label label_Frames;
		private Button button_disc;
		private UltraTile ultraTile4;
		private Timer timer_connec;
		private Label label1;
		private GroupBox groupBox4;
		private Button button_RF;
		private Button button_WF;
		private UltraTile ultraTile2;
		private OpenFileDialog openFileDialog_F;
		private HelpProvider helpProvider1;
		private ImageList imageList1;
		private UltraTile ultraTile5;
		private Button button_help;
		private Button button_reloj;
		private GroupBox groupBox5_Vistas;
		private Button button_Cubo;
		private Button button_reloj4;
		private Button button_reloj3;
		private Button button_reloj2;
		private Button button1;
		private RadioButton radioButton6;
		private RadioButton radioButton5;
		private Button button_Alinear;



		/// <summary>
		/// The add and remove accessors are written out instead of using a field-like event, so
		/// that each subscription change runs under the lock described below. All 24 events follow
		/// the same shape.
		/// </summary>
		public event EventHandler FrameReceivedDigitalIMU1
		{
	// For an instance accessor, Synchronized takes a lock on the form object itself. Every add and
	// remove of all 24 events therefore share one lock, so two threads subscribing at once cannot
	// lose one of the handlers.
	[MethodImpl(MethodImplOptions.Synchronized)]
	add
			{
				// The += operator builds a new multicast delegate. Adding the same handler twice
				// makes it run twice per raise, and adding null leaves the list as it was.
				frameReceivedDigitalIMU1Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				// The -= operator removes the last matching occurrence only. Removing a handler
				// that was never added leaves the list unchanged and throws nothing.
				frameReceivedDigitalIMU1Handler -= value;
			}
		}

		public event EventHandler FrameReceivedDigitalIMU2
		{
	[MethodImpl(MethodImplOptions.Synchronized)]
	add
			{
				frameReceivedDigitalIMU2Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedDigitalIMU2Handler -= value;
			}
		}

		public event EventHandler FrameReceivedDigitalIMU3
		{
	[MethodImpl(MethodImplOptions.Synchronized)]
	add
			{
				frameReceivedDigitalIMU3Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedDigitalIMU3Handler -= value;
			}
		}

		public event EventHandler FrameReceivedDigitalIMU4
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				frameReceivedDigitalIMU4Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedDigitalIMU4Handler -= value;
			}
		}

		/// <summary>
		/// This is the second group of four events, one per device, and it uses the same locking as
		/// the first group.
		/// </summary>
		public event EventHandler FrameReceivedFisicosIMU1
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				frameReceivedFisicosIMU1Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedFisicosIMU1Handler -= value;
			}
		}

		public event EventHandler FrameReceivedFisicosIMU2
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				frameReceivedFisicosIMU2Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedFisicosIMU2Handler -= value;
			}
		}

		public event EventHandler FrameReceivedFisicosIMU3
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				frameReceivedFisicosIMU3Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedFisicosIMU3Handler -= value;
			}
		}

		public event EventHandler FrameReceivedFisicosIMU4
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				frameReceivedFisicosIMU4Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedFisicosIMU4Handler -= value;
			}
		}

		/// <summary>
		/// This is the third group. Although named like the group that follows it, it has its own
		/// separate backing fields, so subscribers to one group never receive the other group's
		/// events.
		/// </summary>
		public event EventHandler FrameReceivedAlgoritmoTIMU1
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				frameReceivedAlgoritmoTIMU1Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedAlgoritmoTIMU1Handler -= value;
			}
		}


		public event EventHandler FrameReceivedAlgoritmoTIMU2
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				frameReceivedAlgoritmoTIMU2Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedAlgoritmoTIMU2Handler -= value;
			}
		}

		public event EventHandler FrameReceivedAlgoritmoTIMU3
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				frameReceivedAlgoritmoTIMU3Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedAlgoritmoTIMU3Handler -= value;
			}
		}

		public event EventHandler FrameReceivedAlgoritmoTIMU4
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				frameReceivedAlgoritmoTIMU4Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedAlgoritmoTIMU4Handler -= value;
			}
		}



		/// <summary>
		/// This is the fourth group, four events backed by the non-T Algoritmo delegate fields.
		/// </summary>
		public event EventHandler FrameReceivedAlgoritmoIMU1
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				frameReceivedAlgoritmoIMU1Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedAlgoritmoIMU1Handler -= value;
			}
		}

		public event EventHandler FrameReceivedAlgoritmoIMU2
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				frameReceivedAlgoritmoIMU2Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedAlgoritmoIMU2Handler -= value;
			}
		}

		public event EventHandler FrameReceivedAlgoritmoIMU3
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				frameReceivedAlgoritmoIMU3Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedAlgoritmoIMU3Handler -= value;
			}
		}

		public event EventHandler FrameReceivedAlgoritmoIMU4
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				frameReceivedAlgoritmoIMU4Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedAlgoritmoIMU4Handler -= value;
			}
		}



		/// <summary>
		/// This is the fifth group, four events backed by the Cuaternio delegate fields.
		/// </summary>
		public event EventHandler FrameReceivedCuaternioIMU1
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				frameReceivedCuaternioIMU1Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedCuaternioIMU1Handler -= value;
			}
		}

		public event EventHandler FrameReceivedCuaternioIMU2
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				frameReceivedCuaternioIMU2Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedCuaternioIMU2Handler -= value;
			}
		}

		public event EventHandler FrameReceivedCuaternioIMU3
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				frameReceivedCuaternioIMU3Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedCuaternioIMU3Handler -= value;
			}
		}

		public event EventHandler FrameReceivedCuaternioIMU4
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				frameReceivedCuaternioIMU4Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedCuaternioIMU4Handler -= value;
			}
		}

		/// <summary>
		/// System.EventHandler here is the same type as the unqualified EventHandler used above, so
		/// this sixth group behaves identically to the other five.
		/// </summary>
		public event System.EventHandler FrameReceivedCuaternioFIMU1
		{
[MethodImpl(MethodImplOptions.Synchronized)] 
	add
			{
				frameReceivedCuaternioFIMU1Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedCuaternioFIMU1Handler -= value;
			}
		}

		public event System.EventHandler FrameReceivedCuaternioFIMU2
		{
	[MethodImpl(MethodImplOptions.Synchronized)]
	add
			{
				frameReceivedCuaternioFIMU2Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedCuaternioFIMU2Handler -= value;
			}
		}

		public event System.EventHandler FrameReceivedCuaternioFIMU3
		{
	[MethodImpl(MethodImplOptions.Synchronized)]
	add
			{
				frameReceivedCuaternioFIMU3Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedCuaternioFIMU3Handler -= value;
			}
		}

		public event System.EventHandler FrameReceivedCuaternioFIMU4
		{
	[MethodImpl(MethodImplOptions.Synchronized)]
	add
			{
				frameReceivedCuaternioFIMU4Handler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				frameReceivedCuaternioFIMU4Handler -= value;
			}
		}


		/// <summary>
		/// The method returns true if the string parses as a double under invariant culture rules,
		/// and the parsed value is discarded.
		/// </summary>
		public static bool IsNumeric(string cadena)
		{
			double num;
			// With NumberStyles.Any, surrounding spaces, a sign, an exponent, parentheses and
			// commas as group separators are all accepted. For example, " -1.5e3 " gives true, and
			// "(3)" gives true and reads as -3. Because the comma is a group separator, "1,5"
			// gives true and reads as 15, not 1.5. Null, "" and "abc" give false.
			return double.TryParse(cadena, NumberStyles.Any, NumberFormatInfo.InvariantInfo, out num);
		}
	}
}
