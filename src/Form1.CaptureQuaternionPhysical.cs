/*
 * Reads fixed-length quaternion packets from up to four serial ports, decodes them as consecutive
 * 4-byte floats into per-sensor frame arrays and plot point lists, then raises a per-sensor frame
 * event. Each captureData handler fills a shared datos array and calls its OnFrameReceived method.
 * That method notifies subscribers, archives a fresh copy of the frame and bumps that sensor's
 * frame counter. When the 3D view is open on that sensor, it also rotates eight points of MyCaja1
 * into MyVertices1. StartCuaternioF4IMU configures and then starts one to four IMUs for the longer
 * packet, and any exception in a handler ends the capture and restores the controls for a new run.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using OpenTK;

namespace EntornoDesarrolloAlgoritmo
{
    public partial class Form1 : Form
    {

        //------------------------------------------//
        protected virtual void OnFrameReceivedCuaternioIMU3(EventArgs e)
        {
            // A new array on every call, so each entry added to MyFrame3 keeps its own values
            // instead of sharing the datosFrameCuaternio3 array that later frames refill.
            float[] _frameCuaternio = new float[4];
            float[] punto1 = new float[3];
            Vector3 aux_cuaO = new Vector3();
            float Y, X, Z;
            double norma;
            double[] quaternion = new double[4];
            // rotacion holds a 3x3 matrix as nine entries in row-major index order (0-2, 3-5,
            // 6-8); rotacion_normalizada is that matrix divided by the squared length and narrowed
            // to float.
            double[] rotacion = new double[9];
            float[] rotacion_normalizada = new float[9];

            //--Si el handler tiene algo añadido FrameReceived se llama el handler[delegate] con los parámetros (sender, args) para comunicar que hay datos
            if (frameReceivedCuaternioIMU3Handler != null)
            {
                // Subscribers run before the frame is copied or counted, so while they run
                // NumFrames3 and MyFrame3 still describe the previous frame.
                frameReceivedCuaternioIMU3Handler(this, e);
            }

            //-
            #region Guardamos las Variables
            for (int j = 0; j < 4; j++)
            {
                _frameCuaternio[j] = datosFrameCuaternio3[j];
                // auxdatosFrameCuaternio3 receives the same four values, so after each call it
                // holds the latest frame while MyFrame3 keeps the whole history.
                auxdatosFrameCuaternio3[j] = datosFrameCuaternio3[j];
            }

            //-
            this.NumFrames3++;
            // The counter is incremented before the copy is appended; each frame adds exactly one
            // array to MyFrame3.
            MyFrame3.Add(_frameCuaternio);
            #endregion

            //-
            #region Check 3D Open
            if (this.Cubo3Dabierto && !c.Cerrado() && c.SensorSeleccionado() == 3)
            {
                // The quaternion is reordered to (x, y, z, w): frame indices 1 to 3 go to slots 0
                // to 2 and frame index 0 goes to slot 3, the slot whose square appears with a plus
                // sign on every diagonal entry below.
                quaternion[0] = _frameCuaternio[1];
                quaternion[1] = _frameCuaternio[2];
                quaternion[2] = _frameCuaternio[3];
                quaternion[3] = _frameCuaternio[0];

                // norma is the Euclidean length of the four components; only its square is used,
                // as the divisor of the matrix entries.
                norma = Math.Sqrt((quaternion[0] * quaternion[0]) + (quaternion[1] * quaternion[1])
                + (quaternion[2] * quaternion[2]) + (quaternion[3] * quaternion[3]));

                // Read row-major, this matrix is the transpose of the usual rotation matrix of (x,
                // y, z, w); for example rotacion[1] is 2(xy + zw), which is the usual entry in row
                // 1, column 0. The vertex loop reads it by columns, so the usual rotation is what
                // gets applied.
                rotacion[0] = (quaternion[0] * quaternion[0] - quaternion[1] * quaternion[1]
                - quaternion[2] * quaternion[2] + quaternion[3] * quaternion[3]);
                rotacion[1] = (2 * (quaternion[0] * quaternion[1] + quaternion[2] * quaternion[3]));
                rotacion[2] = (2 * (quaternion[0] * quaternion[2] - quaternion[1] * quaternion[3]));

                rotacion[3] = (2 * (quaternion[0] * quaternion[1] - quaternion[2] * quaternion[3]));
                rotacion[4] = (-quaternion[0] * quaternion[0] + quaternion[1] * quaternion[1]
                - quaternion[2] * quaternion[2] + quaternion[3] * quaternion[3]);
                rotacion[5] = (2 * (quaternion[1] * quaternion[2] + quaternion[3] * quaternion[0]));

                rotacion[6] = (2 * (quaternion[0] * quaternion[2] + quaternion[1] * quaternion[3]));
                rotacion[7] = (2 * (quaternion[1] * quaternion[2] - quaternion[3] * quaternion[0]));
                rotacion[8] = (-quaternion[0] * quaternion[0] - quaternion[1] * quaternion[1]
                + quaternion[2] * quaternion[2] + quaternion[3] * quaternion[3]);

                // Every entry is quadratic in the quaternion, so dividing by norma squared gives
                // the same matrix as normalising the quaternion first. A non-unit quaternion still
                // yields a pure rotation: a frame with w = 2 and x = y = z = 0 gives diagonal
                // entries of 4, which become the identity after dividing by 4.
                for (int i = 0; i < 9; i++)
                {
                    rotacion_normalizada[i] = Convert.ToSingle(rotacion[i] / (norma * norma));
                }

                // Entries 0 to 7 of MyCaja1 are read and entries 0 to 7 of MyVertices1 are
                // overwritten, so both need at least eight items, and each MyCaja1 item must unbox
                // to Vector3 or the cast throws.
                for (int j = 0; j < 8; ++j)
                {
                    aux_cuaO = (Vector3)MyCaja1[j];

                    // X and Y of the reference point are swapped going in and swapped back when
                    // the result is stored, so the rotation acts in a frame whose first two axes
                    // are exchanged.
                    punto1[0] = aux_cuaO.Y;
                    punto1[1] = aux_cuaO.X;
                    punto1[2] = aux_cuaO.Z;

                    // Each output is the dot product of the point with one column of
                    // rotacion_normalizada (entries 0,3,6 for Y, then 1,4,7 for X, then 2,5,8 for
                    // Z). For a quarter turn about z (x = y = 0, z = w = 0.7071), the point X = 1,
                    // Y = 0, Z = 0 comes out as X = 0, Y = -1, Z = 0.
                    Y = punto1[0] * rotacion_normalizada[0] + punto1[1] * rotacion_normalizada[3] + punto1[2] * rotacion_normalizada[6];
                    X = punto1[0] * rotacion_normalizada[1] + punto1[1] * rotacion_normalizada[4] + punto1[2] * rotacion_normalizada[7];
                    Z = punto1[0] * rotacion_normalizada[2] + punto1[1] * rotacion_normalizada[5] + punto1[2] * rotacion_normalizada[8];

                    // Every handler in this form writes the same MyVertices1 from the same
                    // MyCaja1, but only the one whose number matches c.SensorSeleccionado() does
                    // so, so the selection decides which sensor drives these points.
                    MyVertices1[j] = new Vector3(X, Y, Z);
                }
            }
            #endregion
        }

        //------------------------------------------//
        private void captureDataCuaternioIMU4(object sender, SerialDataReceivedEventArgs e)
        {
            //-___________________________________________________-//
            try
            {

                //-------------------------//
                while (_serialPort4.BytesToRead < packet_lenghtCuaternio)
                {
                    //--
                }

                //--
                medidasFrameCuaternio4.Initialize(); //-->para borrar las anteriores ---//
                // The empty loop above spins on the serial event thread until a whole packet is
                // buffered, so this single Read is issued with at least packet_lenghtCuaternio
                // bytes waiting.
                _serialPort4.Read(medidasFrameCuaternio4, 0, packet_lenghtCuaternio);

                //--------------------------//
                datosFrameCuaternio4[1] = BitConverter.ToSingle(medidasFrameCuaternio4, 0); //--
                // Offsets 0, 4 and 8 fill indices 1 to 3 and offset 12 fills index 0, so the byte
                // buffer must hold at least 16 bytes; BitConverter decodes in the machine's byte
                // order. Each value goes to its plot list with the current NumFrames4 as x, and
                // OnFrameReceivedCuaternioIMU4 increments that counter only afterwards.
                MyListCuaX4.Add(NumFrames4, datosFrameCuaternio4[1]);

                datosFrameCuaternio4[2] = BitConverter.ToSingle(medidasFrameCuaternio4, 4); //--
                MyListCuaY4.Add(NumFrames4, datosFrameCuaternio4[2]);

                datosFrameCuaternio4[3] = BitConverter.ToSingle(medidasFrameCuaternio4, 8); //--
                MyListCuaZ4.Add(NumFrames4, datosFrameCuaternio4[3]);

                // The value at offset 12 is stored at index 0, the slot the rotation code in
                // OnFrameReceivedCuaternioIMU4 moves to the scalar position.
                datosFrameCuaternio4[0] = BitConverter.ToSingle(medidasFrameCuaternio4, 12); //--
                MyListCuaW4.Add(NumFrames4, datosFrameCuaternio4[0]);

                //---
                OnFrameReceivedCuaternioIMU4(new EventArgs());

            }
            catch
            {
                // Any exception from the wait, read, decoding or the frame event call, including
                // one thrown by a subscriber, ends up here; the user sees a message and the
                // capture state becomes Finished.
                MessageBox.Show("ERROR");
                CaptureState = CAPTURE_STATE.Finished;
                //-
                groupBox2.Enabled = true;
                // Stop is disabled and Start and Save are enabled again, leaving the form ready to
                // save what was captured or begin a new run.
                button_Stop.Enabled = false;
                button_STARTNEW.Enabled = true;
                button_Save.Enabled = true;
                //-
                switch (imus)
                {
                    // groupBox4 is enabled only for a single-IMU session; for 2 to 4 IMUs, or any
                    // other value of imus, it is left disabled.
                    case 1:
                        groupBox4.Enabled = true;
                        break;

                    default:
                        groupBox4.Enabled = false;
                        break;
                }
                //----

                button_STARTNEW.Focus();
                // Each of the three graphs is invalidated for repaint and AxisChange recomputes
                // its axis scales, so the plots fit the points gathered up to the error.
                this.zedGraphControl_Acc.Invalidate();
                this.zedGraphControl_Acc.AxisChange();
                this.zedGraphControl_Gyr.Invalidate();
                this.zedGraphControl_Gyr.AxisChange();
                this.zedGraphControl_Mag.Invalidate();
                this.zedGraphControl_Mag.AxisChange();
            }
        }

        //------------------------------------------//

        protected virtual void OnFrameReceivedCuaternioIMU4(EventArgs e)
        {
            // A fresh four-float array per frame, so the history in MyFrame4 is not overwritten
            // when the next packet refills datosFrameCuaternio4.
            float[] _frameCuaternio = new float[4];
            float[] punto1 = new float[3];
            Vector3 aux_cuaO = new Vector3();
            float Y, X, Z;
            double norma;
            double[] quaternion = new double[4];
            double[] rotacion = new double[9];
            float[] rotacion_normalizada = new float[9];

            //--Si el handler tiene algo añadido FrameReceived se llama el handler[delegate] con los parámetros (sender, args) para comunicar que hay datos
            if (frameReceivedCuaternioIMU4Handler != null)
            {
                // The event fires first; subscribers see NumFrames4 and MyFrame4 as they were
                // before this frame.
                frameReceivedCuaternioIMU4Handler(this, e);
            }

            //-
            #region Guardamos las Variables
            for (int j = 0; j < 4; j++)
            {
                // All four components are copied, index 0 first, which is the value the capture
                // handler read from offset 12.
                _frameCuaternio[j] = datosFrameCuaternio4[j];
                // auxdatosFrameCuaternio4 ends each call holding the most recent frame.
                auxdatosFrameCuaternio4[j] = datosFrameCuaternio4[j];
            }

            //-
            this.NumFrames4++;
            // One array per frame is appended, right after the counter increment.
            MyFrame4.Add(_frameCuaternio);
            #endregion

            //-
            #region Check 3D Open
            if (this.Cubo3Dabierto && !c.Cerrado() && c.SensorSeleccionado() == 4)
            {
                quaternion[0] = _frameCuaternio[1]; //--Y Puede cambiar el eje X o Y
                quaternion[1] = _frameCuaternio[2]; //-->X Puede cambiar el eje X o Y
                quaternion[2] = _frameCuaternio[3];
                // The value from frame index 0 is placed last, matching the (x, y, z, w) order the
                // formulas below assume.
                quaternion[3] = _frameCuaternio[0];

                // Only the square of this length is used, as the common divisor for the nine
                // entries.
                norma = Math.Sqrt((quaternion[0] * quaternion[0]) + (quaternion[1] * quaternion[1])
                + (quaternion[2] * quaternion[2]) + (quaternion[3] * quaternion[3]));

                // Same nine quadratic expressions as for the other sensors; stored row-major they
                // form the transpose of the usual rotation matrix, and the loop below reads them
                // by columns.
                rotacion[0] = (quaternion[0] * quaternion[0] - quaternion[1] * quaternion[1]
                - quaternion[2] * quaternion[2] + quaternion[3] * quaternion[3]);
                rotacion[1] = (2 * (quaternion[0] * quaternion[1] + quaternion[2] * quaternion[3]));
                rotacion[2] = (2 * (quaternion[0] * quaternion[2] - quaternion[1] * quaternion[3]));

                rotacion[3] = (2 * (quaternion[0] * quaternion[1] - quaternion[2] * quaternion[3]));
                rotacion[4] = (-quaternion[0] * quaternion[0] + quaternion[1] * quaternion[1]
                - quaternion[2] * quaternion[2] + quaternion[3] * quaternion[3]);
                rotacion[5] = (2 * (quaternion[1] * quaternion[2] + quaternion[3] * quaternion[0]));

                rotacion[6] = (2 * (quaternion[0] * quaternion[2] + quaternion[1] * quaternion[3]));
                rotacion[7] = (2 * (quaternion[1] * quaternion[2] - quaternion[3] * quaternion[0]));
                rotacion[8] = (-quaternion[0] * quaternion[0] - quaternion[1] * quaternion[1]
                + quaternion[2] * quaternion[2] + quaternion[3] * quaternion[3]);

                // Dividing by the squared length makes the result independent of the quaternion's
                // scale: doubling every component multiplies each entry by 4 and the divisor by 4.
                for (int i = 0; i < 9; i++)
                {
                    rotacion_normalizada[i] = Convert.ToSingle(rotacion[i] / (norma * norma));
                }

                // Points 0 to 7 of MyCaja1 are rotated into slots 0 to 7 of MyVertices1; other
                // entries of either collection are not touched.
                for (int j = 0; j < 8; ++j)
                {
                    aux_cuaO = (Vector3)MyCaja1[j];

                    // Exchanging X and Y here and again in the constructor below keeps the same
                    // axis convention as the other sensors' handlers.
                    punto1[0] = aux_cuaO.Y;
                    punto1[1] = aux_cuaO.X;
                    punto1[2] = aux_cuaO.Z;

                    // For the identity quaternion (w = 1, x = y = z = 0) the matrix is the
                    // identity, and each point comes out equal to its MyCaja1 entry.
                    Y = punto1[0] * rotacion_normalizada[0] + punto1[1] * rotacion_normalizada[3] + punto1[2] * rotacion_normalizada[6];
                    X = punto1[0] * rotacion_normalizada[1] + punto1[1] * rotacion_normalizada[4] + punto1[2] * rotacion_normalizada[7];
                    Z = punto1[0] * rotacion_normalizada[2] + punto1[1] * rotacion_normalizada[5] + punto1[2] * rotacion_normalizada[8];

                    // The stored vector is built as (X, Y, Z) from the computed values, undoing
                    // the earlier swap of the first two coordinates.
                    MyVertices1[j] = new Vector3(X, Y, Z);
                }
            }
            #endregion           
        }
        //------------------------------------------//
        public FUNCTION_RESULT StartCuaternioF4IMU()
        {
            //--
            byte packet_type = 0x42;
            //--

            try
            {
                // imus selects how many IMUs take part. Each case configures every port in use
                // with the numericUpDown_Frec value and only then starts them, in port order, each
                // with packet type 0x42 and packet_lenghtCuaternioF, the length the F capture
                // handlers wait for.
                switch (imus)
                {
                    //--__________________________1 IMU_______________________--//
                    case 0x01:
                        // Convert.ToByte rounds the decimal to the nearest whole number and throws
                        // OverflowException outside 0 to 255; the catch below turns that into
                        // FunctionAbort.
                        ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));
                        // Start comes after Config for the same port, so the IMU is configured
                        // before it begins sending packets.
                        StartIMU1(packet_type, packet_lenghtCuaternioF);

                        break;

                    //--------------------2 IMU_________________________//
                    case 0x02:
                        // With two IMUs both configurations are sent before either IMU is started.
                        ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));
                        ConfigIMU2(Convert.ToByte(numericUpDown_Frec.Value));

                        StartIMU1(packet_type, packet_lenghtCuaternioF);
                        StartIMU2(packet_type, packet_lenghtCuaternioF);
                        break;

                    //-----------------3 IMU_________________________//
                    case 0x03:
                        // Three IMUs follow the same pattern: configure ports 1 to 3, then start
                        // ports 1 to 3.
                        ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));
                        ConfigIMU2(Convert.ToByte(numericUpDown_Frec.Value));
                        ConfigIMU3(Convert.ToByte(numericUpDown_Frec.Value));

                        StartIMU1(packet_type, packet_lenghtCuaternioF);
                        StartIMU2(packet_type, packet_lenghtCuaternioF);
                        StartIMU3(packet_type, packet_lenghtCuaternioF);
                        break;

                    //--------------------- 4 IMU_______________________-//
                    case 0x04:
                        // Four IMUs: every port is configured with the same frequency byte before
                        // any is started.
                        ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));
                        ConfigIMU2(Convert.ToByte(numericUpDown_Frec.Value));
                        ConfigIMU3(Convert.ToByte(numericUpDown_Frec.Value));
                        ConfigIMU4(Convert.ToByte(numericUpDown_Frec.Value));

                        StartIMU1(packet_type, packet_lenghtCuaternioF);
                        StartIMU2(packet_type, packet_lenghtCuaternioF);
                        StartIMU3(packet_type, packet_lenghtCuaternioF);
                        StartIMU4(packet_type, packet_lenghtCuaternioF);
                        break;
                }
                //-----------------------//
                CaptureState = CAPTURE_STATE.InProccess;
                // The state becomes InProccess and FunctionOK is returned even when imus is
                // outside 1 to 4 and no IMU was configured or started.
                return FUNCTION_RESULT.FunctionOK;
            }
            catch
            {
                // An exception in any Config or Start call skips the remaining calls and the state
                // change, so IMUs handled earlier in the same case may already be configured or
                // started when FunctionAbort is returned.
                return FUNCTION_RESULT.FunctionAbort;
            }

        }

        //------------------------------------------//
        private void captureDataCuaternioFIMU1(object sender, SerialDataReceivedEventArgs e)
        {
            //-___________________________________________________-//
            try
            {
                // iniciales is set to false on every incoming packet, before the read.
                iniciales = false;

                //-------------------------//
                while (_serialPort.BytesToRead < packet_lenghtCuaternioF)
                {
                    //--
                }

                //--
                medidasFrameCuaternioF.Initialize(); //-->para borrar las anteriores ---//
                // The wait above guarantees packet_lenghtCuaternioF bytes are available before
                // this Read is made.
                _serialPort.Read(medidasFrameCuaternioF, 0, packet_lenghtCuaternioF);

                //--------------------------//
                datosFrameCuaternioF[1] = BitConverter.ToSingle(medidasFrameCuaternioF, 0);
                // The first four floats follow the same layout as the short packet: offsets 0, 4
                // and 8 give indices 1 to 3, offset 12 gives index 0, each plotted against the
                // current NumFrames.
                MyListCuaX1.Add(NumFrames, datosFrameCuaternioF[1]);

                datosFrameCuaternioF[2] = BitConverter.ToSingle(medidasFrameCuaternioF, 4);
                MyListCuaY1.Add(NumFrames, datosFrameCuaternioF[2]);

                datosFrameCuaternioF[3] = BitConverter.ToSingle(medidasFrameCuaternioF, 8);
                MyListCuaZ1.Add(NumFrames, datosFrameCuaternioF[3]);

                datosFrameCuaternioF[0] = BitConverter.ToSingle(medidasFrameCuaternioF, 12);
                MyListCuaW1.Add(NumFrames, datosFrameCuaternioF[0]);

                //--

                datosFrameCuaternioF[4] = BitConverter.ToSingle(medidasFrameCuaternioF, 16);

                // Offsets 16 to 52 fill indices 4 to 13, ten more floats that are kept in
                // datosFrameCuaternioF but not added to any plot list; the last read ends at byte
                // 56, so the buffer must be at least 56 bytes long.
                datosFrameCuaternioF[5] = BitConverter.ToSingle(medidasFrameCuaternioF, 20);

                datosFrameCuaternioF[6] = BitConverter.ToSingle(medidasFrameCuaternioF, 24);

                //--

                datosFrameCuaternioF[7] = BitConverter.ToSingle(medidasFrameCuaternioF, 28);

                datosFrameCuaternioF[8] = BitConverter.ToSingle(medidasFrameCuaternioF, 32);

                datosFrameCuaternioF[9] = BitConverter.ToSingle(medidasFrameCuaternioF, 36);

                //---
                //--

                datosFrameCuaternioF[10] = BitConverter.ToSingle(medidasFrameCuaternioF, 40);

                datosFrameCuaternioF[11] = BitConverter.ToSingle(medidasFrameCuaternioF, 44);

                datosFrameCuaternioF[12] = BitConverter.ToSingle(medidasFrameCuaternioF, 48);

                //--

                datosFrameCuaternioF[13] = BitConverter.ToSingle(medidasFrameCuaternioF, 52);


                //---
                OnFrameReceivedCuaternioFIMU1(new EventArgs());

            }
            catch
            {
                // Any failure while reading, decoding or handling the frame stops the capture
                // here, and the controls are reset just as in the other handlers.
                MessageBox.Show("ERROR");
                CaptureState = CAPTURE_STATE.Finished;
                //-
                groupBox2.Enabled = true;
                button_Stop.Enabled = false;
                button_STARTNEW.Enabled = true;
                button_Save.Enabled = true;
                //-
                switch (imus)
                {
                    // Only a one-IMU session gets groupBox4 back; every other count leaves it
                    // disabled.
                    case 1:
                        groupBox4.Enabled = true;
                        break;

                    default:
                        groupBox4.Enabled = false;
                        break;
                }
                //----

                button_STARTNEW.Focus();
                // The graphs are redrawn and rescaled once, at the moment of the error.
                this.zedGraphControl_Acc.Invalidate();
                this.zedGraphControl_Acc.AxisChange();
                this.zedGraphControl_Gyr.Invalidate();
                this.zedGraphControl_Gyr.AxisChange();
                this.zedGraphControl_Mag.Invalidate();
                this.zedGraphControl_Mag.AxisChange();
            }
        }

        //------------------------------------------//
        protected virtual void OnFrameReceivedCuaternioFIMU1(EventArgs e)
        {
            // Fourteen floats per frame, one for each value decoded from the packet; a new array
            // each time keeps MyFrame entries independent.
            float[] _frameCuaternioF = new float[14];
            float[] punto1 = new float[3];
            Vector3 aux_cuaF = new Vector3();
            float Y, X, Z;
            double norma;
            double[] quaternion = new double[4];
            double[] rotacion = new double[9];
            float[] rotacion_normalizada = new float[9];

            //--Si el handler tiene algo añadido FrameReceived se llama el handler[delegate] con los parámetros (sender, args) para comunicar que hay datos
            if (frameReceivedCuaternioFIMU1Handler != null)
            {
                // Subscribers are notified before the copy, the count and the elapsed-time
                // counters are updated.
                frameReceivedCuaternioFIMU1Handler(this, e);
            }

            //-
            #region Guardamos las Variables
            for (int j = 0; j < 14; j++)
            {
                // The whole frame, including the ten values that are not plotted, is copied into
                // both the archive array and auxdatosFrameCuaternioF.
                _frameCuaternioF[j] = datosFrameCuaternioF[j];
                auxdatosFrameCuaternioF[j] = datosFrameCuaternioF[j];
            }

            // NumFrames is incremented before the elapsed-time check, so the first frame is tested
            // as frame 1.
            this.NumFrames++;
            MyFrame.Add(_frameCuaternioF);
            #endregion

            //
            #region TIMER DE LA RECEPCION
            if ((NumFrames % numericUpDown_Frec.Value) == 0)
            {
                // SSAux advances whenever NumFrames reaches a multiple of
                // numericUpDown_Frec.Value, the same value ConfigIMU1 received. With Frec at 100,
                // frames 100, 200, 300 and so on each add one.
                SSAux++;
            }

            // At 60, SSAux resets and carries one into MMAux. The checks run in order, so one
            // frame can carry twice: at SSAux 59 and MMAux 59 the next tick leaves both at 0 and
            // raises HHAux by one.
            if (SSAux == 60)
            {
                SSAux = 0;
                MMAux++;
            }

            // MMAux carries into HHAux at 60; HHAux itself has no rollover.
            if (MMAux == 60)
            {
                MMAux = 0;
                HHAux++;
            }
            #endregion

            //-
            #region Check 3D Open
            if (this.Cubo3Dabierto && !c.Cerrado() && c.SensorSeleccionado() == 1)
            {
                // The existing comments mark these two slots as the ones to exchange if the
                // display axes need to change; slot 3 must keep frame index 0.
                quaternion[0] = _frameCuaternioF[1]; //--Y Puede cambiar el eje X o Y
                quaternion[1] = _frameCuaternioF[2]; //-->X Puede cambiar el eje X o Y
                quaternion[2] = _frameCuaternioF[3];
                quaternion[3] = _frameCuaternioF[0];

                // The squared length becomes the divisor below, so any non-zero scale of the
                // quaternion gives the same rotation.
                norma = Math.Sqrt((quaternion[0] * quaternion[0]) + (quaternion[1] * quaternion[1])
                + (quaternion[2] * quaternion[2]) + (quaternion[3] * quaternion[3]));

                // The nine entries share the layout used for every other sensor, so a change to
                // the convention must be made in each handler.
                rotacion[0] = (quaternion[0] * quaternion[0] - quaternion[1] * quaternion[1]
                - quaternion[2] * quaternion[2] + quaternion[3] * quaternion[3]);
                rotacion[1] = (2 * (quaternion[0] * quaternion[1] + quaternion[2] * quaternion[3]));
                rotacion[2] = (2 * (quaternion[0] * quaternion[2] - quaternion[1] * quaternion[3]));

                rotacion[3] = (2 * (quaternion[0] * quaternion[1] - quaternion[2] * quaternion[3]));
                rotacion[4] = (-quaternion[0] * quaternion[0] + quaternion[1] * quaternion[1]
                - quaternion[2] * quaternion[2] + quaternion[3] * quaternion[3]);
                rotacion[5] = (2 * (quaternion[1] * quaternion[2] + quaternion[3] * quaternion[0]));

                rotacion[6] = (2 * (quaternion[0] * quaternion[2] + quaternion[1] * quaternion[3]));
                rotacion[7] = (2 * (quaternion[1] * quaternion[2] - quaternion[3] * quaternion[0]));
                rotacion[8] = (-quaternion[0] * quaternion[0] - quaternion[1] * quaternion[1]
                + quaternion[2] * quaternion[2] + quaternion[3] * quaternion[3]);

                // Each entry is narrowed to float after the division, keeping the matrix
                // arithmetic itself in double.
                for (int i = 0; i < 9; i++)
                {
                    rotacion_normalizada[i] = Convert.ToSingle(rotacion[i] / (norma * norma));
                }

                // This handler drives MyVertices1 only when sensor 1 is the one selected in c.
                for (int j = 0; j < 8; ++j)
                {
                    aux_cuaF = (Vector3)MyCaja1[j];

                    // The swap of X and Y is reversed when the rotated vector is stored below.
                    punto1[0] = aux_cuaF.Y;
                    punto1[1] = aux_cuaF.X;
                    punto1[2] = aux_cuaF.Z;

                    // Each output coordinate uses one column of the normalised matrix, that is,
                    // one row of the usual rotation matrix.
                    Y = punto1[0] * rotacion_normalizada[0] + punto1[1] * rotacion_normalizada[3] + punto1[2] * rotacion_normalizada[6];
                    X = punto1[0] * rotacion_normalizada[1] + punto1[1] * rotacion_normalizada[4] + punto1[2] * rotacion_normalizada[7];
                    Z = punto1[0] * rotacion_normalizada[2] + punto1[1] * rotacion_normalizada[5] + punto1[2] * rotacion_normalizada[8];

                    MyVertices1[j] = new Vector3(X, Y, Z);
                }
            }
            #endregion       
        }

        //------------------------------------------//
        private void captureDataCuaternioFIMU2(object sender, SerialDataReceivedEventArgs e)
        {
            //-___________________________________________________-//
            try
            {

                //-------------------------//
                while (_serialPort2.BytesToRead < packet_lenghtCuaternioF)
                {
                    //--
                }

                //--
                medidasFrameCuaternioF2.Initialize(); //-->para borrar las anteriores ---//
                // The loop above keeps the serial event thread busy until a full packet has
                // arrived on port 2.
                _serialPort2.Read(medidasFrameCuaternioF2, 0, packet_lenghtCuaternioF);

                //--------------------------//
                datosFrameCuaternioF2[1] = BitConverter.ToSingle(medidasFrameCuaternioF2, 0);
                // Same packet layout as sensor 1: offsets 0, 4 and 8 go to indices 1 to 3 and
                // offset 12 to index 0, plotted against NumFrames2 before it is incremented.
                MyListCuaX2.Add(NumFrames2, datosFrameCuaternioF2[1]);

                datosFrameCuaternioF2[2] = BitConverter.ToSingle(medidasFrameCuaternioF2, 4);
                MyListCuaY2.Add(NumFrames2, datosFrameCuaternioF2[2]);

                datosFrameCuaternioF2[3] = BitConverter.ToSingle(medidasFrameCuaternioF2, 8);
                MyListCuaZ2.Add(NumFrames2, datosFrameCuaternioF2[3]);

                datosFrameCuaternioF2[0] = BitConverter.ToSingle(medidasFrameCuaternioF2, 12);
                MyListCuaW2.Add(NumFrames2, datosFrameCuaternioF2[0]);

                // Offsets 16 to 52 give indices 4 to 13, stored for the frame but not plotted.
                datosFrameCuaternioF2[4] = BitConverter.ToSingle(medidasFrameCuaternioF2, 16);
                datosFrameCuaternioF2[5] = BitConverter.ToSingle(medidasFrameCuaternioF2, 20);
                datosFrameCuaternioF2[6] = BitConverter.ToSingle(medidasFrameCuaternioF2, 24);

                datosFrameCuaternioF2[7] = BitConverter.ToSingle(medidasFrameCuaternioF2, 28);
                datosFrameCuaternioF2[8] = BitConverter.ToSingle(medidasFrameCuaternioF2, 32);
                datosFrameCuaternioF2[9] = BitConverter.ToSingle(medidasFrameCuaternioF2, 36);

                datosFrameCuaternioF2[10] = BitConverter.ToSingle(medidasFrameCuaternioF2, 40);
                datosFrameCuaternioF2[11] = BitConverter.ToSingle(medidasFrameCuaternioF2, 44);
                datosFrameCuaternioF2[12] = BitConverter.ToSingle(medidasFrameCuaternioF2, 48);

                datosFrameCuaternioF2[13] = BitConverter.ToSingle(medidasFrameCuaternioF2, 52);

                //---
                OnFrameReceivedCuaternioFIMU2(new EventArgs());

            }
            catch
            {
                // Errors on port 2 end the whole capture, not only this sensor's stream.
                MessageBox.Show("ERROR");
                CaptureState = CAPTURE_STATE.Finished;
                //-
                groupBox2.Enabled = true;
                button_Stop.Enabled = false;
                button_STARTNEW.Enabled = true;
                button_Save.Enabled = true;
                //-
                switch (imus)
                {
                    // groupBox4 comes back only when a single IMU is in use.
                    case 1:
                        groupBox4.Enabled = true;
                        break;

                    default:
                        groupBox4.Enabled = false;
                        break;
                }
                //----

                button_STARTNEW.Focus();
                // Repaint and axis recalculation of all three graphs.
                this.zedGraphControl_Acc.Invalidate();
                this.zedGraphControl_Acc.AxisChange();
                this.zedGraphControl_Gyr.Invalidate();
                this.zedGraphControl_Gyr.AxisChange();
                this.zedGraphControl_Mag.Invalidate();
                this.zedGraphControl_Mag.AxisChange();
            }
        }

        //------------------------------------------//

        protected virtual void OnFrameReceivedCuaternioFIMU2(EventArgs e)
        {
            // One new array per frame so MyFrame2 entries stay independent of
            // datosFrameCuaternioF2.
            float[] _frameCuaternioF = new float[14];
            float[] punto1 = new float[3];
            Vector3 aux_cuaF = new Vector3();
            float Y, X, Z;
            double norma;
            double[] quaternion = new double[4];
            double[] rotacion = new double[9];
            float[] rotacion_normalizada = new float[9];

            //--Si el handler tiene algo añadido FrameReceived se llama el handler[delegate] con los parámetros (sender, args) para comunicar que hay datos
            if (frameReceivedCuaternioFIMU2Handler != null)
            {
                // Raised before the frame is archived, as for the other sensors.
                frameReceivedCuaternioFIMU2Handler(this, e);
            }

            //-
            #region Guardamos las Variables
            for (int j = 0; j < 14; j++)
            {
                // All fourteen values are copied into the archive array and into
                // auxdatosFrameCuaternioF2.
                _frameCuaternioF[j] = datosFrameCuaternioF2[j];
                auxdatosFrameCuaternioF2[j] = datosFrameCuaternioF2[j];
            }

            //-
            this.NumFrames2++;
            // Unlike sensor 1, this handler does not update the elapsed-time counters.
            MyFrame2.Add(_frameCuaternioF);
            #endregion

            //-
            #region Check 3D Open
            if (this.Cubo3Dabierto && !c.Cerrado() && c.SensorSeleccionado() == 2)
            {
                // Reordered to (x, y, z, w) with frame index 0 last, as the matrix formulas
                // require.
                quaternion[0] = _frameCuaternioF[1]; //--Y Puede cambiar el eje X o Y
                quaternion[1] = _frameCuaternioF[2]; //-->X Puede cambiar el eje X o Y
                quaternion[2] = _frameCuaternioF[3];
                quaternion[3] = _frameCuaternioF[0];

                // Only the square of this length is used, to scale all nine entries.
                norma = Math.Sqrt((quaternion[0] * quaternion[0]) + (quaternion[1] * quaternion[1])
                + (quaternion[2] * quaternion[2]) + (quaternion[3] * quaternion[3]));

                rotacion[0] = (quaternion[0] * quaternion[0] - quaternion[1] * quaternion[1]
                - quaternion[2] * quaternion[2] + quaternion[3] * quaternion[3]);
                rotacion[1] = (2 * (quaternion[0] * quaternion[1] + quaternion[2] * quaternion[3]));
                rotacion[2] = (2 * (quaternion[0] * quaternion[2] - quaternion[1] * quaternion[3]));

                rotacion[3] = (2 * (quaternion[0] * quaternion[1] - quaternion[2] * quaternion[3]));
                rotacion[4] = (-quaternion[0] * quaternion[0] + quaternion[1] * quaternion[1]
                - quaternion[2] * quaternion[2] + quaternion[3] * quaternion[3]);
                rotacion[5] = (2 * (quaternion[1] * quaternion[2] + quaternion[3] * quaternion[0]));

                rotacion[6] = (2 * (quaternion[0] * quaternion[2] + quaternion[1] * quaternion[3]));
                rotacion[7] = (2 * (quaternion[1] * quaternion[2] - quaternion[3] * quaternion[0]));
                rotacion[8] = (-quaternion[0] * quaternion[0] - quaternion[1] * quaternion[1]
                + quaternion[2] * quaternion[2] + quaternion[3] * quaternion[3]);

                for (int i = 0; i < 9; i++)
                {
                    // Dividing by the squared length removes any scale in the received quaternion
                    // before the points are rotated.
                    rotacion_normalizada[i] = Convert.ToSingle(rotacion[i] / (norma * norma));
                }

                for (int j = 0; j < 8; ++j)
                {
                    // The same eight MyCaja1 points are used for every sensor; only the rotation
                    // differs.
                    aux_cuaF = (Vector3)MyCaja1[j];

                    punto1[0] = aux_cuaF.Y;
                    punto1[1] = aux_cuaF.X;
                    punto1[2] = aux_cuaF.Z;

                    Y = punto1[0] * rotacion_normalizada[0] + punto1[1] * rotacion_normalizada[3] + punto1[2] * rotacion_normalizada[6];
                    X = punto1[0] * rotacion_normalizada[1] + punto1[1] * rotacion_normalizada[4] + punto1[2] * rotacion_normalizada[7];
                    Z = punto1[0] * rotacion_normalizada[2] + punto1[1] * rotacion_normalizada[5] + punto1[2] * rotacion_normalizada[8];

                    // Written only when sensor 2 is selected, replacing whatever another sensor
                    // stored there earlier.
                    MyVertices1[j] = new Vector3(X, Y, Z);
                }
            }
            #endregion       
        }
        //------------------------------------------//
        private void captureDataCuaternioFIMU3(object sender, SerialDataReceivedEventArgs e)
        {
            //-___________________________________________________-//
            try
            {

                //-------------------------//
                while (_serialPort3.BytesToRead < packet_lenghtCuaternioF)
                {
                    //--
                }

                //--
                medidasFrameCuaternioF3.Initialize(); //-->para borrar las anteriores ---//
                // Reached only once the wait above sees packet_lenghtCuaternioF bytes on port 3.
                _serialPort3.Read(medidasFrameCuaternioF3, 0, packet_lenghtCuaternioF);

                //--------------------------//
                datosFrameCuaternioF3[1] = BitConverter.ToSingle(medidasFrameCuaternioF3, 0);
                // Quaternion values are plotted against NumFrames3 before
                // OnFrameReceivedCuaternioFIMU3 increments it; offset 12 fills index 0.
                MyListCuaX3.Add(NumFrames3, datosFrameCuaternioF3[1]);

                datosFrameCuaternioF3[2] = BitConverter.ToSingle(medidasFrameCuaternioF3, 4);
                MyListCuaY3.Add(NumFrames3, datosFrameCuaternioF3[2]);

                datosFrameCuaternioF3[3] = BitConverter.ToSingle(medidasFrameCuaternioF3, 8);
                MyListCuaZ3.Add(NumFrames3, datosFrameCuaternioF3[3]);

                datosFrameCuaternioF3[0] = BitConverter.ToSingle(medidasFrameCuaternioF3, 12);
                MyListCuaW3.Add(NumFrames3, datosFrameCuaternioF3[0]);

                // The ten values from offsets 16 to 52 are kept in datosFrameCuaternioF3 only.
                datosFrameCuaternioF3[4] = BitConverter.ToSingle(medidasFrameCuaternioF3, 16);
                datosFrameCuaternioF3[5] = BitConverter.ToSingle(medidasFrameCuaternioF3, 20);
                datosFrameCuaternioF3[6] = BitConverter.ToSingle(medidasFrameCuaternioF3, 24);

                datosFrameCuaternioF3[7] = BitConverter.ToSingle(medidasFrameCuaternioF3, 28);
                datosFrameCuaternioF3[8] = BitConverter.ToSingle(medidasFrameCuaternioF3, 32);
                datosFrameCuaternioF3[9] = BitConverter.ToSingle(medidasFrameCuaternioF3, 36);

                datosFrameCuaternioF3[10] = BitConverter.ToSingle(medidasFrameCuaternioF3, 40);
                datosFrameCuaternioF3[11] = BitConverter.ToSingle(medidasFrameCuaternioF3, 44);
                datosFrameCuaternioF3[12] = BitConverter.ToSingle(medidasFrameCuaternioF3, 48);

                datosFrameCuaternioF3[13] = BitConverter.ToSingle(medidasFrameCuaternioF3, 52);

                //---
                OnFrameReceivedCuaternioFIMU3(new EventArgs());

            }
            catch
            {
                // An exception on port 3 finishes the capture and resets the controls for a new
                // run.
                MessageBox.Show("ERROR");
                CaptureState = CAPTURE_STATE.Finished;
                //-
                groupBox2.Enabled = true;
                button_Stop.Enabled = false;
                button_STARTNEW.Enabled = true;
                button_Save.Enabled = true;
                //-
                switch (imus)
                {
                    case 1:
                        groupBox4.Enabled = true;
                        break;

                    default:
                        groupBox4.Enabled = false;
                        break;
                }
                //----

                button_STARTNEW.Focus();
                // Graphs are repainted and rescaled after the error.
                this.zedGraphControl_Acc.Invalidate();
                this.zedGraphControl_Acc.AxisChange();
                this.zedGraphControl_Gyr.Invalidate();
                this.zedGraphControl_Gyr.AxisChange();
                this.zedGraphControl_Mag.Invalidate();
                this.zedGraphControl_Mag.AxisChange();
            }
        }

        //------------------------------------------//

        protected virtual void OnFrameReceivedCuaternioFIMU3(EventArgs e)
        {
            // A fresh fourteen-float array, so MyFrame3 keeps a separate copy of every frame.
            float[] _frameCuaternioF = new float[14];
            float[] punto1 = new float[3];
            Vector3 aux_cuaF = new Vector3();
            float Y, X, Z;
            double norma;
            double[] quaternion = new double[4];
            double[] rotacion = new double[9];
            float[] rotacion_normalizada = new float[9];

            //--Si el handler tiene algo añadido FrameReceived se llama el handler[delegate] con los parámetros (sender, args) para comunicar que hay datos
            if (frameReceivedCuaternioFIMU3Handler != null)
            {
                // Subscribers are called before this frame is counted.
                frameReceivedCuaternioFIMU3Handler(this, e);
            }

            //-
            #region Guardamos las Variables
            for (int j = 0; j < 14; j++)
            {
                // The full frame, including the values that are not plotted, is archived and
                // mirrored into auxdatosFrameCuaternioF3.
                _frameCuaternioF[j] = datosFrameCuaternioF3[j];
                auxdatosFrameCuaternioF3[j] = datosFrameCuaternioF3[j];
            }

            //-
            this.NumFrames3++;
            // MyFrame3 receives this frame's array; the short-packet handler for sensor 3 appends
            // its four-float frames to the same list.
            MyFrame3.Add(_frameCuaternioF);
            #endregion

            //-
            #region Check 3D Open
            if (this.Cubo3Dabierto && !c.Cerrado() && c.SensorSeleccionado() == 3)
            {
                // Frame index 0 moves to slot 3 here as well, so the formulas treat it as the
                // scalar part.
                quaternion[0] = _frameCuaternioF[1]; //--Y Puede cambiar el eje X o Y
                quaternion[1] = _frameCuaternioF[2]; //-->X Puede cambiar el eje X o Y
                quaternion[2] = _frameCuaternioF[3];
                quaternion[3] = _frameCuaternioF[0];

                norma = Math.Sqrt((quaternion[0] * quaternion[0]) + (quaternion[1] * quaternion[1])
                + (quaternion[2] * quaternion[2]) + (quaternion[3] * quaternion[3]));

                rotacion[0] = (quaternion[0] * quaternion[0] - quaternion[1] * quaternion[1]
                - quaternion[2] * quaternion[2] + quaternion[3] * quaternion[3]);
                rotacion[1] = (2 * (quaternion[0] * quaternion[1] + quaternion[2] * quaternion[3]));
                rotacion[2] = (2 * (quaternion[0] * quaternion[2] - quaternion[1] * quaternion[3]));

                rotacion[3] = (2 * (quaternion[0] * quaternion[1] - quaternion[2] * quaternion[3]));
                rotacion[4] = (-quaternion[0] * quaternion[0] + quaternion[1] * quaternion[1]
                - quaternion[2] * quaternion[2] + quaternion[3] * quaternion[3]);
                rotacion[5] = (2 * (quaternion[1] * quaternion[2] + quaternion[3] * quaternion[0]));

                rotacion[6] = (2 * (quaternion[0] * quaternion[2] + quaternion[1] * quaternion[3]));
                rotacion[7] = (2 * (quaternion[1] * quaternion[2] - quaternion[3] * quaternion[0]));
                rotacion[8] = (-quaternion[0] * quaternion[0] - quaternion[1] * quaternion[1]
                + quaternion[2] * quaternion[2] + quaternion[3] * quaternion[3]);

                for (int i = 0; i < 9; i++)
                {
                    // After this division the matrix is a rotation even if the sensor's quaternion
                    // has drifted from unit length.
                    rotacion_normalizada[i] = Convert.ToSingle(rotacion[i] / (norma * norma));
                }

                for (int j = 0; j < 8; ++j)
                {
                    // Each MyCaja1 item must unbox to Vector3 for this cast to succeed.
                    aux_cuaF = (Vector3)MyCaja1[j];

                    punto1[0] = aux_cuaF.Y;
                    punto1[1] = aux_cuaF.X;
                    punto1[2] = aux_cuaF.Z;

                    Y = punto1[0] * rotacion_normalizada[0] + punto1[1] * rotacion_normalizada[3] + punto1[2] * rotacion_normalizada[6];
                    X = punto1[0] * rotacion_normalizada[1] + punto1[1] * rotacion_normalizada[4] + punto1[2] * rotacion_normalizada[7];
                    Z = punto1[0] * rotacion_normalizada[2] + punto1[1] * rotacion_normalizada[5] + punto1[2] * rotacion_normalizada[8];

                    // Stored only while sensor 3 is the selected one and the 3D view is open.
                    MyVertices1[j] = new Vector3(X, Y, Z);
                }
            }
            #endregion            
        }
        //------------------------------------------//
        private void captureDataCuaternioFIMU4(object sender, SerialDataReceivedEventArgs e)
        {
            //-___________________________________________________-//
            try
            {

                //-------------------------//
                while (_serialPort4.BytesToRead < packet_lenghtCuaternioF)
                {
                    //--
                }

                //--
                medidasFrameCuaternioF4.Initialize(); //-->para borrar las anteriores ---//
                // The wait above spins until port 4 has packet_lenghtCuaternioF bytes buffered,
                // then this Read takes the packet.
                _serialPort4.Read(medidasFrameCuaternioF4, 0, packet_lenghtCuaternioF);

                //--------------------------//
                datosFrameCuaternioF4[1] = BitConverter.ToSingle(medidasFrameCuaternioF4, 0);
                // Port 4 uses the same layout as the other ports, with values plotted against
                // NumFrames4 before OnFrameReceivedCuaternioFIMU4 raises it.
                MyListCuaX4.Add(NumFrames4, datosFrameCuaternioF4[1]);

                datosFrameCuaternioF4[2] = BitConverter.ToSingle(medidasFrameCuaternioF4, 4);
                MyListCuaY4.Add(NumFrames4, datosFrameCuaternioF4[2]);

                datosFrameCuaternioF4[3] = BitConverter.ToSingle(medidasFrameCuaternioF4, 8);
                MyListCuaZ4.Add(NumFrames4, datosFrameCuaternioF4[3]);

                datosFrameCuaternioF4[0] = BitConverter.ToSingle(medidasFrameCuaternioF4, 12);
                MyListCuaW4.Add(NumFrames4, datosFrameCuaternioF4[0]);

                // Offsets 16 to 52 complete the fourteen-value frame; the buffer must be at least
                // 56 bytes for the last read.
                datosFrameCuaternioF4[4] = BitConverter.ToSingle(medidasFrameCuaternioF4, 16);
                datosFrameCuaternioF4[5] = BitConverter.ToSingle(medidasFrameCuaternioF4, 20);
                datosFrameCuaternioF4[6] = BitConverter.ToSingle(medidasFrameCuaternioF4, 24);

                datosFrameCuaternioF4[7] = BitConverter.ToSingle(medidasFrameCuaternioF4, 28);
                datosFrameCuaternioF4[8] = BitConverter.ToSingle(medidasFrameCuaternioF4, 32);
                datosFrameCuaternioF4[9] = BitConverter.ToSingle(medidasFrameCuaternioF4, 36);

                datosFrameCuaternioF4[10] = BitConverter.ToSingle(medidasFrameCuaternioF4, 40);
                datosFrameCuaternioF4[11] = BitConverter.ToSingle(medidasFrameCuaternioF4, 44);
                datosFrameCuaternioF4[12] = BitConverter.ToSingle(medidasFrameCuaternioF4, 48);

                datosFrameCuaternioF4[13] = BitConverter.ToSingle(medidasFrameCuaternioF4, 52);


                //---
                OnFrameReceivedCuaternioFIMU4(new EventArgs());

            }
            catch
            {
                // Any exception on port 4, including one raised by a frame event subscriber, ends
                // the capture here.
                MessageBox.Show("ERROR");
                CaptureState = CAPTURE_STATE.Finished;
                //-
                groupBox2.Enabled = true;
                // The Stop button is disabled and the Start and Save buttons are enabled again,
                // ready for a new capture.
                button_Stop.Enabled = false;
                button_STARTNEW.Enabled = true;
                button_Save.Enabled = true;
                //-
                switch (imus)
                {
                    // groupBox4 is enabled again only when imus is 1.
                    case 1:
                        groupBox4.Enabled = true;
                        break;

                    default:
                        groupBox4.Enabled = false;
                        break;
                }
                //----

                button_STARTNEW.Focus();
                // The three graphs are repainted and their axes rescaled once the capture has
                // stopped.
                this.zedGraphControl_Acc.Invalidate();
                this.zedGraphControl_Acc.AxisChange();
                this.zedGraphControl_Gyr.Invalidate();
                this.zedGraphControl_Gyr.AxisChange();
                this.zedGraphControl_Mag.Invalidate();
                this.zedGraphControl_Mag.AxisChange();
            }
        }
    }
}
