// Stand-in for System.IO.Ports.SerialPort together with the inertial sensor at its far end.
// Under Mono the real SerialPort never raises DataReceived and cannot open a pseudo-terminal, and
// no sensor is attached to these machines, so this class simulates both, as Form1 uses them.
// Declared in Form1's namespace, it takes precedence over System.IO.Ports.SerialPort for the
// unqualified name; the System.IO.Ports enums and delegate stay.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace EntornoDesarrolloAlgoritmo
{
    public class SerialPort
    {
        private const byte Ack = 0x06;
        private const byte Nak = 0x0F;
        private const int CalibrationLength = 228;
        private const int InputLimit = 65536;

        private static readonly Stopwatch Clock = Stopwatch.StartNew();
        private static readonly Dictionary<string, Sensor> Sensors =
            new Dictionary<string, Sensor>(StringComparer.OrdinalIgnoreCase);

        private readonly object sync = new object();
        private readonly List<byte> input = new List<byte>();   // bytes the sensor has sent
        private readonly List<byte> pending = new List<byte>(); // start of an incomplete command
        private SerialDataReceivedEventHandler dataReceived;
        private volatile bool isOpen;
        private int available;          // input.Count, readable without the lock
        private int session;            // changed by Open and Close, so old threads end
        private long version;           // changed whenever input, handlers or threshold change
        private int receivedBytesThreshold = 1;
        private Sensor sensor;
        private byte streamMode;        // mode byte being streamed, 0 when stopped
        private double nextFrame;       // Clock time of the next frame, in seconds

        public event SerialDataReceivedEventHandler DataReceived
        {
            add { lock (sync) { dataReceived += value; Changed(); } }
            remove { lock (sync) { dataReceived -= value; } }
        }

        // Line settings are kept but have no effect on the simulated link; ReadTimeout bounds
        // Read and PortName picks the sensor.
        public int BaudRate { get; set; } = 9600;
        public Parity Parity { get; set; } = Parity.None;
        public int DataBits { get; set; } = 8;
        public StopBits StopBits { get; set; } = StopBits.One;
        public Handshake Handshake { get; set; } = Handshake.None;
        public int ReadTimeout { get; set; } = -1;
        public int WriteTimeout { get; set; } = -1;
        public int ReadBufferSize { get; set; } = 4096;
        public string PortName { get; set; } = "COM1";

        public int ReceivedBytesThreshold
        {
            get { return receivedBytesThreshold; }
            set
            {
                if (value <= 0)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                lock (sync)
                {
                    receivedBytesThreshold = value;
                    Changed();
                }
            }
        }

        public bool IsOpen => isOpen;

        public int BytesToRead
        {
            get
            {
                CheckOpen();
                return Volatile.Read(ref available);
            }
        }

        /// <summary>
        /// The names in SENSOR_PORTS (space-separated), COM1 to COM4 when it is unset. When it is the
        /// path of an existing file, the names are read from that file at each call.
        /// </summary>
        public static string[] GetPortNames()
        {
            string names = Environment.GetEnvironmentVariable("SENSOR_PORTS") ?? "COM1 COM2 COM3 COM4";
            if (File.Exists(names))
            {
                names = File.ReadAllText(names);
            }
            return names.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        }

        public void Open()
        {
            if (isOpen)
            {
                throw new InvalidOperationException("The port is already open.");
            }
            string name = PortName;
            if (name == null || !Array.Exists(GetPortNames(),
                n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new IOException("The port '" + name + "' does not exist.");
            }
            lock (Sensors)
            {
                Sensor s;
                if (!Sensors.TryGetValue(name, out s))
                {
                    s = new Sensor(name);
                    Sensors.Add(name, s);
                }
                if (s.Owner != null)
                {
                    throw new UnauthorizedAccessException("Access to the port '" + name + "' is denied.");
                }
                s.Owner = this;
                sensor = s;
            }
            int mine;
            lock (sync)
            {
                input.Clear();
                pending.Clear();
                streamMode = 0;
                mine = ++session;
                isOpen = true;
                Changed();
            }
            new Thread(() => Stream(mine)) { IsBackground = true, Name = name + " sensor" }.Start();
            new Thread(() => RaiseEvents(mine)) { IsBackground = true, Name = name + " events" }.Start();
        }

        /// <summary>Closes the port; does nothing when it is not open.</summary>
        public void Close()
        {
            lock (sync)
            {
                if (!isOpen)
                {
                    return;
                }
                isOpen = false;
                session++;
                streamMode = 0;
                input.Clear();
                pending.Clear();
                Changed();
            }
            lock (Sensors)
            {
                if (sensor.Owner == this)
                {
                    sensor.Owner = null;
                }
            }
        }

        /// <summary>Sends bytes to the sensor, which acts on each complete command at once.</summary>
        public void Write(byte[] buffer, int offset, int count)
        {
            lock (sync)
            {
                CheckOpen();
                pending.AddRange(new ArraySegment<byte>(buffer, offset, count));
                Interpret();
            }
        }

        /// <summary>Waits up to ReadTimeout for a byte, then takes min(count, BytesToRead).</summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            lock (sync)
            {
                CheckOpen();
                Stopwatch waited = Stopwatch.StartNew();
                while (input.Count == 0)
                {
                    int left = ReadTimeout < 0 ? Timeout.Infinite : ReadTimeout - (int)waited.ElapsedMilliseconds;
                    if (ReadTimeout >= 0 && left <= 0)
                    {
                        throw new TimeoutException("The operation has timed out.");
                    }
                    Monitor.Wait(sync, left);
                    CheckOpen();
                }
                int n = Math.Min(count, input.Count);
                input.CopyTo(0, buffer, offset, n);
                input.RemoveRange(0, n);
                Changed();
                return n;
            }
        }

        /// <summary>Reads bytes as ASCII characters ('?' for bytes above 0x7F).</summary>
        public int Read(char[] buffer, int offset, int count)
        {
            byte[] bytes = new byte[count];
            int n = Read(bytes, 0, count);
            for (int i = 0; i < n; i++)
            {
                buffer[offset + i] = bytes[i] < 0x80 ? (char)bytes[i] : '?';
            }
            return n;
        }

        public void DiscardInBuffer()
        {
            lock (sync)
            {
                CheckOpen();
                input.Clear();
                Changed();
            }
        }

        public void DiscardOutBuffer()
        {
            lock (sync)
            {
                CheckOpen();
                pending.Clear();
            }
        }

        private void CheckOpen()
        {
            if (!isOpen)
            {
                throw new InvalidOperationException("The port is closed.");
            }
        }

        // Called with the lock held after every change the waiting threads must see.
        private void Changed()
        {
            Volatile.Write(ref available, input.Count);
            version++;
            Monitor.PulseAll(sync);
        }

        private void Reply(params byte[] bytes)
        {
            input.AddRange(bytes);
            Changed();
        }

        // The sensor's command interpreter: takes every complete command from pending.
        private void Interpret()
        {
            while (pending.Count > 0)
            {
                char command = (char)pending[0];
                int length = 1 + (command == 'f' ? 1 : command == 'W' ? CalibrationLength : command == 'K' ? 8 : 0);
                if (pending.Count < length)
                {
                    return;
                }
                byte[] args = pending.GetRange(1, length - 1).ToArray();
                pending.RemoveRange(0, length);
                switch (command)
                {
                    case 'c':
                    case 'm':
                    case 'z':
                        Reply(Ack);
                        break;
                    case 'v':
                        Reply(Encoding.ASCII.GetBytes(sensor.Serial));
                        break;
                    case 'f':
                        bool valid = args[0] >= 1 && args[0] <= 200;
                        if (valid)
                        {
                            sensor.Frequency = args[0];
                        }
                        Reply(valid ? Ack : Nak);
                        break;
                    case 'D':
                    case 'P':
                    case 'O':
                    case 'U':
                    case 'A':
                    case 'B':
                        streamMode = (byte)command;
                        nextFrame = Clock.Elapsed.TotalSeconds;
                        Changed();
                        break;
                    case 's':
                        streamMode = 0;
                        break;
                    case 'W':
                        sensor.Calibration = args;
                        Reply(Ack);
                        break;
                    case 'Q':
                        Reply(sensor.Calibration);
                        break;
                    case 'K':
                        float processNoise = BitConverter.ToSingle(args, 0);
                        float measurementNoise = BitConverter.ToSingle(args, 4);
                        bool accepted = processNoise >= 0 && measurementNoise >= 0;
                        if (accepted)
                        {
                            sensor.Kalman = new[] { processNoise, measurementNoise };
                        }
                        Reply(accepted ? Ack : Nak);
                        break;
                    default:
                        break; // unknown bytes are ignored
                }
            }
        }

        // Sensor thread: appends whole frames at the configured frequency while streaming.
        private void Stream(int mine)
        {
            lock (sync)
            {
                while (isOpen && session == mine)
                {
                    int wait = 100;
                    if (streamMode != 0)
                    {
                        double now = Clock.Elapsed.TotalSeconds;
                        if (now - nextFrame > 0.5)
                        {
                            nextFrame = now; // far behind (process stalled): resume without a burst
                        }
                        while (nextFrame <= now)
                        {
                            byte[] frame = BuildFrame(streamMode, nextFrame);
                            if (input.Count + frame.Length <= InputLimit)
                            {
                                Reply(frame);
                            }
                            nextFrame += 1.0 / sensor.Frequency;
                        }
                        wait = (int)Math.Ceiling((nextFrame - now) * 1000);
                    }
                    Monitor.Wait(sync, wait);
                }
            }
        }

        // Event thread: raises DataReceived, one handler call at a time, while the threshold is
        // met, and again after each handler returns if the input changed meanwhile.
        private void RaiseEvents(int mine)
        {
            long seen = -1;
            while (true)
            {
                SerialDataReceivedEventHandler handler;
                lock (sync)
                {
                    while (true)
                    {
                        if (!isOpen || session != mine)
                        {
                            return;
                        }
                        handler = dataReceived;
                        if (handler != null && input.Count >= receivedBytesThreshold && version != seen)
                        {
                            break;
                        }
                        Monitor.Wait(sync, 100);
                    }
                    seen = version;
                }
                handler(this, null);
            }
        }

        private byte[] BuildFrame(byte mode, double t)
        {
            float[] q = new float[4];
            float[] m = new float[9];
            float[] imu = new float[9];
            float temp = sensor.Sample(t, q, m, imu);
            List<float> values = new List<float>();
            switch ((char)mode)
            {
                case 'D':
                    byte[] raw = new byte[20];
                    for (int i = 0; i < 9; i++)
                    {
                        double span = i < 3 ? 50 : i < 6 ? 15 : 120;
                        BitConverter.GetBytes(Counts(imu[i], -span, span)).CopyTo(raw, 2 * i);
                    }
                    BitConverter.GetBytes(Counts(temp, -40, 85)).CopyTo(raw, 18);
                    return raw;
                case 'P':
                    values.AddRange(imu);
                    values.Add(temp);
                    break;
                case 'O':
                    values.AddRange(m);
                    values.Add(temp);
                    break;
                case 'U':
                    values.AddRange(m);
                    values.Add(temp);
                    values.AddRange(imu);
                    break;
                case 'A':
                    values.AddRange(q);
                    break;
                case 'B':
                    values.AddRange(q);
                    values.AddRange(imu);
                    values.Add(temp);
                    break;
            }
            byte[] frame = new byte[4 * values.Count];
            for (int i = 0; i < values.Count; i++)
            {
                BitConverter.GetBytes(values[i]).CopyTo(frame, 4 * i);
            }
            return frame;
        }

        // A physical value mapped linearly onto the 12-bit ADC range 0..4095.
        private static ushort Counts(double value, double low, double high)
        {
            double counts = (value - low) / (high - low) * 4095;
            return (ushort)Math.Round(Math.Max(0, Math.Min(4095, counts)));
        }

        // The simulated sensor behind one port name: it turns slowly, with a wobble in its rate,
        // about an axis tilted from the vertical; axis, phase and temperature differ per name.
        private sealed class Sensor
        {
            public readonly string Serial;
            public readonly double[] Axis;
            public readonly double Phase;
            public readonly double TempOffset;
            public SerialPort Owner;
            public int Frequency = 50;
            public byte[] Calibration = new byte[CalibrationLength];
            public float[] Kalman = new float[2];

            public Sensor(string name)
            {
                uint h = 2166136261;
                foreach (char ch in name.ToUpperInvariant())
                {
                    h = unchecked((h ^ ch) * 16777619);
                }
                Serial = "STAND-IN IMU" + h.ToString("X8");
                Phase = (h % 360) * Math.PI / 180;
                double tilt = 0.3 + 0.4 * ((h >> 9) % 100) / 100.0;
                double azimuth = ((h >> 17) % 360) * Math.PI / 180;
                Axis = new[] { Math.Sin(tilt) * Math.Cos(azimuth), Math.Sin(tilt) * Math.Sin(azimuth), Math.Cos(tilt) };
                TempOffset = ((h >> 5) % 40) / 10.0 - 2;
            }

            // Fills the quaternion (x, y, z, w), the earth-to-sensor matrix (row by row) and
            // acc, gyr, mag (m/s², rad/s, µT) at time t; returns the temperature in °C.
            public float Sample(double t, float[] q, float[] m, float[] imu)
            {
                double angle = Phase + 0.5 * t + 0.3 * Math.Sin(0.7 * t);
                double rate = 0.5 + 0.3 * 0.7 * Math.Cos(0.7 * t);
                double s = Math.Sin(angle / 2);
                double x = Axis[0] * s, y = Axis[1] * s, z = Axis[2] * s, w = Math.Cos(angle / 2);
                // The same quaternion-to-matrix formula as Form1 uses for its cube
                // (Form1.CaptureOrientationQuaternion.cs).
                double[] r =
                {
                    x * x - y * y - z * z + w * w, 2 * (x * y + z * w), 2 * (x * z - y * w),
                    2 * (x * y - z * w), -x * x + y * y - z * z + w * w, 2 * (y * z + w * x),
                    2 * (x * z + y * w), 2 * (y * z - w * x), -x * x - y * y + z * z + w * w,
                };
                q[0] = (float)x;
                q[1] = (float)y;
                q[2] = (float)z;
                q[3] = (float)w;
                for (int i = 0; i < 9; i++)
                {
                    m[i] = (float)r[i];
                }
                for (int i = 0; i < 3; i++)
                {
                    imu[i] = (float)(9.81 * r[3 * i + 2]);                  // gravity, earth z up
                    imu[3 + i] = (float)(rate * Axis[i]);                   // the axis is fixed in both frames
                    imu[6 + i] = (float)(20 * r[3 * i] - 40 * r[3 * i + 2]); // earth field (20, 0, -40) µT
                }
                return (float)(25 + TempOffset + 0.3 * Math.Sin(0.05 * t));
            }
        }
    }
}
