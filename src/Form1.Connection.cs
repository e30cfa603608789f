using System;
using System.Collections;
using System.Windows.Forms;
using System.IO.Ports;
using ZedGraph;
using OpenTK;
using System.Linq;
using MatrixLibrary;

namespace EntornoDesarrolloAlgoritmo
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region ATRIBUTOS

        #region Puertos COM y Conexión Serie

        /// <summary>
        /// All four ports start as unopened instances, so Disconnect can read IsOpen before any
        /// connection is made. Each Connect method replaces its field with a fresh instance.
        /// </summary>
        public SerialPort _serialPort = new SerialPort();
        public SerialPort _serialPort2 = new SerialPort();
        public SerialPort _serialPort3 = new SerialPort();
        public SerialPort _serialPort4 = new SerialPort();

        #endregion

        #region Datos_Recibidos_Del_IMU
        /// <summary>
        /// Fields with no suffix belong to sensor 1, and suffixes 2 to 4 belong to the other
        /// sensors. Each float array here matches a byte buffer below at 4 bytes per value.
        /// </summary>
        public float[] datosFrameAlgoritmoT = new float[10];
        public float[] datosFrameAlgoritmoT2 = new float[10];
        public float[] datosFrameAlgoritmoT3 = new float[10];
        public float[] datosFrameAlgoritmoT4 = new float[10];

        public float[] datosFrameAlgoritmo = new float[19];
        public float[] datosFrameAlgoritmo2 = new float[19];
        public float[] datosFrameAlgoritmo3 = new float[19];
        public float[] datosFrameAlgoritmo4 = new float[19];

        public float[] datosFrameFisicos = new float[10];
        public float[] datosFrameFisicos2 = new float[10];
        public float[] datosFrameFisicos3 = new float[10];
        public float[] datosFrameFisicos4 = new float[10];

        /// <summary>
        /// These hold ushort values, so the matching byte buffers use 2 bytes per value.
        /// </summary>
        public ushort[] datosFrameDigital = new ushort[10];
        public ushort[] datosFrameDigital2 = new ushort[10];
        public ushort[] datosFrameDigital3 = new ushort[10];
        public ushort[] datosFrameDigital4 = new ushort[10];

        public float[] datosFrameCuaternio = new float[4];
        public float[] datosFrameCuaternio2 = new float[4];
        public float[] datosFrameCuaternio3 = new float[4];
        public float[] datosFrameCuaternio4 = new float[4];

        public float[] datosFrameCuaternioF = new float[14];
        public float[] datosFrameCuaternioF2 = new float[14];
        public float[] datosFrameCuaternioF3 = new float[14];
        public float[] datosFrameCuaternioF4 = new float[14];
        #endregion

        #region Datos_Para_Mostrar_Graficamente

        #region Buffers
        /// <summary>
        /// 19 floats × 4 bytes = 76, the same as packet_lenghtAlgoritmo set in the constructor. The
        /// array size and the packet length must change together.
        /// </summary>
        private byte[] medidasFrameAlgoritmo = new byte[76];
        private byte[] medidasFrameAlgoritmo2 = new byte[76];
        private byte[] medidasFrameAlgoritmo3 = new byte[76];
        private byte[] medidasFrameAlgoritmo4 = new byte[76];

        /// <summary>
        /// 10 floats × 4 bytes = 40, matching packet_lenghtAlgoritmoT.
        /// </summary>
        private byte[] medidasFrameAlgoritmoT = new byte[40];
        private byte[] medidasFrameAlgoritmoT2 = new byte[40];
        private byte[] medidasFrameAlgoritmoT3 = new byte[40];
        private byte[] medidasFrameAlgoritmoT4 = new byte[40];

        /// <summary>
        /// 10 floats × 4 bytes = 40, matching packet_lenghtFisicos.
        /// </summary>
        private byte[] medidasFrameFisicos = new byte[40];
        private byte[] medidasFrameFisicos2 = new byte[40];
        private byte[] medidasFrameFisicos3 = new byte[40];
        private byte[] medidasFrameFisicos4 = new byte[40];

        /// <summary>
        /// 10 ushorts × 2 bytes = 20, matching packet_lenghtDigital.
        /// </summary>
        private byte[] medidasFrameDigital = new byte[20];
        private byte[] medidasFrameDigital2 = new byte[20];
        private byte[] medidasFrameDigital3 = new byte[20];
        private byte[] medidasFrameDigital4 = new byte[20];

        /// <summary>
        /// 4 floats × 4 bytes = 16, matching packet_lenghtCuaternio.
        /// </summary>
        private byte[] medidasFrameCuaternio = new byte[16];
        private byte[] medidasFrameCuaternio2 = new byte[16];
        private byte[] medidasFrameCuaternio3 = new byte[16];
        private byte[] medidasFrameCuaternio4 = new byte[16];

        /// <summary>
        /// 14 floats × 4 bytes = 56, matching packet_lenghtCuaternioF.
        /// </summary>
        private byte[] medidasFrameCuaternioF = new byte[56];
        private byte[] medidasFrameCuaternioF2 = new byte[56];
        private byte[] medidasFrameCuaternioF3 = new byte[56];
        private byte[] medidasFrameCuaternioF4 = new byte[56];
        #endregion

        private int option = -1;
        /// <summary>
        /// -1 means no sensor count has been chosen. Disconnect closes nothing unless this is
        /// between 1 and 4.
        /// </summary>
        private int imus = -1;

        #region Listas
        #region Graficos_Acelerometros
        /// <summary>
        /// Each list keeps only its newest 1000 points and drops the oldest as new ones arrive.
        /// There are three axes per sensor for each chart type.
        /// </summary>
        RollingPointPairList MyListAccX = new RollingPointPairList(1000);
        RollingPointPairList MyListAccY = new RollingPointPairList(1000);
        RollingPointPairList MyListAccZ = new RollingPointPairList(1000);

        RollingPointPairList MyListAccX2 = new RollingPointPairList(1000);
        RollingPointPairList MyListAccY2 = new RollingPointPairList(1000);
        RollingPointPairList MyListAccZ2 = new RollingPointPairList(1000);

        RollingPointPairList MyListAccX3 = new RollingPointPairList(1000);
        RollingPointPairList MyListAccY3 = new RollingPointPairList(1000);
        RollingPointPairList MyListAccZ3 = new RollingPointPairList(1000);

        RollingPointPairList MyListAccX4 = new RollingPointPairList(1000);
        RollingPointPairList MyListAccY4 = new RollingPointPairList(1000);
        RollingPointPairList MyListAccZ4 = new RollingPointPairList(1000);
        #endregion

        #region Graficos_Giroscopios
        RollingPointPairList MyListGyrX = new RollingPointPairList(1000);
        RollingPointPairList MyListGyrY = new RollingPointPairList(1000);
        RollingPointPairList MyListGyrZ = new RollingPointPairList(1000);

        RollingPointPairList MyListGyrX2 = new RollingPointPairList(1000);
        RollingPointPairList MyListGyrY2 = new RollingPointPairList(1000);
        RollingPointPairList MyListGyrZ2 = new RollingPointPairList(1000);

        RollingPointPairList MyListGyrX3 = new RollingPointPairList(1000);
        RollingPointPairList MyListGyrY3 = new RollingPointPairList(1000);
        RollingPointPairList MyListGyrZ3 = new RollingPointPairList(1000);

        RollingPointPairList MyListGyrX4 = new RollingPointPairList(1000);
        RollingPointPairList MyListGyrY4 = new RollingPointPairList(1000);
        RollingPointPairList MyListGyrZ4 = new RollingPointPairList(1000);
        #endregion

        #region Graficos_Magnetometros
        RollingPointPairList MyListMagX = new RollingPointPairList(1000);
        RollingPointPairList MyListMagY = new RollingPointPairList(1000);
        RollingPointPairList MyListMagZ = new RollingPointPairList(1000);

        RollingPointPairList MyListMagX2 = new RollingPointPairList(1000);
        RollingPointPairList MyListMagY2 = new RollingPointPairList(1000);
        RollingPointPairList MyListMagZ2 = new RollingPointPairList(1000);

        RollingPointPairList MyListMagX3 = new RollingPointPairList(1000);
        RollingPointPairList MyListMagY3 = new RollingPointPairList(1000);
        RollingPointPairList MyListMagZ3 = new RollingPointPairList(1000);

        RollingPointPairList MyListMagX4 = new RollingPointPairList(1000);
        RollingPointPairList MyListMagY4 = new RollingPointPairList(1000);
        RollingPointPairList MyListMagZ4 = new RollingPointPairList(1000);
        #endregion

        #region Graficos_Cuaterniones
        /// <summary>
        /// There are four quaternion components per sensor. The constructor builds only the
        /// acceleration, gyro and magnetometer charts.
        /// </summary>
        RollingPointPairList MyListCuaW1 = new RollingPointPairList(1000);
        RollingPointPairList MyListCuaX1 = new RollingPointPairList(1000);
        RollingPointPairList MyListCuaY1 = new RollingPointPairList(1000);
        RollingPointPairList MyListCuaZ1 = new RollingPointPairList(1000);

        RollingPointPairList MyListCuaW2 = new RollingPointPairList(1000);
        RollingPointPairList MyListCuaX2 = new RollingPointPairList(1000);
        RollingPointPairList MyListCuaY2 = new RollingPointPairList(1000);
        RollingPointPairList MyListCuaZ2 = new RollingPointPairList(1000);

        RollingPointPairList MyListCuaW3 = new RollingPointPairList(1000);
        RollingPointPairList MyListCuaX3 = new RollingPointPairList(1000);
        RollingPointPairList MyListCuaY3 = new RollingPointPairList(1000);
        RollingPointPairList MyListCuaZ3 = new RollingPointPairList(1000);

        RollingPointPairList MyListCuaW4 = new RollingPointPairList(1000);
        RollingPointPairList MyListCuaX4 = new RollingPointPairList(1000);
        RollingPointPairList MyListCuaY4 = new RollingPointPairList(1000);
        RollingPointPairList MyListCuaZ4 = new RollingPointPairList(1000);
        #endregion
        #endregion

        #region Dibujo_Del_Prisma
        /// <summary>
        /// Half-extents of the box. x is used as the vertex Y coordinate and y as the X coordinate,
        /// so the box spans 0.7 in X, 1.0 in Y and 0.42 in Z.
        /// </summary>
        float x = 0.5f;
        float y = 0.35f;
        float z = 0.21f;
        /// <summary>
        /// Both lists start with the same eight corners. Vector3 is a struct, so each list holds
        /// its own copy and one can be rewritten without changing the other.
        /// </summary>
        private ArrayList MyCaja1 = new ArrayList(8);
        private ArrayList MyVertices1 = new ArrayList(8);
        #endregion

        #endregion

        #region Datos_DCM

        //auxdatosFrameAlgoritmoT Buffer auxiliar para Temperatura
        public float[] auxdatosFrameAlgoritmoT = new float[10];
        public float[] auxdatosFrameAlgoritmoT2 = new float[10];
        public float[] auxdatosFrameAlgoritmoT3 = new float[10];
        public float[] auxdatosFrameAlgoritmoT4 = new float[10];

        //auxdatosFrameAlgoritmo Buffer auxiliar para el DCM
        public float[] auxdatosFrameAlgoritmo = new float[19];
        public float[] auxdatosFrameAlgoritmo2 = new float[19];
        public float[] auxdatosFrameAlgoritmo3 = new float[19];
        public float[] auxdatosFrameAlgoritmo4 = new float[19];

        //auxdatosFrameFisicos Buffer auxiliar para Acelerometro, Giroscopio y Magnetometro
        public float[] auxdatosFrameFisicos = new float[10];
        public float[] auxdatosFrameFisicos2 = new float[10];
        public float[] auxdatosFrameFisicos3 = new float[10];
        public float[] auxdatosFrameFisicos4 = new float[10];

        //auxdatosFrameDigital Buffer auxiliar para MagYaw, contador de mensajes y Indice del DCM
        public ushort[] auxdatosFrameDigital = new ushort[10];
        public ushort[] auxdatosFrameDigital2 = new ushort[10];
        public ushort[] auxdatosFrameDigital3 = new ushort[10];
        public ushort[] auxdatosFrameDigital4 = new ushort[10];

        //auxdatosFrameCuaternio Buffer auxiliar para los Cuaterniones
        public float[] auxdatosFrameCuaternio = new float[4];
        public float[] auxdatosFrameCuaternio2 = new float[4];
        public float[] auxdatosFrameCuaternio3 = new float[4];
        public float[] auxdatosFrameCuaternio4 = new float[4];

        //auxdatosFrameCuaternioF Buffer auxiliar para Cuaterniones, Accel, Gyro, Temperatura y Magnetometro
        public float[] auxdatosFrameCuaternioF = new float[14];
        public float[] auxdatosFrameCuaternioF2 = new float[14];
        public float[] auxdatosFrameCuaternioF3 = new float[14];
        public float[] auxdatosFrameCuaternioF4 = new float[14];

        public Matrix DCMreferencia = new Matrix(3, 3); //Matriz de referencia del DCM
        public Matrix DCMinvertida = new Matrix(3, 3); //Matriz inversa del DCM
        public Matrix DCMoffset = new Matrix(3, 3); //Matriz de offset del DCM

        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// Builds the port lists, frame buffers, packet lengths, charts and box corners. The packet
        /// lengths here must stay equal to the byte buffer sizes declared above.
        /// </summary>
        public Form1()
        {
            this.InitializeComponent();
            
            //Actualizar paquetes gráficamente a una frecuencia de 50 ms
            this.numericUpDown_Frec.Value = 50;

            //Carga de puertos COM que están disponibles
            ports = SerialPort.GetPortNames();
            // These receive the same names as ports, but only ports is used to fill the combo
            // boxes.
            ports2 = SerialPort.GetPortNames();
            ports3 = SerialPort.GetPortNames();
            ports4 = SerialPort.GetPortNames();

            //Añadir a las cuatro listas los puertos disponibles
            for (int i = 0; i < ports.Count(); i++)
            {
                // All four combo boxes get the identical list, so any sensor can be assigned any
                // port.
                this.comboBox_Connect.Items.Add(ports[i]);
                this.comboBox_Connect2.Items.Add(ports[i]);
                this.comboBox_Connect3.Items.Add(ports[i]);
                this.comboBox_Connect4.Items.Add(ports[i]);
            }

            //Forzar adición de extensión al guardar
            this.saveFileDialog_Save.AddExtension = true;

            //Inicialización y limpiado de los contadores y los buffer de trama
            MyFrame = new ArrayList();
            // Each sensor gets its own frame list and counter list.
            ContadorFrames = new ArrayList();
            MyFrame2 = new ArrayList();
            ContadorFrames2 = new ArrayList();
            MyFrame3 = new ArrayList();
            ContadorFrames3 = new ArrayList();
            MyFrame4 = new ArrayList();
            ContadorFrames4 = new ArrayList();

            //Longitud de tramas en sus distintos modos
            packet_lenghtAlgoritmo = 76;
            // 40 bytes = 10 floats × 4, the same size as medidasFrameAlgoritmoT.
            packet_lenghtAlgoritmoT = 40;
            packet_lenghtDigital = 20;
            packet_lenghtFisicos = 40;
            packet_lenghtCuaternio = 16;
            packet_lenghtCuaternioF = 56;

            //Sin puerto COM mientras no haya conexión
            Connect_Result = CONNECT_RESULT.NoComPort;

            //Carga de los distintos tipos de gráficas
            CrearGraficosAcc();
            CrearGraficosGyr();
            CrearGraficosMag();

            //Inicialización del prisma
            MyCaja1.Add(new Vector3(-y, -x, -z));
            // The first four corners lie at -z and go around the rectangle. The last four repeat
            // that order at +z, so corner i and corner i + 4 share X and Y.
            MyVertices1.Add(new Vector3(-y, -x, -z));
            MyCaja1.Add(new Vector3(-y, x, -z));
            MyVertices1.Add(new Vector3(-y, x, -z));
            MyCaja1.Add(new Vector3(y, x, -z));
            MyVertices1.Add(new Vector3(y, x, -z));
            MyCaja1.Add(new Vector3(y, -x, -z));
            MyVertices1.Add(new Vector3(y, -x, -z));
            MyCaja1.Add(new Vector3(-y, -x, z));
            MyVertices1.Add(new Vector3(-y, -x, z));
            MyCaja1.Add(new Vector3(-y, x, z));
            MyVertices1.Add(new Vector3(-y, x, z));
            MyCaja1.Add(new Vector3(y, x, z));
            MyVertices1.Add(new Vector3(y, x, z));
            MyCaja1.Add(new Vector3(y, -x, z));
            MyVertices1.Add(new Vector3(y, -x, z));
        }

        #endregion

        #region Eventos_Timer_Y_Botones

        #region Timer

        //Timer para control de puertos disponibles
        private void timer_connec_Tick(object sender, EventArgs e)
        {
            // Any exception while listing or refilling ports disables the mode controls and
            // unchecks all four sensors.
            try
            {
                //Añadir todos los puertos disponibles en el ordenador a la lista
                string[] ports = SerialPort.GetPortNames();

                //Comprobar si el número de puertos disponibles ha cambiado de cuando se cargaron las listas
                //Si están cogidas ya, no se vuelven a añadir
                if (ports.Count() != comboBox_Connect.Items.Count)
                {
                    // Only the port count is compared, and only against the first combo box. If
                    // one port is replaced by another and the count stays the same, the old lists
                    // are kept. Clearing drops any selection made in all four boxes.
                    comboBox_Connect.Items.Clear();
                    comboBox_Connect2.Items.Clear();
                    comboBox_Connect3.Items.Clear();
                    comboBox_Connect4.Items.Clear();

                    for (int i = 0; i < ports.Count(); i++)
                    {
                        comboBox_Connect.Items.Add(ports[i]);
                        comboBox_Connect2.Items.Add(ports[i]);
                        comboBox_Connect3.Items.Add(ports[i]);
                        comboBox_Connect4.Items.Add(ports[i]);
                    }

                    // This clears the text left in each box, so no old port name stays displayed
                    // after the refill.
                    comboBox_Connect.ResetText();
                    comboBox_Connect2.ResetText();
                    comboBox_Connect3.ResetText();
                    comboBox_Connect4.ResetText();
                }
            }
            catch //Si salta excepción, se deshabilitan los botones que activan los modos de operación del software
            {
                this.groupBox5_Vistas.Enabled = false;
                this.groupBox2.Enabled = false;
                this.groupBox3.Enabled = false;
                this.button_reloj.Enabled = false;
                this.button_reloj2.Enabled = false;
                this.button_reloj3.Enabled = false;
                this.button_reloj4.Enabled = false;
                this.checkBox_IMU1.Checked = false;
                this.checkBox_IMU2.Checked = false;
                this.checkBox_IMU3.Checked = false;
                this.checkBox_IMU4.Checked = false;
                MessageBox.Show("Error", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Serial
        /// <summary>
        /// Sends 'v' on a port that is already open and returns exactly 20 characters. The ACK
        /// check in the Connect methods comes first, so this is called only after the sensor has
        /// answered.
        /// </summary>
        public string Seriales(SerialPort puerto)
        {
            Char[] letras = new Char[20];
            byte[] config = new Byte[20];

            config[0] = 118; //ASCII 'v'
            puerto.Write(config, 0, 1);

            // Each Read waits up to ReadTimeout for the rest of the 20 characters and throws
            // TimeoutException when they do not come, which the Connect methods catch.
            int leidos = 0;
            do
            {
                // The bytes are turned into characters using the port's Encoding.
                leidos += puerto.Read(letras, leidos, 20 - leidos);
            } while (leidos < 20);
            return new String(letras);
        }

        /// <summary>
        /// Returns NoComPort when no port is selected. It returns ConnectOK after an ACK (6) to
        /// 'c', having stored the 20-character reply to 'v' in serial1. Otherwise it closes the
        /// port, returns ConnectFailed and resets CaptureState. Only the no-port path writes
        /// Connect_Result, so callers must use the return value.
        /// </summary>
        public CONNECT_RESULT Connect()
        {
            //Comprobación de si hay algún puerto COM seleccionado
            if ((ComPort == "") || (ComPort == null))
            {
                return (Connect_Result = CONNECT_RESULT.NoComPort);
            }

            //Opciones de configuración de la conexión serie
            // A port left open by an earlier attempt that did not end in a connection is
            // released before it is replaced, or opening its name again would fail.
            _serialPort.Close();
            _serialPort = new SerialPort();
            // 115200 baud, 8 data bits, no parity and two stop bits. These must match the sensor's
            // serial settings or the ACK byte will not be read as 6.
            _serialPort.BaudRate = 115200; //Baudrate fijo
            _serialPort.Parity = Parity.None;
            _serialPort.DataBits = 8;
            _serialPort.StopBits = StopBits.Two;
            _serialPort.Handshake = Handshake.None;
            _serialPort.ReadTimeout = 1000;
            _serialPort.WriteTimeout = 1000;
            // 0x80 = 128 bytes.
            _serialPort.ReadBufferSize = 0x80;
            _serialPort.PortName = ComPort; //Puerto seleccionado por ComboBox

            //Enviar carácter ASCII "c" para comprobar que el IMU es
            //compatible con este firmware
            try
            {
                if (_serialPort.IsOpen)
                {
                    _serialPort.Close();
                }

                _serialPort.Close();
                // Open throws if the port is missing or in use, and the catch below turns that
                // into ConnectFailed.
                _serialPort.Open();

                byte[] resp = new Byte[1];
                byte[] cadena = new Byte[1];

                cadena[0] = 99; //ASCII 'c'

                _serialPort.Write(cadena, 0, 1);

                //Creo que no hace falta que pongamos un buffer delante, 
                //porque sólo comprobamos al principio de la conexión,
                //y enviamos un solo byte (ASCII ACK=6)

                System.Threading.Thread.Sleep(2);

                // Read waits up to ReadTimeout (1000 ms) for the byte. If nothing arrives, the
                // TimeoutException ends in ConnectFailed.
                _serialPort.Read(resp, 0, 1);

                //Si responde, usar esta ComPort como la operativa del usuario
                if (resp[0] == 6)
                {
                    // The serial number is requested only after the ACK, so a sensor that fails
                    // the check never gets the 'v' command.
                    serial1 = Seriales(_serialPort);
                    return CONNECT_RESULT.ConnectOK;
                }
                else
                {
                    _serialPort.Close();
                    CaptureState = CAPTURE_STATE.NotStarted;
                    return CONNECT_RESULT.ConnectFailed;
                }
            }
            catch
            {
                // Every exception from opening, writing or reading ends here with CaptureState
                // reset.
                _serialPort.Close();
                CaptureState = CAPTURE_STATE.NotStarted;
                return CONNECT_RESULT.ConnectFailed;
            }
        }

        /// <summary>
        /// Same sequence as Connect, using ComPort2, _serialPort2 and serial2.
        /// </summary>
        public CONNECT_RESULT Connect2()
        {
            //Comprobación de si hay algún puerto COM seleccionado
            if ((ComPort2 == "") || (ComPort2 == null))
            {
                return (Connect_Result = CONNECT_RESULT.NoComPort);
            }

            //Opciones de configuración de la conexión serie
            _serialPort2.Close();
            _serialPort2 = new SerialPort();
            _serialPort2.BaudRate = 115200; //Baudrate fijo
            _serialPort2.Parity = Parity.None;
            _serialPort2.DataBits = 8;
            _serialPort2.StopBits = StopBits.Two;
            _serialPort2.Handshake = Handshake.None;
            _serialPort2.ReadTimeout = 1000; //Timeout del puerto COM en modo Input, en ms
            _serialPort2.WriteTimeout = 1000; //Timeout del puerto COM en modo Write, en ms
            _serialPort2.ReadBufferSize = 0x80;
            _serialPort2.PortName = ComPort2; //Puerto seleccionado por ComboBox

            //Enviar carácter ASCII "c" para comprobar que el IMU es
            //compatible con este firmware
            try
            {
                if (_serialPort2.IsOpen)
                {
                    _serialPort2.Close();
                }
                _serialPort2.Close();
                _serialPort2.Open();

                byte[] resp = new Byte[1];
                byte[] cadena = new Byte[1];

                cadena[0] = 99; //ASCII 'c'
                _serialPort2.Write(cadena, 0, 1);

                //Creo que no hace falta que pongamos un buffer delante, 
                //porque sólo comprobamos al principio de la conexión,como
                //sólo enviamos un byte (ASCII ACK=6), supongo que entrará
                //cuando detecte que hay un byte en el buffer de datos

                System.Threading.Thread.Sleep(2);

                _serialPort2.Read(resp, 0, 1);

                //Si responde, usar esta ComPort2 como la operativa del usuario
                if (resp[0] == 6)
                {
                    serial2 = Seriales(_serialPort2);
                    return CONNECT_RESULT.ConnectOK;
                }
                else
                {
                    _serialPort2.Close();
                    CaptureState = CAPTURE_STATE.NotStarted;
                    return CONNECT_RESULT.ConnectFailed;
                }
            }
            catch
            {
                _serialPort2.Close();
                CaptureState = CAPTURE_STATE.NotStarted;
                return CONNECT_RESULT.ConnectFailed;
            }
        }

        /// <summary>
        /// Same sequence as Connect, using ComPort3, _serialPort3 and serial3.
        /// </summary>
        public CONNECT_RESULT Connect3()
        {
            //Comprobación de si hay algún puerto COM seleccionado
            if ((ComPort3 == "") || (ComPort3 == null))
            {
                return (Connect_Result = CONNECT_RESULT.NoComPort);
            }

            //Opciones de configuración de la conexión serie
            _serialPort3.Close();
            _serialPort3 = new SerialPort();
            _serialPort3.BaudRate = 115200; //Baudrate fijo
            _serialPort3.Parity = Parity.None;
            _serialPort3.DataBits = 8;
            _serialPort3.StopBits = StopBits.Two;
            _serialPort3.Handshake = Handshake.None;
            _serialPort3.ReadTimeout = 1000; //Timeout del puerto COM en modo Input, en ms
            _serialPort3.WriteTimeout = 1000; //Timeout del puerto COM en modo Write, en ms
            _serialPort3.ReadBufferSize = 0x80;
            _serialPort3.PortName = ComPort3; //Puerto seleccionado por ComboBox

            //Enviar carácter ASCII "c" para comprobar que el IMU es
            //compatible con este firmware
            try
            {
                if (_serialPort3.IsOpen)
                {
                    _serialPort3.Close();
                }
                _serialPort3.Close();
                _serialPort3.Open();
                byte[] resp = new Byte[1];
                byte[] cadena = new Byte[1];

                cadena[0] = 99; //ASCII 'c'
                _serialPort3.Write(cadena, 0, 1);

                //Creo que no hace falta que pongamos un buffer delante, 
                //porque sólo comprobamos al principio de la conexión,como
                //sólo enviamos un byte (ASCII ACK=6), supongo que entrará
                //cuando detecte que hay un byte en el buffer de datos

                System.Threading.Thread.Sleep(2);

                //Si responde, usar esta ComPort3 como la operativa del usuario
                _serialPort3.Read(resp, 0, 1);
                if (0x06 == resp[0])
                {
                    serial3 = Seriales(_serialPort3);
                    return CONNECT_RESULT.ConnectOK;
                }
                else
                {
                    _serialPort3.Close();
                    CaptureState = CAPTURE_STATE.NotStarted;
                    return CONNECT_RESULT.ConnectFailed;
                }
            }
            catch
            {
                _serialPort3.Close();
                CaptureState = CAPTURE_STATE.NotStarted;
                // Here the failure is also stored in Connect_Result.
                return Connect_Result = CONNECT_RESULT.ConnectFailed;
            }
        }

        /// <summary>
        /// Same sequence as Connect, using ComPort4, _serialPort4 and serial4.
        /// </summary>
        public CONNECT_RESULT Connect4()
        {
            //Comprobación de si hay algún puerto COM seleccionado
            if ((ComPort4 == "") || (ComPort4 == null))
            {
                return (Connect_Result = CONNECT_RESULT.NoComPort);
            }

            //Opciones de configuración de la conexión serie
            _serialPort4.Close();
            _serialPort4 = new SerialPort();
            _serialPort4.BaudRate = 115200; //Baudrate fijo
            _serialPort4.Parity = Parity.None;
            _serialPort4.DataBits = 8;
            _serialPort4.StopBits = StopBits.Two;
            _serialPort4.Handshake = Handshake.None;
            _serialPort4.ReadTimeout = 1000; //Timeout del puerto COM en modo Input, en ms
            _serialPort4.WriteTimeout = 1000; //Timeout del puerto COM en modo Write, en ms
            _serialPort4.ReadBufferSize = 0x80;
            _serialPort4.PortName = ComPort4; //Puerto seleccionado por ComboBox

            //Enviar carácter ASCII "c" para comprobar que el IMU es
            //compatible con este firmware
            try
            {
                if (_serialPort4.IsOpen)
                {
                    _serialPort4.Close();
                }
                _serialPort4.Close();
                _serialPort4.Open();
                byte[] resp = new Byte[1];
                byte[] cadena = new Byte[1];

                cadena[0] = 99; //ASCII 'c'
                _serialPort4.Write(cadena, 0, 1);

                //Creo que no hace falta que pongamos un buffer delante,
                //porque sólo comprobamos al principio de la conexión,como
                //sólo enviamos un byte (ASCII ACK=6), supongo que entrará
                //cuando detecte que hay un byte en el buffer de datos
                System.Threading.Thread.Sleep(2);

                //Si responde, usar esta ComPort4 como la operativa del usuario
                _serialPort4.Read(resp, 0, 1);
                if (resp[0] == 6)
                {
                    serial4 = Seriales(_serialPort4);
                    return CONNECT_RESULT.ConnectOK;
                }
                else
                {
                    _serialPort4.Close();
                    CaptureState = CAPTURE_STATE.NotStarted;
                    return CONNECT_RESULT.ConnectFailed;
                }
            }
            catch
            {
                _serialPort4.Close();
                CaptureState = CAPTURE_STATE.NotStarted;
                return Connect_Result = CONNECT_RESULT.ConnectFailed;
            }
        }

        /// <summary>
        /// Closes the ports of the first imus sensors. If imus is outside 1 to 4, including its
        /// initial -1, nothing is closed.
        /// </summary>
        public void Disconnect()
        {
            if ((imus < 1) || (imus > 4))
            {
                return;
            }

            // Ports are closed from the highest index down. A port is closed only if its index is
            // not greater than imus and it is open.
            if ((imus == 4) && _serialPort4.IsOpen)
            {
                _serialPort4.Close();
            }
            if ((imus >= 3) && _serialPort3.IsOpen)
            {
                _serialPort3.Close();
            }
            if ((imus >= 2) && _serialPort2.IsOpen)
            {
                _serialPort2.Close();
            }
            // Port 1 is closed whenever imus is between 1 and 4, since every valid count includes
            // it.
            if (_serialPort.IsOpen)
            {
                _serialPort.Close();
            }
        }
        #endregion

        #endregion
    }
}
