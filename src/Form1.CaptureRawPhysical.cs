/*
 * Configures and starts up to four inertial units, each on its own serial port, then turns the
 * fixed-length frames they stream back into chart point lists and per-frame history lists. A
 * Start…4IMU method takes the device count from imus and runs the three-command ConfigIMUn
 * handshake on each selected device. It then calls StartIMUn, which sends a frame-type byte, sets
 * the port's byte threshold to the frame length and attaches the matching DataReceived parser.
 * Each parser reads one frame, decodes ten channels into a datosFrame… array and plots them
 * against that device's frame counter, then calls an OnFrameReceived… method that raises the
 * device's event, copies the values and advances the counter. Of these OnFrameReceived methods,
 * only the two for IMU_1 also advance the elapsed-time counters SSAux, MMAux and HHAux. A parse
 * failure on any port marks the shared CaptureState Finished and restores the stopped-state
 * controls.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO.Ports;

namespace EntornoDesarrolloAlgoritmo
{
	public partial class Form1 : Form
	{
    
		/// <summary>
		/// Returns the smallest of four integers by boxing them into an ArrayList, sorting
		/// ascending with the default int comparison and taking the first element. Duplicates are
		/// harmless: menor(5, 2, 9, 2) sorts to 2, 2, 5, 9 and returns 2. Negative values order as
		/// usual, so menor(-3, 0, 4, 1) returns -3.
		/// </summary>
		public int menor( int a, int b, int c, int d)
    {

        ArrayList vector = new ArrayList();
        vector.Add(a);
        vector.Add(b);
        vector.Add(c); 

        vector.Add(d);

        // All four elements are boxed ints, so Sort compares them numerically and index 0 ends up
        // holding the minimum.
        vector.Sort();

        return Convert.ToInt32(vector[0]);
    }
        /// <summary>
        /// Runs the three-step setup handshake on the first port: the frequency command with its
        /// value byte, then the magnetometer command, then the zero command, each followed by a
        /// short pause and a one-byte reply. A reply of 0x0F at any step stops the sequence and
        /// returns FunctionAbort without touching CaptureState. Any exception from the port, such
        /// as a read timeout or a closed port, sets CaptureState to NotStarted and also returns
        /// FunctionAbort. FunctionOK means none of the three replies was 0x0F.
        /// </summary>
        public FUNCTION_RESULT ConfigIMU1(byte freqModeB)
         {
            // Receives each one-byte reply; it is reused for all three steps, so each check sees
            // only the latest reply.
            byte[] data = new byte[1];
            // Element 0 carries the command byte; element 1 carries the frequency and is sent only
            // with the first command.
            byte[] confBytes = new byte[2];
            
            //Device configuration
            try
            {
                confBytes[0] = 0x66; // Configuration command (f)
                confBytes[1] = freqModeB; // Data frequency in Hz
                _serialPort.Write(confBytes, 0, 2); // Send f and frequency value
                // The pause gives the device time to answer before the read. Read blocks until at
                // least one byte arrives, or throws when the port's read timeout expires, which
                // sends control to the catch below.
                System.Threading.Thread.Sleep(2);
                _serialPort.Read(data, 0, 1);
                if (data[0] == 0x0F)
                    return FUNCTION_RESULT.FunctionAbort;

                confBytes[0] = 0x6D; // Magnetometer configuration command (m) 
                // Only one byte is written, so the frequency value still sitting in confBytes[1]
                // is not resent with this command.
                _serialPort.Write(confBytes, 0, 1); // Send m
                // The magnetometer and zero steps wait 7 ms and 8 ms before reading, longer than
                // the 2 ms after the frequency command.
                System.Threading.Thread.Sleep(7);
                _serialPort.Read(data, 0, 1);
                if (data[0] == 0x0F)
                    return FUNCTION_RESULT.FunctionAbort;
                confBytes[0] = 0x7A; // Zero command (z) 
                _serialPort.Write(confBytes, 0, 1); // Send z
                System.Threading.Thread.Sleep(8);
                _serialPort.Read(data, 0, 1);
                if (data[0] == 0x0F)
                    return FUNCTION_RESULT.FunctionAbort;

                return FUNCTION_RESULT.FunctionOK;
            }
            catch
            {
                // Only the exception path resets the capture state; the 0x0F reply checks above
                // return without changing it.
                CaptureState = CAPTURE_STATE.NotStarted;
                return FUNCTION_RESULT.FunctionAbort;
            }
        }
        /// <summary>
        /// Switches the first port into streaming. It clears both buffers, sends the mode byte,
        /// sets the DataReceived threshold to the frame length tamaño and attaches the parser that
        /// matches the mode. A mode outside the six values handled here attaches no parser, yet
        /// still sets CaptureState to InProccess and returns FunctionOK. Exceptions return
        /// FunctionAbort without changing CaptureState; these include the
        /// ArgumentOutOfRangeException that SerialPort throws for a threshold of zero or less.
        /// </summary>
        public FUNCTION_RESULT StartIMU1(byte modo, int tamaño)
        {

            byte[] modeByte = new byte[1];

            try
            {
                // Dropping buffered input keeps bytes received before the mode byte, such as
                // leftover handshake replies, out of the first frame the parser reads.
                _serialPort.DiscardInBuffer();
                _serialPort.DiscardOutBuffer();
                modeByte[0] = modo;
                _serialPort.Write(modeByte, 0, 1); //ENVIA EL TIPO DE TRAMA AL IMU
                // DataReceived is raised once at least tamaño bytes are buffered. The callers pass
                // the same length that the chosen parser waits for and reads, for example
                // packet_lenghtDigital for mode 0x44.
                _serialPort.ReceivedBytesThreshold = tamaño;

                // The device and the parser are switched by the same byte, so the frame format the
                // device sends matches the decoder attached here.
                if (modo == 0x44)
                {
                    _serialPort.DataReceived += new SerialDataReceivedEventHandler(captureDataDigitalIMU1);
                }
                else if (modo == 0x50)
                {
                    _serialPort.DataReceived += new SerialDataReceivedEventHandler(captureDataFisicosIMU1);
                }
                else if (modo == 0x4F)//'O'
                {
                    _serialPort.DataReceived += new SerialDataReceivedEventHandler(captureDataAlgoritmoTIMU1);
                }
                else if (modo == 0x55)//'U'
                {
                    _serialPort.DataReceived += new SerialDataReceivedEventHandler(captureDataAlgoritmoIMU1);
                }

                else if (modo == 0x41)
                {
                    _serialPort.DataReceived += new SerialDataReceivedEventHandler(captureDataCuaternioIMU1);
                }
                else if (modo == 0x42)
                {
                    _serialPort.DataReceived += new SerialDataReceivedEventHandler(captureDataCuaternioFIMU1);
                }
                

                // Reached for every mode value, including one that matched no branch above.
                CaptureState = CAPTURE_STATE.InProccess;
                return FUNCTION_RESULT.FunctionOK;
            }
            catch
            {
                return FUNCTION_RESULT.FunctionAbort;
            }
        }

        // IMU_2:
        public FUNCTION_RESULT ConfigIMU2(byte freqModeB)
        {
            // Same three-step handshake as ConfigIMU1, run on _serialPort2: frequency command plus
            // value byte, magnetometer command, then zero command, each followed by a pause and a
            // one-byte reply checked against 0x0F. A 0x0F reply returns FunctionAbort at once. An
            // exception sets CaptureState to NotStarted and returns FunctionAbort.
            byte[] data = new byte[1];
            byte[] confBytes = new byte[2];

            //Device configuration
            try
            {
                confBytes[0] = 0x66; // Configuration command (f)
                confBytes[1] = freqModeB; // Data frequency in Hz
                // The frequency byte sent here is the same one the caller sends to every selected
                // device, so all ports are configured alike.
                _serialPort2.Write(confBytes, 0, 2); // Send f and frequency value
                System.Threading.Thread.Sleep(2);
                _serialPort2.Read(data, 0, 1);
                if (data[0] == 0x0F)
                    return FUNCTION_RESULT.FunctionAbort;

                confBytes[0] = 0x6D; // Magnetometer configuration command (m)
                _serialPort2.Write(confBytes, 0, 1); // Send m
                System.Threading.Thread.Sleep(7);
                _serialPort2.Read(data, 0, 1);
                if (data[0] == 0x0F)
                    return FUNCTION_RESULT.FunctionAbort;

                confBytes[0] = 0x7A; // Zero command (z) 
                _serialPort2.Write(confBytes, 0, 1); // Send z
                System.Threading.Thread.Sleep(8);
                _serialPort2.Read(data, 0, 1);
                if (data[0] == 0x0F)
                    return FUNCTION_RESULT.FunctionAbort;

                return FUNCTION_RESULT.FunctionOK;
            }
            catch
            {



                // CaptureState is one field for all ports, so a failure on this second device
                // marks the whole capture as not started.
                CaptureState = CAPTURE_STATE.NotStarted;
                return FUNCTION_RESULT.FunctionAbort;
            }
        }
        /// <summary>
        /// Same streaming start as StartIMU1, on _serialPort2. It attaches the IMU2 parsers, which
        /// write to the …2 point lists and count frames in NumFrames2. An unmatched mode still
        /// returns FunctionOK with no parser attached; exceptions return FunctionAbort.
        /// </summary>
        public FUNCTION_RESULT StartIMU2(byte modo, int tamaño)
        {

            byte[] modeByte = new byte[1];

            try
            {
                // Clears leftovers from this port's handshake so they are not decoded as frame
                // data.
                _serialPort2.DiscardInBuffer();
                _serialPort2.DiscardOutBuffer();
                modeByte[0] = modo;
                _serialPort2.Write(modeByte, 0, 1); //ENVIA EL TIPO DE TRAMA AL IMU
                // DataReceived is raised once this port holds at least tamaño bytes.
                _serialPort2.ReceivedBytesThreshold = tamaño;

                if (modo == 0x44)
                {
                    _serialPort2.DataReceived += new SerialDataReceivedEventHandler(captureDataDigitalIMU2);
                }
                else if (modo == 0x50)
                {
                    _serialPort2.DataReceived += new SerialDataReceivedEventHandler(captureDataFisicosIMU2);
                }
                else if (modo == 0x4F)//'O'
                {
                    _serialPort2.DataReceived += new SerialDataReceivedEventHandler(captureDataAlgoritmoTIMU2);
                }
                else if (modo == 0x55)//'U'
                {
                    _serialPort2.DataReceived += new SerialDataReceivedEventHandler(captureDataAlgoritmoIMU2);
                }
                else if (modo == 0x41)
                {
                    _serialPort2.DataReceived += new SerialDataReceivedEventHandler(captureDataCuaternioIMU2);
                }
                else if (modo == 0x42)
                {
                    _serialPort2.DataReceived += new SerialDataReceivedEventHandler(captureDataCuaternioFIMU2);
                }
                

                // Every StartIMUn writes the same shared state, so after a multi-device start it
                // reads InProccess whichever device ran last.
                CaptureState = CAPTURE_STATE.InProccess;
                return FUNCTION_RESULT.FunctionOK;
            }
            catch
            {
                return FUNCTION_RESULT.FunctionAbort;
            }
        }
        // IMU_3:
        public FUNCTION_RESULT ConfigIMU3(byte freqModeB)
        {
            // Three-step handshake for the third device on _serialPort3, identical in commands,
            // pauses and 0x0F checks to ConfigIMU1. An exception resets the shared CaptureState to
            // NotStarted; every failure returns FunctionAbort.
            byte[] data = new byte[1];
            byte[] confBytes = new byte[2];

            //Device configuration
            try
            {
                confBytes[0] = 0x66; // Configuration command (f)
                confBytes[1] = freqModeB; // Data frequency in Hz
                // The command byte and the frequency byte go out together in one two-byte write;
                // the later commands write only the first byte.
                _serialPort3.Write(confBytes, 0, 2); // Send f and frequency value
                System.Threading.Thread.Sleep(2);
                _serialPort3.Read(data, 0, 1);
                if (data[0] == 0x0F)
                    return FUNCTION_RESULT.FunctionAbort;

                confBytes[0] = 0x6D; // Magnetometer configuration command (m)
                _serialPort3.Write(confBytes, 0, 1); // Send m
                System.Threading.Thread.Sleep(7);
                _serialPort3.Read(data, 0, 1);
                if (data[0] == 0x0F)
                    return FUNCTION_RESULT.FunctionAbort;

                confBytes[0] = 0x7A; // Zero command (z) 
                _serialPort3.Write(confBytes, 0, 1); // Send z
                System.Threading.Thread.Sleep(8);
                _serialPort3.Read(data, 0, 1);
                if (data[0] == 0x0F)
                    return FUNCTION_RESULT.FunctionAbort;

                return FUNCTION_RESULT.FunctionOK;
            }
            catch
            {
                // Resets the capture state that all four devices share.
                CaptureState = CAPTURE_STATE.NotStarted;
                return FUNCTION_RESULT.FunctionAbort;
            }
        }
        /// <summary>
        /// Streaming start for the third device. It clears _serialPort3, sends the mode byte, sets
        /// the threshold to tamaño and attaches the matching IMU3 parser, whose points are plotted
        /// against NumFrames3. An unmatched mode attaches nothing but still returns FunctionOK.
        /// </summary>
        public FUNCTION_RESULT StartIMU3(byte modo, int tamaño)
        {
            byte[] modeByte = new byte[1];

            try
            {
                // Clearing both buffers first keeps handshake replies out of the first IMU3 frame.
                _serialPort3.DiscardInBuffer();
                _serialPort3.DiscardOutBuffer();
                modeByte[0] = modo;
                _serialPort3.Write(modeByte, 0, 1); //ENVIA EL TIPO DE TRAMA AL IMU
                // With the threshold equal to the frame length, each DataReceived event on this
                // port corresponds to at least one buffered frame.
                _serialPort3.ReceivedBytesThreshold = tamaño;

                if (modo == 0x44)
                {
                    _serialPort3.DataReceived += new SerialDataReceivedEventHandler(captureDataDigitalIMU3);
                }
                else if (modo == 0x50)
                {
                    _serialPort3.DataReceived += new SerialDataReceivedEventHandler(captureDataFisicosIMU3);
                }
                else if (modo == 0x4F)//'O'
                {
                    _serialPort3.DataReceived += new SerialDataReceivedEventHandler(captureDataAlgoritmoTIMU3);
                }
                else if (modo == 0x55)//'U'
                {
                    _serialPort3.DataReceived += new SerialDataReceivedEventHandler(captureDataAlgoritmoIMU3);
                }
                else if (modo == 0x41)
                {
                    _serialPort3.DataReceived += new SerialDataReceivedEventHandler(captureDataCuaternioIMU3);
                }
                else if (modo == 0x42)
                {
                    _serialPort3.DataReceived += new SerialDataReceivedEventHandler(captureDataCuaternioFIMU3);
                }
                // Set here as well as by the caller, so it holds even when StartIMU3 is called
                // alone.
                CaptureState = CAPTURE_STATE.InProccess;
                return FUNCTION_RESULT.FunctionOK;
            }
            catch
            {
                return FUNCTION_RESULT.FunctionAbort;
            }
        }

        // IMU_4:
        public FUNCTION_RESULT ConfigIMU4(byte freqModeB)
        {
            // Three-step handshake for the fourth device on _serialPort4, with the same commands,
            // pauses and 0x0F checks as ConfigIMU1. A 0x0F reply aborts without changing
            // CaptureState; an exception sets it to NotStarted.
            byte[] data = new byte[1];
            byte[] confBytes = new byte[2];

            //Device configuration
            try
            {
                confBytes[0] = 0x66; // Configuration command (f)
                confBytes[1] = freqModeB; // Data frequency in Hz
                _serialPort4.Write(confBytes, 0, 2); // Send f and frequency value
                System.Threading.Thread.Sleep(2);
                // Blocks until a reply byte arrives or the read timeout throws into the catch.
                _serialPort4.Read(data, 0, 1);
                if (data[0] == 0x0F)
                    return FUNCTION_RESULT.FunctionAbort;

                confBytes[0] = 0x6D; // Magnetometer configuration command (m) 
                _serialPort4.Write(confBytes, 0, 1); // Send m
                System.Threading.Thread.Sleep(7);
                _serialPort4.Read(data, 0, 1);
                if (data[0] == 0x0F)
                    return FUNCTION_RESULT.FunctionAbort;

                confBytes[0] = 0x7A; // Zero command (z) 
                _serialPort4.Write(confBytes, 0, 1); // Send z
                System.Threading.Thread.Sleep(8);
                _serialPort4.Read(data, 0, 1);
                if (data[0] == 0x0F)
                    return FUNCTION_RESULT.FunctionAbort;

                return FUNCTION_RESULT.FunctionOK;
            }
            catch
            {
                // A failure on this port alone still leaves the shared capture state at
                // NotStarted.
                CaptureState = CAPTURE_STATE.NotStarted;
                return FUNCTION_RESULT.FunctionAbort;
            }
        }
        /// <summary>
        /// Streaming start for the fourth device on _serialPort4, attaching the IMU4 parser that
        /// matches the mode byte. Frames from this port are plotted against NumFrames4. An
        /// unmatched mode attaches nothing but still sets InProccess and returns FunctionOK;
        /// exceptions return FunctionAbort.
        /// </summary>
        public FUNCTION_RESULT StartIMU4(byte modo, int tamaño)
        {

            byte[] modeByte = new byte[1];

            try
            {
                _serialPort4.DiscardInBuffer();
                _serialPort4.DiscardOutBuffer();
                modeByte[0] = modo;
                _serialPort4.Write(modeByte, 0, 1); //ENVIA EL TIPO DE TRAMA AL IMU
                // The threshold is per port, so each device can be started with its own frame
                // length.
                _serialPort4.ReceivedBytesThreshold = tamaño;

                if (modo == 0x44)
                {
                    _serialPort4.DataReceived += new SerialDataReceivedEventHandler(captureDataDigitalIMU4);
                }
                else if (modo == 0x50)
                {
                    _serialPort4.DataReceived += new SerialDataReceivedEventHandler(captureDataFisicosIMU4);
                }
                else if (modo == 0x4F)//'O'
                {
                    _serialPort4.DataReceived += new SerialDataReceivedEventHandler(captureDataAlgoritmoTIMU4);
                }
                else if (modo == 0x55)//'U'
                {
                    _serialPort4.DataReceived += new SerialDataReceivedEventHandler(captureDataAlgoritmoIMU4);
                }
                else if (modo == 0x41)
                {
                    _serialPort4.DataReceived += new SerialDataReceivedEventHandler(captureDataCuaternioIMU4);
                }
                else if (modo == 0x42)
                {
                    _serialPort4.DataReceived += new SerialDataReceivedEventHandler(captureDataCuaternioFIMU4);
                }
                // Marks the shared capture as running even if this is the only device started.
                CaptureState = CAPTURE_STATE.InProccess;

                return FUNCTION_RESULT.FunctionOK;
            }
            catch
            {
                return FUNCTION_RESULT.FunctionAbort;
            }
        }
        /// <summary>
        /// Starts a digital capture on the first imus devices, from 1 to 4. It configures every
        /// selected device with the frequency from numericUpDown_Frec, then starts each with mode
        /// byte 0x44 and packet_lenghtDigital as its threshold. Devices are always taken in order
        /// from IMU_1, so imus = 3 uses ports 1, 2 and 3. Any other imus value starts nothing but
        /// still reports InProccess and FunctionOK. FunctionAbort comes only from an exception
        /// escaping this block, because the switch does not branch on the per-device results.
        /// </summary>
        public FUNCTION_RESULT StartDigital4IMU()
        {
            
            byte digitalByte = 0x44; // 'D' DIGITAL
            try
            {

                // Within each case all selected devices are configured before any is started, so
                // the handshake replies are read synchronously before any frame parser is attached
                // to a port.
                switch (imus)
                {
                    case 1: // IMU_1
                        // Convert.ToByte rounds the decimal spinner value to a whole number and
                        // throws OverflowException outside 0 to 255. The catch below turns that
                        // into FunctionAbort.
                        ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value)); // Configure device
                         StartIMU1(digitalByte, packet_lenghtDigital); // Send telegram 'D' to start IMU
                        break;

                    case 2: // IMU_1 and IMU_2
                        ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));    // Configure device
                        ConfigIMU2(Convert.ToByte(numericUpDown_Frec.Value));    // Configure device
                         StartIMU1(digitalByte, packet_lenghtDigital); // Send telegram 'D' to start IMU_1
                         StartIMU2(digitalByte, packet_lenghtDigital); // Send telegram 'D' to start IMU_2
                        break;

                    case 3: // IMU_1, IMU_2 and IMU_3
                        ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));    // Configure device
                        ConfigIMU2(Convert.ToByte(numericUpDown_Frec.Value));    // Configure device
                        ConfigIMU3(Convert.ToByte(numericUpDown_Frec.Value));    // Configure device
                         StartIMU1(digitalByte, packet_lenghtDigital); // Send telegram 'D' to start IMU_1
                         StartIMU2(digitalByte, packet_lenghtDigital); // Send telegram 'D' to start IMU_2
                         StartIMU3(digitalByte, packet_lenghtDigital); // Send telegram 'D' to start IMU_3
                        break;

                    case 4: // IMU_1, IMU_2, IMU_3 and IMU_4
                        ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));    // Configure device
                        ConfigIMU2(Convert.ToByte(numericUpDown_Frec.Value));    // Configure device
                        ConfigIMU3(Convert.ToByte(numericUpDown_Frec.Value));    // Configure device
                        ConfigIMU4(Convert.ToByte(numericUpDown_Frec.Value));    // Configure device
                         StartIMU1(digitalByte, packet_lenghtDigital); // Send telegram 'D' to start IMU_1
                         StartIMU2(digitalByte, packet_lenghtDigital); // Send telegram 'D' to start IMU_2
                         StartIMU3(digitalByte, packet_lenghtDigital); // Send telegram 'D' to start IMU_3
                         StartIMU4(digitalByte, packet_lenghtDigital); // Send telegram 'D' to start IMU_4
                        break;
                }
                // Reached for any imus value, including one that matched no case.
                CaptureState = CAPTURE_STATE.InProccess;
                return FUNCTION_RESULT.FunctionOK;
            }
            catch
            {
                    return FUNCTION_RESULT.FunctionAbort;
            }
        }

        // CAPTURE DIGITAL DATA IMU ---------------------------------------------

        // IMU_1:
        private void captureDataDigitalIMU1(object sender, SerialDataReceivedEventArgs e)
        {

            // DataReceived handler for the first port in digital mode; SerialPort raises it on a
            // secondary thread. It waits until packet_lenghtDigital bytes are buffered, reads them
            // and decodes ten unsigned 16-bit values from consecutive byte pairs at offsets 0 to
            // 18. The nine sensor channels are plotted at X = NumFrames, which
            // OnFrameReceivedDigitalIMU1 increments only afterwards. Temperature goes to Temp as a
            // float. Any exception, including one thrown by OnFrameReceivedDigitalIMU1, ends the
            // capture and restores the stopped-state controls.
            try
            {

                // Waits until BytesToRead reaches the frame length, so the Read below finds a
                // complete frame already buffered.
                do { } while (_serialPort.BytesToRead < packet_lenghtDigital) ;

                medidasFrameDigital.Initialize();
                _serialPort.Read(medidasFrameDigital, 0, packet_lenghtDigital);

                // BitConverter uses the machine's byte order. On a little-endian PC, bytes 0x34
                // and 0x12 at offsets 0 and 1 give 0x1234, which is 4660.
                datosFrameDigital[0] = System.BitConverter.ToUInt16(medidasFrameDigital, 0); //ACCELEROMETER CHANNEL X 
                // Every series gets the same X for this frame, so the nine curves stay aligned and
                // advance by one per frame.
                MyListAccX.Add(NumFrames, datosFrameDigital[0]);
                
                datosFrameDigital[1] = System.BitConverter.ToUInt16(medidasFrameDigital, 2); //ACCELEROMETER CHANNEL Y
                MyListAccY.Add(NumFrames, datosFrameDigital[1]);

                datosFrameDigital[2] = System.BitConverter.ToUInt16(medidasFrameDigital, 4); //ACCELEROMETER CHANNEL Z
                MyListAccZ.Add(NumFrames, datosFrameDigital[2]);

                datosFrameDigital[3] = System.BitConverter.ToUInt16(medidasFrameDigital, 6); //GYROSCOPE CHANNEL X
                MyListGyrX.Add(NumFrames, datosFrameDigital[3]);

                datosFrameDigital[4] = System.BitConverter.ToUInt16(medidasFrameDigital, 8); //GYROSCOPE CHANNEL Y
                MyListGyrY.Add(NumFrames, datosFrameDigital[4]);

                datosFrameDigital[5] = System.BitConverter.ToUInt16(medidasFrameDigital, 10); //GYROSCOPE CHANNEL Z
                MyListGyrZ.Add(NumFrames, datosFrameDigital[5]);

                datosFrameDigital[6] = System.BitConverter.ToUInt16(medidasFrameDigital, 12); //MAGNETOMETER CHANNEL X
                MyListMagX.Add(NumFrames, datosFrameDigital[6]);

                datosFrameDigital[7] = System.BitConverter.ToUInt16(medidasFrameDigital, 14); //MAGNETOMETER CHANNEL Y
                MyListMagY.Add(NumFrames, datosFrameDigital[7]);

                datosFrameDigital[8] = System.BitConverter.ToUInt16(medidasFrameDigital, 16); //MAGNETOMETER CHANNEL Z
                MyListMagZ.Add(NumFrames, datosFrameDigital[8]);

                datosFrameDigital[9] = System.BitConverter.ToUInt16(medidasFrameDigital, 18); //TEMPERATURE
                // The unsigned reading is stored in the float field Temp, which the physical-value
                // parser also writes.
                Temp =  Convert.ToSingle(datosFrameDigital[9]);


                // Raised only after all ten channels are decoded and plotted, so subscribers see
                // the complete frame in datosFrameDigital.
                OnFrameReceivedDigitalIMU1(EventArgs.Empty);
            }
            catch
            {
                // A read timeout, a decoding error or an exception from the frame callback all
                // lead here and mark the capture Finished.
                MessageBox.Show("ERROR");
                CaptureState = CAPTURE_STATE.Finished;
               
                // Restores the stopped-state controls: groupBox2, the new-start button and the
                // save button are enabled again, and the stop button is disabled.
                groupBox2.Enabled = true;

                button_Stop.Enabled = false;
                button_STARTNEW.Enabled = true;
                button_Save.Enabled = true;
                // groupBox4 is enabled again only for a single-device capture; with two or more
                // devices it stays disabled.
                if (imus == 1)
                {
                    groupBox4.Enabled = true;
                }
                else
                {
                    groupBox4.Enabled = false;
                }

                button_STARTNEW.Focus();
                // Invalidate schedules a repaint and ZedGraph's AxisChange rescales the axes to
                // the points collected so far, so each chart shows the data up to the failure.
                zedGraphControl_Acc.Invalidate();
				zedGraphControl_Acc.AxisChange();
                zedGraphControl_Gyr.Invalidate();
				zedGraphControl_Gyr.AxisChange();
                zedGraphControl_Mag.Invalidate();
				zedGraphControl_Mag.AxisChange();

            }
        }

        // Define virtual method to raise and handle an event:
        protected virtual void OnFrameReceivedDigitalIMU1(EventArgs e)
        {

            // Raises frameReceivedDigitalIMU1Handler for the frame just decoded, then stores a
            // snapshot of it and advances the counters. Subscribers run before NumFrames changes,
            // so they still see the X used for this frame's points. A new array per frame keeps
            // each MyFrame entry separate from datosFrameDigital, which the next frame overwrites.
            // auxdatosFrameDigital keeps a second copy of the latest frame.
            UInt16[] frameData = new UInt16[10];
            //si el frameReceived es diferente de null que actualice y suba el evento 
            if (frameReceivedDigitalIMU1Handler != null)
            {
                frameReceivedDigitalIMU1Handler(this, e);
            }
            // Copies all ten channels, temperature included, into both the new snapshot and
            // auxdatosFrameDigital.
            for (int i = 0; i < 10; i++)
            {
                frameData[i] = datosFrameDigital[i];
                auxdatosFrameDigital[i] = datosFrameDigital[i];
            }

            NumFrames++;
            MyFrame.Add(frameData);
            // With numericUpDown_Frec at 50, frames 50, 100 and 150 raise SSAux to 1, 2 and 3. At
            // frame 3000 SSAux reaches 60. A spinner value of 0 makes the decimal modulo throw
            // DivideByZeroException, which reaches the calling parser's catch.
            if ((NumFrames % numericUpDown_Frec.Value) == 0) SSAux++;
            // The checks run in order within one call, so a single frame can carry a rollover from
            // seconds through minutes into hours, taking 59:59 to 1:00:00.
            if (SSAux == 60) { SSAux = 0; MMAux++; }
            if (MMAux == 60) { MMAux = 0; HHAux++; }
        }
       

//IMU 2
        private void captureDataDigitalIMU2(object sender, SerialDataReceivedEventArgs e)
        {

            // Digital-frame parser for _serialPort2. It decodes the same ten 16-bit channels at
            // the same offsets as captureDataDigitalIMU1, but into datosFrameDigital2, the …2
            // point lists at X = NumFrames2, and Temp2. Its error path matches IMU_1's. When
            // started by the methods here, imus is at least 2 for this port, so that path leaves
            // groupBox4 disabled.
            try
            {
                // Waits for a whole frame on the second port before reading.
                do { } while (_serialPort2.BytesToRead < packet_lenghtDigital) ;
                medidasFrameDigital2.Initialize();
                _serialPort2.Read(medidasFrameDigital2, 0, packet_lenghtDigital);

                datosFrameDigital2[0] = System.BitConverter.ToUInt16(medidasFrameDigital2, 0); //ACCELEROMETER CHANNEL X 
                // X is NumFrames2, this device's own frame count, so its curves advance
                // independently of IMU_1's.
                MyListAccX2.Add(NumFrames2, datosFrameDigital2[0]);
                
                datosFrameDigital2[1] = System.BitConverter.ToUInt16(medidasFrameDigital2, 2); //ACCELEROMETER CHANNEL Y
                MyListAccY2.Add(NumFrames2, datosFrameDigital2[1]);
               
                datosFrameDigital2[2] = System.BitConverter.ToUInt16(medidasFrameDigital2, 4); //ACCELEROMETER CHANNEL Z
                MyListAccZ2.Add(NumFrames2, datosFrameDigital2[2]);
                
                datosFrameDigital2[3] = System.BitConverter.ToUInt16(medidasFrameDigital2, 6); //GYROSCOPE CHANNEL X
                MyListGyrX2.Add(NumFrames2, datosFrameDigital2[3]);
                
                datosFrameDigital2[4] = System.BitConverter.ToUInt16(medidasFrameDigital2, 8); //GYROSCOPE CHANNEL Y
                MyListGyrY2.Add(NumFrames2, datosFrameDigital2[4]);
               
                datosFrameDigital2[5] = System.BitConverter.ToUInt16(medidasFrameDigital2, 10); //GYROSCOPE CHANNEL Z
                MyListGyrZ2.Add(NumFrames2, datosFrameDigital2[5]);

                datosFrameDigital2[6] = System.BitConverter.ToUInt16(medidasFrameDigital2, 12); //MAGNETOMETER CHANNEL X
                MyListMagX2.Add(NumFrames2, datosFrameDigital2[6]);
            
                datosFrameDigital2[7] = System.BitConverter.ToUInt16(medidasFrameDigital2, 14); //MAGNETOMETER CHANNEL Y
                MyListMagY2.Add(NumFrames2, datosFrameDigital2[7]);
               
                datosFrameDigital2[8] = System.BitConverter.ToUInt16(medidasFrameDigital2, 16); //MAGNETOMETER CHANNEL Z
                MyListMagZ2.Add(NumFrames2, datosFrameDigital2[8]);
                
                datosFrameDigital2[9] = System.BitConverter.ToUInt16(medidasFrameDigital2, 18); //TEMPERATURE
                Temp2 = Convert.ToSingle(datosFrameDigital2[9]);


                // Hands the decoded frame to the IMU_2 event and snapshot method.
                OnFrameReceivedDigitalIMU2(EventArgs.Empty);
            }
            catch
            {
                MessageBox.Show("ERROR");
                // CaptureState is shared, so a failure on the second port also ends the capture
                // for the other devices.
                CaptureState = CAPTURE_STATE.Finished;
               
                groupBox2.Enabled = true;
                button_Stop.Enabled = false;
                button_STARTNEW.Enabled = true;
                button_Save.Enabled = true;
                if (imus == 1)
                {
                    groupBox4.Enabled = true;
                }
                else
                {
                    groupBox4.Enabled = false;
                }
                button_STARTNEW.Focus();

                zedGraphControl_Acc.Invalidate();
				zedGraphControl_Acc.AxisChange();
                zedGraphControl_Gyr.Invalidate();
				zedGraphControl_Gyr.AxisChange();
                zedGraphControl_Mag.Invalidate();
				zedGraphControl_Mag.AxisChange();

            }
        }

        // Define virtual method to raise and handle an event:
        protected virtual void OnFrameReceivedDigitalIMU2(EventArgs e)
        {

            // Raises the IMU_2 event, stores an independent copy of the frame in MyFrame2 and
            // auxdatosFrameDigital2, and advances NumFrames2. Unlike the IMU_1 version it leaves
            // SSAux, MMAux and HHAux unchanged, so elapsed time follows IMU_1's frame count only.
            UInt16[] frameData = new UInt16[10];
            if (frameReceivedDigitalIMU2Handler != null)
            {
                frameReceivedDigitalIMU2Handler(this, e);
            }
            for (int i = 0; i < 10; i++)
            {
                frameData[i] = datosFrameDigital2[i];
                auxdatosFrameDigital2[i] = datosFrameDigital2[i];
            }

            // Incremented after the event, so subscribers see the X used for this frame's points.
            NumFrames2++;
            MyFrame2.Add(frameData);
        }
        //IMU 3
        private void captureDataDigitalIMU3(object sender, SerialDataReceivedEventArgs e)
        {

            // Digital-frame parser for _serialPort3, decoding the same ten 16-bit channels as
            // captureDataDigitalIMU1 into datosFrameDigital3, the …3 point lists at X =
            // NumFrames3, and Temp3. Any exception ends the shared capture and restores the
            // controls as the other parsers do.
            try
            {
                // Waits until the third port holds a full digital frame.
                do { } while (_serialPort3.BytesToRead < packet_lenghtDigital) ;
                medidasFrameDigital3.Initialize();
                _serialPort3.Read(medidasFrameDigital3, 0, packet_lenghtDigital);

                // Two bytes per channel; the temperature word sits at offset 18.
                datosFrameDigital3[0] = System.BitConverter.ToUInt16(medidasFrameDigital3, 0); //ACCELEROMETER CHANNEL X 
                MyListAccX3.Add(NumFrames3, datosFrameDigital3[0]);

                datosFrameDigital3[1] = System.BitConverter.ToUInt16(medidasFrameDigital3, 2); //ACCELEROMETER CHANNEL Y
                MyListAccY3.Add(NumFrames3, datosFrameDigital3[1]);

                datosFrameDigital3[2] = System.BitConverter.ToUInt16(medidasFrameDigital3, 4); //ACCELEROMETER CHANNEL Z
                MyListAccZ3.Add(NumFrames3, datosFrameDigital3[2]);

                datosFrameDigital3[3] = System.BitConverter.ToUInt16(medidasFrameDigital3, 6); //GYROSCOPE CHANNEL X
                MyListGyrX3.Add(NumFrames3, datosFrameDigital3[3]);

                datosFrameDigital3[4] = System.BitConverter.ToUInt16(medidasFrameDigital3, 8); //GYROSCOPE CHANNEL Y
                MyListGyrY3.Add(NumFrames3, datosFrameDigital3[4]);

                datosFrameDigital3[5] = System.BitConverter.ToUInt16(medidasFrameDigital3, 10); //GYROSCOPE CHANNEL Z
                MyListGyrZ3.Add(NumFrames3, datosFrameDigital3[5]);

                datosFrameDigital3[6] = System.BitConverter.ToUInt16(medidasFrameDigital3, 12); //MAGNETOMETER CHANNEL X
                MyListMagX3.Add(NumFrames3, datosFrameDigital3[6]);

                datosFrameDigital3[7] = System.BitConverter.ToUInt16(medidasFrameDigital3, 14); //MAGNETOMETER CHANNEL Y
                MyListMagY3.Add(NumFrames3, datosFrameDigital3[7]);

                datosFrameDigital3[8] = System.BitConverter.ToUInt16(medidasFrameDigital3, 16); //MAGNETOMETER CHANNEL Z
                MyListMagZ3.Add(NumFrames3, datosFrameDigital3[8]);

                datosFrameDigital3[9] = System.BitConverter.ToUInt16(medidasFrameDigital3, 18); //TEMPERATURE
                Temp3 = Convert.ToSingle(datosFrameDigital3[9]);


                OnFrameReceivedDigitalIMU3(EventArgs.Empty);
            }
            catch
            {
                MessageBox.Show("ERROR");
                // Marks the shared capture Finished whichever port failed.
                CaptureState = CAPTURE_STATE.Finished;
                
                groupBox2.Enabled = true;
                button_Stop.Enabled = false;
                button_STARTNEW.Enabled = true;
                button_Save.Enabled = true;
                if (imus == 1)
                {
                    groupBox4.Enabled = true;
                }
                else
                {
                    groupBox4.Enabled = false;
                }
                button_STARTNEW.Focus();

                zedGraphControl_Acc.Invalidate();
				zedGraphControl_Acc.AxisChange();
                zedGraphControl_Gyr.Invalidate();
				zedGraphControl_Gyr.AxisChange();
                zedGraphControl_Mag.Invalidate();
				zedGraphControl_Mag.AxisChange();

            }
        }

        // Define virtual method to raise and handle an event:
        protected virtual void OnFrameReceivedDigitalIMU3(EventArgs e)
        {

            // Raises the IMU_3 event, copies the frame into a fresh array for MyFrame3 and into
            // auxdatosFrameDigital3, then advances NumFrames3. The elapsed-time counters are left
            // to IMU_1.
            UInt16[] frameData = new UInt16[10];
            if (frameReceivedDigitalIMU3Handler != null)
            {
                frameReceivedDigitalIMU3Handler(this, e);
            }
            for (int i = 0; i < 10; i++)
            {
                frameData[i] = datosFrameDigital3[i];
                auxdatosFrameDigital3[i] = datosFrameDigital3[i];
            }

            // NumFrames3 is both this device's frame count and the X for its next points.
            NumFrames3++;
            MyFrame3.Add(frameData);
        }
        //IMU 4
        private void captureDataDigitalIMU4(object sender, SerialDataReceivedEventArgs e)
        {

            // Digital-frame parser for _serialPort4, decoding the same ten 16-bit channels as
            // captureDataDigitalIMU1 into datosFrameDigital4, the …4 point lists at X =
            // NumFrames4, and Temp4. Its error path matches the other digital parsers.
            try
            {
                // Waits until the fourth port holds a full digital frame.
                do { } while (_serialPort4.BytesToRead < packet_lenghtDigital) ;
                medidasFrameDigital4.Initialize();
                _serialPort4.Read(medidasFrameDigital4, 0, packet_lenghtDigital);

                datosFrameDigital4[0] = System.BitConverter.ToUInt16(medidasFrameDigital4, 0); //ACCELEROMETER CHANNEL X 
                MyListAccX4.Add(NumFrames4, datosFrameDigital4[0]);

                datosFrameDigital4[1] = System.BitConverter.ToUInt16(medidasFrameDigital4, 2); //ACCELEROMETER CHANNEL Y
                MyListAccY4.Add(NumFrames4, datosFrameDigital4[1]);

                datosFrameDigital4[2] = System.BitConverter.ToUInt16(medidasFrameDigital4, 4); //ACCELEROMETER CHANNEL Z
                MyListAccZ4.Add(NumFrames4, datosFrameDigital4[2]);

                datosFrameDigital4[3] = System.BitConverter.ToUInt16(medidasFrameDigital4, 6); //GYROSCOPE CHANNEL X
                MyListGyrX4.Add(NumFrames4, datosFrameDigital4[3]);

                datosFrameDigital4[4] = System.BitConverter.ToUInt16(medidasFrameDigital4, 8); //GYROSCOPE CHANNEL Y
                MyListGyrY4.Add(NumFrames4, datosFrameDigital4[4]);

                datosFrameDigital4[5] = System.BitConverter.ToUInt16(medidasFrameDigital4, 10); //GYROSCOPE CHANNEL Z
                MyListGyrZ4.Add(NumFrames4, datosFrameDigital4[5]);

                datosFrameDigital4[6] = System.BitConverter.ToUInt16(medidasFrameDigital4, 12); //MAGNETOMETER CHANNEL X
                MyListMagX4.Add(NumFrames4, datosFrameDigital4[6]);

                datosFrameDigital4[7] = System.BitConverter.ToUInt16(medidasFrameDigital4, 14); //MAGNETOMETER CHANNEL Y
                MyListMagY4.Add(NumFrames4, datosFrameDigital4[7]);

                datosFrameDigital4[8] = System.BitConverter.ToUInt16(medidasFrameDigital4, 16); //MAGNETOMETER CHANNEL Z
                MyListMagZ4.Add(NumFrames4, datosFrameDigital4[8]);

                datosFrameDigital4[9] = System.BitConverter.ToUInt16(medidasFrameDigital4, 18); //TEMPERATURE
                // The 16-bit temperature word becomes a float, as in the other digital parsers.
                Temp4 = Convert.ToSingle(datosFrameDigital4[9]);


                OnFrameReceivedDigitalIMU4(EventArgs.Empty);
            }
            catch
            {

                MessageBox.Show("ERROR");
                // Ends the capture shared by all devices.
                CaptureState = CAPTURE_STATE.Finished;
                
                groupBox2.Enabled = true;
                button_Stop.Enabled = false;
                button_STARTNEW.Enabled = true;
                button_Save.Enabled = true;
                if (imus == 1)
                {
                    groupBox4.Enabled = true;
                }
                else
                {
                    groupBox4.Enabled = false;
                }
                button_STARTNEW.Focus();

                zedGraphControl_Acc.Invalidate();
				zedGraphControl_Acc.AxisChange();
                zedGraphControl_Gyr.Invalidate();
				zedGraphControl_Gyr.AxisChange();
                zedGraphControl_Mag.Invalidate();
				zedGraphControl_Mag.AxisChange();

            }
        }

        // Define virtual method to raise and handle an event:
        protected virtual void OnFrameReceivedDigitalIMU4(EventArgs e)
        {

            // Raises the IMU_4 event, copies the frame into a fresh array for MyFrame4 and into
            // auxdatosFrameDigital4, and advances NumFrames4. As with IMU_2 and IMU_3, the
            // elapsed-time counters are not touched here.
            UInt16[] frameData = new UInt16[10];
            if (frameReceivedDigitalIMU4Handler != null)
            {
                frameReceivedDigitalIMU4Handler(this, e);
            }
            for (int i = 0; i < 10; i++)
            {
                frameData[i] = datosFrameDigital4[i];
                auxdatosFrameDigital4[i] = datosFrameDigital4[i];
            }


            // Counted after the event so subscribers see this frame's X.
            NumFrames4++;
            MyFrame4.Add(frameData);
        }
        //Physicos
        public FUNCTION_RESULT StartFisicos4IMU()
        {

            // Same device selection and ordering as StartDigital4IMU, but starts the devices with
            // mode byte 0x50 and packet_lenghtFisicos as the threshold, so the physical-value
            // parsers are attached. An imus value outside 1 to 4 starts nothing yet reports
            // InProccess and FunctionOK. Only an exception here, such as a spinner value outside 0
            // to 255, returns FunctionAbort.
            byte fisicosByte = 0x50; // 'P' FISICOS
            try
            {

                // All selected devices are configured first, then started, as in the digital path.
                switch (imus)
                {
                    case 1: // IMU_1
                        // The spinner value is rounded and converted to one byte; an out-of-range
                        // value throws and aborts the whole start.
                        ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value)); // Configure device
                        StartIMU1(fisicosByte, packet_lenghtFisicos); // Send telegram 'P' to start IMU
                        break;

                    case 2: // IMU_1 and IMU_2
                        ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));    // Configure device
                        ConfigIMU2(Convert.ToByte(numericUpDown_Frec.Value));    // Configure device
                        StartIMU1(fisicosByte, packet_lenghtFisicos); // Send telegram 'P' to start IMU_1
                        StartIMU2(fisicosByte, packet_lenghtFisicos); // Send telegram 'P' to start IMU_2
                        break;

                    case 3: // IMU_1, IMU_2 and IMU_3
                        ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));    // Configure device
                        ConfigIMU2(Convert.ToByte(numericUpDown_Frec.Value));    // Configure device
                        ConfigIMU3(Convert.ToByte(numericUpDown_Frec.Value));    // Configure device
                        StartIMU1(fisicosByte, packet_lenghtFisicos); // Send telegram 'P' to start IMU_1
                        StartIMU2(fisicosByte, packet_lenghtFisicos); // Send telegram 'P' to start IMU_2
                        StartIMU3(fisicosByte, packet_lenghtFisicos); // Send telegram 'P' to start IMU_3
                        break;

                    case 4: // IMU_1, IMU_2, IMU_3 and IMU_4
                        ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));    // Configure device
                        ConfigIMU2(Convert.ToByte(numericUpDown_Frec.Value));    // Configure device
                        ConfigIMU3(Convert.ToByte(numericUpDown_Frec.Value));    // Configure device
                        ConfigIMU4(Convert.ToByte(numericUpDown_Frec.Value));    // Configure device
                        StartIMU1(fisicosByte, packet_lenghtFisicos); // Send telegram 'P' to start IMU_1
                        StartIMU2(fisicosByte, packet_lenghtFisicos); // Send telegram 'P' to start IMU_2
                        StartIMU3(fisicosByte, packet_lenghtFisicos); // Send telegram 'P' to start IMU_3
                        StartIMU4(fisicosByte, packet_lenghtFisicos); // Send telegram 'P' to start IMU_4
                        break;
                }
                CaptureState = CAPTURE_STATE.InProccess;
                return FUNCTION_RESULT.FunctionOK;
            }
            catch
            {
                return FUNCTION_RESULT.FunctionAbort;
            }
        }

        // CAPTURE PHYSICAL DATA IMU ---------------------------------------------

        // IMU_1:
        private void captureDataFisicosIMU1(object sender, SerialDataReceivedEventArgs e)
        {
            // Same parser as captureDataDigitalIMU1 for the 'P' frame: ten floats, 4 bytes each.
            try
            {
                // Waits until packet_lenghtFisicos bytes are buffered; the decoding below reads
                // bytes 0 to 39 of medidasFrameFisicos.
                do { } while (_serialPort.BytesToRead < packet_lenghtFisicos) ;
                medidasFrameFisicos.Initialize();
                _serialPort.Read(medidasFrameFisicos, 0, packet_lenghtFisicos);

                // BitConverter uses the machine's byte order. On a little-endian PC, bytes 00 00
                // 80 3F at offsets 0 to 3 decode to 1.0f.
                datosFrameFisicos[0] = System.BitConverter.ToSingle(medidasFrameFisicos, 0); //ACCELEROMETER CHANNEL X
                // Float samples go into the same MyList… series that the digital parser fills, so
                // both modes plot on the same charts at X = NumFrames.
                MyListAccX.Add(NumFrames, datosFrameFisicos[0]);

                datosFrameFisicos[1] = System.BitConverter.ToSingle(medidasFrameFisicos, 4); //ACCELEROMETER CHANNEL Y
                MyListAccY.Add(NumFrames, datosFrameFisicos[1]);

                datosFrameFisicos[2] = System.BitConverter.ToSingle(medidasFrameFisicos, 8); //ACCELEROMETER CHANNEL Z
                MyListAccZ.Add(NumFrames, datosFrameFisicos[2]);

                datosFrameFisicos[3] = System.BitConverter.ToSingle(medidasFrameFisicos, 12); //GYROSCOPE CHANNEL X
                MyListGyrX.Add(NumFrames, datosFrameFisicos[3]);

                datosFrameFisicos[4] = System.BitConverter.ToSingle(medidasFrameFisicos, 16); //GYROSCOPE CHANNEL Y
                MyListGyrY.Add(NumFrames, datosFrameFisicos[4]);

                datosFrameFisicos[5] = System.BitConverter.ToSingle(medidasFrameFisicos, 20); //GYROSCOPE CHANNEL Z
                MyListGyrZ.Add(NumFrames, datosFrameFisicos[5]);

                datosFrameFisicos[6] = System.BitConverter.ToSingle(medidasFrameFisicos, 24); //MAGNETOMETER CHANNEL X
                MyListMagX.Add(NumFrames, datosFrameFisicos[6]);

                datosFrameFisicos[7] = System.BitConverter.ToSingle(medidasFrameFisicos, 28); //MAGNETOMETER CHANNEL Y
                MyListMagY.Add(NumFrames, datosFrameFisicos[7]);

                datosFrameFisicos[8] = System.BitConverter.ToSingle(medidasFrameFisicos, 32); //MAGNETOMETER CHANNEL Z
                MyListMagZ.Add(NumFrames, datosFrameFisicos[8]);

                datosFrameFisicos[9] = System.BitConverter.ToSingle(medidasFrameFisicos, 36); //TEMPERATURE
                // The value already arrives as a float, so it is stored as is, with no conversion
                // as in the digital parser.
                Temp = datosFrameFisicos[9];

                // Raised after all ten floats are decoded, so subscribers see the complete frame
                // in datosFrameFisicos.
                OnFrameReceivedFisicosIMU1(EventArgs.Empty);
            }
            catch
            {
                // Same stopped-state recovery as the digital parser. It is also reached if
                // OnFrameReceivedFisicosIMU1 throws, for example on a spinner value of 0.
                MessageBox.Show("ERROR");
                CaptureState = CAPTURE_STATE.Finished;

                groupBox2.Enabled = true;
                button_Stop.Enabled = false;
                button_STARTNEW.Enabled = true;
                button_Save.Enabled = true;
                // As in the digital path, groupBox4 is enabled again only when a single device was
                // in use.
                if (imus == 1)
                {
                    groupBox4.Enabled = true;
                }
                else
                {
                    groupBox4.Enabled = false;
                }
                button_STARTNEW.Focus();

                // Repaints and rescales the three charts so they show everything plotted before
                // the failure.
                zedGraphControl_Acc.Invalidate();
                zedGraphControl_Acc.AxisChange();
                zedGraphControl_Gyr.Invalidate();
                zedGraphControl_Gyr.AxisChange();
                zedGraphControl_Mag.Invalidate();
                zedGraphControl_Mag.AxisChange();
            }
        }

        /// <summary>
        /// Float counterpart of OnFrameReceivedDigitalIMU1. The event fires before NumFrames
        /// increments, a fresh ten-float array goes into MyFrame, and auxdatosFrameFisicos keeps a
        /// copy of the latest frame. MyFrame therefore receives float arrays here and UInt16 arrays
        /// in digital mode.
        /// </summary>
        protected virtual void OnFrameReceivedFisicosIMU1(EventArgs e)
        {
            float[] frameData = new float[10];
            if (frameReceivedFisicosIMU1Handler != null)
            {
                frameReceivedFisicosIMU1Handler(this, e);
            }
            // Each element is copied, so the stored snapshot does not change when
            // datosFrameFisicos is refilled by the next frame.
            for (int i = 0; i < 10; i++)
            {
                frameData[i] = datosFrameFisicos[i];
                auxdatosFrameFisicos[i] = datosFrameFisicos[i];
            }

            NumFrames++;
            MyFrame.Add(frameData);
            // Same elapsed-time bookkeeping as the digital path: at a spinner value of 100, SSAux
            // gains one every 100 frames, reaching 60 after 6000 frames.
            if ((NumFrames % numericUpDown_Frec.Value) == 0) SSAux++;
            // Seconds roll into minutes and minutes into hours within the same call.
            if (SSAux == 60) { SSAux = 0; MMAux++; }
            if (MMAux == 60) { MMAux = 0; HHAux++; }
        }

        // IMU_2:
        private void captureDataFisicosIMU2(object sender, SerialDataReceivedEventArgs e)
        {
            // Physical-frame parser for _serialPort2. It decodes ten floats at offsets 0 to 36
            // into datosFrameFisicos2, the …2 point lists at X = NumFrames2, and Temp2. Any
            // exception ends the shared capture and restores the stopped-state controls.
            try
            {
                // Waits for a full physical frame on the second port.
                do { } while (_serialPort2.BytesToRead < packet_lenghtFisicos) ;
                medidasFrameFisicos2.Initialize();
                _serialPort2.Read(medidasFrameFisicos2, 0, packet_lenghtFisicos);

                datosFrameFisicos2[0] = System.BitConverter.ToSingle(medidasFrameFisicos2, 0); //ACCELEROMETER CHANNEL X
                // Plotted against this device's own counter, NumFrames2.
                MyListAccX2.Add(NumFrames2, datosFrameFisicos2[0]);

                datosFrameFisicos2[1] = System.BitConverter.ToSingle(medidasFrameFisicos2, 4); //ACCELEROMETER CHANNEL Y
                MyListAccY2.Add(NumFrames2, datosFrameFisicos2[1]);

                datosFrameFisicos2[2] = System.BitConverter.ToSingle(medidasFrameFisicos2, 8); //ACCELEROMETER CHANNEL Z
                MyListAccZ2.Add(NumFrames2, datosFrameFisicos2[2]);

                datosFrameFisicos2[3] = System.BitConverter.ToSingle(medidasFrameFisicos2, 12); //GYROSCOPE CHANNEL X
                MyListGyrX2.Add(NumFrames2, datosFrameFisicos2[3]);

                datosFrameFisicos2[4] = System.BitConverter.ToSingle(medidasFrameFisicos2, 16); //GYROSCOPE CHANNEL Y
                MyListGyrY2.Add(NumFrames2, datosFrameFisicos2[4]);

                datosFrameFisicos2[5] = System.BitConverter.ToSingle(medidasFrameFisicos2, 20); //GYROSCOPE CHANNEL Z
                MyListGyrZ2.Add(NumFrames2, datosFrameFisicos2[5]);

                datosFrameFisicos2[6] = System.BitConverter.ToSingle(medidasFrameFisicos2, 24); //MAGNETOMETER CHANNEL X
                MyListMagX2.Add(NumFrames2, datosFrameFisicos2[6]);

                datosFrameFisicos2[7] = System.BitConverter.ToSingle(medidasFrameFisicos2, 28); //MAGNETOMETER CHANNEL Y
                MyListMagY2.Add(NumFrames2, datosFrameFisicos2[7]);

                datosFrameFisicos2[8] = System.BitConverter.ToSingle(medidasFrameFisicos2, 32); //MAGNETOMETER CHANNEL Z
                MyListMagZ2.Add(NumFrames2, datosFrameFisicos2[8]);

                datosFrameFisicos2[9] = System.BitConverter.ToSingle(medidasFrameFisicos2, 36); //TEMPERATURE
                Temp2 = datosFrameFisicos2[9];

                OnFrameReceivedFisicosIMU2(EventArgs.Empty);
            }
            catch
            {
                MessageBox.Show("ERROR");
                // Finishing here stops the capture state for every device, not just this port.
                CaptureState = CAPTURE_STATE.Finished;

                groupBox2.Enabled = true;
                button_Stop.Enabled = false;
                button_STARTNEW.Enabled = true;
                button_Save.Enabled = true;
                if (imus == 1)
                {
                    groupBox4.Enabled = true;
                }
                else
                {
                    groupBox4.Enabled = false;
                }
                button_STARTNEW.Focus();

                zedGraphControl_Acc.Invalidate();
                zedGraphControl_Acc.AxisChange();
                zedGraphControl_Gyr.Invalidate();
                zedGraphControl_Gyr.AxisChange();
                zedGraphControl_Mag.Invalidate();
                zedGraphControl_Mag.AxisChange();
            }
        }

        /// <summary>
        /// Raises the IMU_2 physical-frame event, stores a fresh float copy in MyFrame2 and
        /// auxdatosFrameFisicos2, and advances NumFrames2. The elapsed-time counters stay with
        /// IMU_1.
        /// </summary>
        protected virtual void OnFrameReceivedFisicosIMU2(EventArgs e)
        {
            float[] frameData = new float[10];
            if (frameReceivedFisicosIMU2Handler != null)
            {
                frameReceivedFisicosIMU2Handler(this, e);
            }
            for (int i = 0; i < 10; i++)
            {
                frameData[i] = datosFrameFisicos2[i];
                auxdatosFrameFisicos2[i] = datosFrameFisicos2[i];
            }

            // Incremented after the event, so subscribers see this frame's X.
            NumFrames2++;
            MyFrame2.Add(frameData);
        }

        // IMU_3:
        private void captureDataFisicosIMU3(object sender, SerialDataReceivedEventArgs e)
        {
            // Physical-frame parser for _serialPort3. It decodes ten floats into
            // datosFrameFisicos3, the …3 point lists at X = NumFrames3, and Temp3. Its error path
            // matches the other parsers.
            try
            {
                // Waits until the third port holds a full physical frame.
                do { } while (_serialPort3.BytesToRead < packet_lenghtFisicos) ;
                medidasFrameFisicos3.Initialize();
                _serialPort3.Read(medidasFrameFisicos3, 0, packet_lenghtFisicos);

                datosFrameFisicos3[0] = System.BitConverter.ToSingle(medidasFrameFisicos3, 0); //ACCELEROMETER CHANNEL X
                MyListAccX3.Add(NumFrames3, datosFrameFisicos3[0]);

                datosFrameFisicos3[1] = System.BitConverter.ToSingle(medidasFrameFisicos3, 4); //ACCELEROMETER CHANNEL Y
                MyListAccY3.Add(NumFrames3, datosFrameFisicos3[1]);

                datosFrameFisicos3[2] = System.BitConverter.ToSingle(medidasFrameFisicos3, 8); //ACCELEROMETER CHANNEL Z
                MyListAccZ3.Add(NumFrames3, datosFrameFisicos3[2]);

                datosFrameFisicos3[3] = System.BitConverter.ToSingle(medidasFrameFisicos3, 12); //GYROSCOPE CHANNEL X
                MyListGyrX3.Add(NumFrames3, datosFrameFisicos3[3]);

                datosFrameFisicos3[4] = System.BitConverter.ToSingle(medidasFrameFisicos3, 16); //GYROSCOPE CHANNEL Y
                MyListGyrY3.Add(NumFrames3, datosFrameFisicos3[4]);

                datosFrameFisicos3[5] = System.BitConverter.ToSingle(medidasFrameFisicos3, 20); //GYROSCOPE CHANNEL Z
                MyListGyrZ3.Add(NumFrames3, datosFrameFisicos3[5]);

                datosFrameFisicos3[6] = System.BitConverter.ToSingle(medidasFrameFisicos3, 24); //MAGNETOMETER CHANNEL X
                MyListMagX3.Add(NumFrames3, datosFrameFisicos3[6]);

                datosFrameFisicos3[7] = System.BitConverter.ToSingle(medidasFrameFisicos3, 28); //MAGNETOMETER CHANNEL Y
                MyListMagY3.Add(NumFrames3, datosFrameFisicos3[7]);

                datosFrameFisicos3[8] = System.BitConverter.ToSingle(medidasFrameFisicos3, 32); //MAGNETOMETER CHANNEL Z
                MyListMagZ3.Add(NumFrames3, datosFrameFisicos3[8]);

                // Temperature is the last float, at bytes 36 to 39.
                datosFrameFisicos3[9] = System.BitConverter.ToSingle(medidasFrameFisicos3, 36); //TEMPERATURE
                Temp3 = datosFrameFisicos3[9];

                OnFrameReceivedFisicosIMU3(EventArgs.Empty);
            }
            catch
            {
                MessageBox.Show("ERROR");
                // Shared capture state, so this ends the capture for all devices.
                CaptureState = CAPTURE_STATE.Finished;

                groupBox2.Enabled = true;
                button_Stop.Enabled = false;
                button_STARTNEW.Enabled = true;
                button_Save.Enabled = true;
                if (imus == 1)
                {
                    groupBox4.Enabled = true;
                }
                else
                {
                    groupBox4.Enabled = false;
                }
                button_STARTNEW.Focus();

                zedGraphControl_Acc.Invalidate();
                zedGraphControl_Acc.AxisChange();
                zedGraphControl_Gyr.Invalidate();
                zedGraphControl_Gyr.AxisChange();
                zedGraphControl_Mag.Invalidate();
                zedGraphControl_Mag.AxisChange();
            }
        }

        /// <summary>
        /// Raises the IMU_3 physical-frame event, copies the frame into a new float array for
        /// MyFrame3 and into auxdatosFrameFisicos3, then advances NumFrames3.
        /// </summary>
        protected virtual void OnFrameReceivedFisicosIMU3(EventArgs e)
        {
            float[] frameData = new float[10];
            if (frameReceivedFisicosIMU3Handler != null)
            {
                frameReceivedFisicosIMU3Handler(this, e);
            }
            for (int i = 0; i < 10; i++)
            {
                frameData[i] = datosFrameFisicos3[i];
                auxdatosFrameFisicos3[i] = datosFrameFisicos3[i];
            }

            // This device's frame count and the X for its next points.
            NumFrames3++;
            MyFrame3.Add(frameData);
        }

        // IMU_4:
        private void captureDataFisicosIMU4(object sender, SerialDataReceivedEventArgs e)
        {
            // Physical-frame parser for _serialPort4. It decodes ten floats into
            // datosFrameFisicos4, the …4 point lists at X = NumFrames4, and Temp4. Any exception
            // ends the shared capture and resets the controls.
            try
            {
                // Waits until the fourth port holds a full physical frame.
                do { } while (_serialPort4.BytesToRead < packet_lenghtFisicos) ;
                medidasFrameFisicos4.Initialize();
                _serialPort4.Read(medidasFrameFisicos4, 0, packet_lenghtFisicos);

                datosFrameFisicos4[0] = System.BitConverter.ToSingle(medidasFrameFisicos4, 0); //ACCELEROMETER CHANNEL X
                MyListAccX4.Add(NumFrames4, datosFrameFisicos4[0]);

                datosFrameFisicos4[1] = System.BitConverter.ToSingle(medidasFrameFisicos4, 4); //ACCELEROMETER CHANNEL Y
                MyListAccY4.Add(NumFrames4, datosFrameFisicos4[1]);

                datosFrameFisicos4[2] = System.BitConverter.ToSingle(medidasFrameFisicos4, 8); //ACCELEROMETER CHANNEL Z
                MyListAccZ4.Add(NumFrames4, datosFrameFisicos4[2]);

                datosFrameFisicos4[3] = System.BitConverter.ToSingle(medidasFrameFisicos4, 12); //GYROSCOPE CHANNEL X
                MyListGyrX4.Add(NumFrames4, datosFrameFisicos4[3]);

                datosFrameFisicos4[4] = System.BitConverter.ToSingle(medidasFrameFisicos4, 16); //GYROSCOPE CHANNEL Y
                MyListGyrY4.Add(NumFrames4, datosFrameFisicos4[4]);

                datosFrameFisicos4[5] = System.BitConverter.ToSingle(medidasFrameFisicos4, 20); //GYROSCOPE CHANNEL Z
                MyListGyrZ4.Add(NumFrames4, datosFrameFisicos4[5]);

                datosFrameFisicos4[6] = System.BitConverter.ToSingle(medidasFrameFisicos4, 24); //MAGNETOMETER CHANNEL X
                MyListMagX4.Add(NumFrames4, datosFrameFisicos4[6]);

                datosFrameFisicos4[7] = System.BitConverter.ToSingle(medidasFrameFisicos4, 28); //MAGNETOMETER CHANNEL Y
                MyListMagY4.Add(NumFrames4, datosFrameFisicos4[7]);

                datosFrameFisicos4[8] = System.BitConverter.ToSingle(medidasFrameFisicos4, 32); //MAGNETOMETER CHANNEL Z
                MyListMagZ4.Add(NumFrames4, datosFrameFisicos4[8]);

                // The tenth float, at offset 36, is the temperature.
                datosFrameFisicos4[9] = System.BitConverter.ToSingle(medidasFrameFisicos4, 36); //TEMPERATURE
                Temp4 = datosFrameFisicos4[9];

                OnFrameReceivedFisicosIMU4(EventArgs.Empty);
            }
            catch
            {
                MessageBox.Show("ERROR");
                // Marks the capture shared by all devices as Finished.
                CaptureState = CAPTURE_STATE.Finished;

                groupBox2.Enabled = true;
                button_Stop.Enabled = false;
                button_STARTNEW.Enabled = true;
                button_Save.Enabled = true;
                if (imus == 1)
                {
                    groupBox4.Enabled = true;
                }
                else
                {
                    groupBox4.Enabled = false;
                }
                button_STARTNEW.Focus();

                zedGraphControl_Acc.Invalidate();
                zedGraphControl_Acc.AxisChange();
                zedGraphControl_Gyr.Invalidate();
                zedGraphControl_Gyr.AxisChange();
                zedGraphControl_Mag.Invalidate();
                zedGraphControl_Mag.AxisChange();
            }
        }

        /// <summary>
        /// Raises the IMU_4 physical-frame event, stores a fresh float copy in MyFrame4 and
        /// auxdatosFrameFisicos4, and advances NumFrames4. As with the other non-IMU_1 methods,
        /// SSAux, MMAux and HHAux are left unchanged.
        /// </summary>
        protected virtual void OnFrameReceivedFisicosIMU4(EventArgs e)
        {
            float[] frameData = new float[10];
            if (frameReceivedFisicosIMU4Handler != null)
            {
                frameReceivedFisicosIMU4Handler(this, e);
            }
            for (int i = 0; i < 10; i++)
            {
                frameData[i] = datosFrameFisicos4[i];
                auxdatosFrameFisicos4[i] = datosFrameFisicos4[i];
            }

            // Counted after the event so subscribers see the X used for this frame's points.
            NumFrames4++;
            MyFrame4.Add(frameData);
        }
	}
}
