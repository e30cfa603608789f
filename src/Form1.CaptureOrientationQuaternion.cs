/*
 * Decodes binary frames from the serial ports of sensor units 1 to 4 into float arrays, graph
 * point lists and per-unit frame histories, and drives the live 3D cube from the unit the cube
 * window has selected. Each captureData handler waits until one whole packet is buffered, reads
 * it, decodes 4-byte floats at fixed offsets, adds them to the graph lists keyed by that unit's
 * frame counter, and then calls the unit's OnFrameReceived method. That method notifies
 * subscribers, snapshots the frame, advances the counter and, when the cube shows that unit,
 * rewrites the eight shared MyVertices1 corners from MyCaja1. StartCuaternio4IMU configures and
 * then starts as many units as imus holds, using the quaternion packet length. Any exception in a
 * capture handler shows an error and returns the form to its finished, ready-to-restart state.
 */
namespace EntornoDesarrolloAlgoritmo { 	// Enable to use directives and type/member resolution
// in a named scope
using System; 
using System.Windows.Forms;
using System.IO.Ports;
using OpenTK;

 	/// <summary>
 	/// Class that contains the tool application main function.
 	/// 
 	/// <para> 
 	///  The GUI communicates with the IMU kit to get frames with raw 
 	///  sensored information, data is saved to a returned report file.
 	/// </para>
 	/// </summary>
 	public partial class Form1 : System.Windows.Forms.Form 
 	{ 

//*******************************************************************************************
 		#region Algoritmo IMU 2 

		/// <summary>
 		/// IMU Sensor 2: New data receive notification configuraion function and event handler.
 		/// </summary>

	private void captureDataAlgoritmoIMU2(object sender, SerialDataReceivedEventArgs e)
	{
		// Everything from the wait to the cube update runs inside this try, including
		// OnFrameReceivedAlgoritmoIMU2. A short buffer, a failed port read or an exception thrown
		// by a subscriber therefore all end in the same catch, which ends the capture.
		try
		{
			// Spins without sleeping until the port buffer holds at least one full packet. The
			// Read below then takes exactly packet_lenghtAlgoritmo bytes, and any surplus bytes
			// stay buffered for the next event.
			do
			{

			} while (_serialPort2.BytesToRead < packet_lenghtAlgoritmo);


			medidasFrameAlgoritmo2.Initialize();
			// Fills the reused buffer from index 0. The decoding below reads bytes 0 to 75, so a
			// packet length under 76 makes BitConverter throw, which lands in the catch.
			_serialPort2.Read(medidasFrameAlgoritmo2, 0, packet_lenghtAlgoritmo);

			// Slots 0 to 8 hold the nine sensor floats in packet order, 4 bytes apart. Each value
			// is plotted at x = NumFrames2 before the counter is incremented, so one frame's
			// points share one x.
			datosFrameAlgoritmo2[0] = BitConverter.ToSingle(medidasFrameAlgoritmo2, 0);			// Acc - X
			MyListAccX2.Add(NumFrames2, datosFrameAlgoritmo2[0]);
			datosFrameAlgoritmo2[1] = BitConverter.ToSingle(medidasFrameAlgoritmo2, 4);			// Acc - Y
			MyListAccY2.Add(NumFrames2, datosFrameAlgoritmo2[1]);
			datosFrameAlgoritmo2[2] = BitConverter.ToSingle(medidasFrameAlgoritmo2, 8);			// Acc - Z
			MyListAccZ2.Add(NumFrames2, datosFrameAlgoritmo2[2]);

			datosFrameAlgoritmo2[3] = BitConverter.ToSingle(medidasFrameAlgoritmo2, 12);			// Gyr - X
			MyListGyrX2.Add(NumFrames2, datosFrameAlgoritmo2[3]);
			datosFrameAlgoritmo2[4] = BitConverter.ToSingle(medidasFrameAlgoritmo2, 16);			// Gyr - Y
			MyListGyrY2.Add(NumFrames2, datosFrameAlgoritmo2[4]);
			datosFrameAlgoritmo2[5] = BitConverter.ToSingle(medidasFrameAlgoritmo2, 20);			// Gyr - Z
			MyListGyrZ2.Add(NumFrames2, datosFrameAlgoritmo2[5]);

			datosFrameAlgoritmo2[6] = BitConverter.ToSingle(medidasFrameAlgoritmo2, 24);			// Mag - X
			MyListMagX2.Add(NumFrames2, datosFrameAlgoritmo2[6]);
			datosFrameAlgoritmo2[7] = BitConverter.ToSingle(medidasFrameAlgoritmo2, 28);			// Mag - Y
			MyListMagY2.Add(NumFrames2, datosFrameAlgoritmo2[7]);
			datosFrameAlgoritmo2[8] = BitConverter.ToSingle(medidasFrameAlgoritmo2, 32);			// Mag - Z
			MyListMagZ2.Add(NumFrames2, datosFrameAlgoritmo2[8]);

			// Temperature sits at byte 36, between the magnetometer block and the matrix block. It
			// is kept out of the array here, which is why the matrix entries start at slot 9 while
			// their bytes start at offset 40.
			Temp2 = BitConverter.ToSingle(medidasFrameAlgoritmo2, 36);						    // Temperature

            // The nine floats at offsets 40 to 72 go to slots 9 to 17 in the packet's order, which
            // the labels give column by column (R11, R21, R31, then R12 and so on). None of them
            // is plotted.
            datosFrameAlgoritmo2[9] = BitConverter.ToSingle(medidasFrameAlgoritmo2, 40);			// R11
            datosFrameAlgoritmo2[10] = BitConverter.ToSingle(medidasFrameAlgoritmo2, 44);           // R21
            datosFrameAlgoritmo2[11] = BitConverter.ToSingle(medidasFrameAlgoritmo2, 48);           // R31
            datosFrameAlgoritmo2[12] = BitConverter.ToSingle(medidasFrameAlgoritmo2, 52);           // R12
            datosFrameAlgoritmo2[13] = BitConverter.ToSingle(medidasFrameAlgoritmo2, 56);           // R22
            datosFrameAlgoritmo2[14] = BitConverter.ToSingle(medidasFrameAlgoritmo2, 60);           // R32
            datosFrameAlgoritmo2[15] = BitConverter.ToSingle(medidasFrameAlgoritmo2, 64);           // R13
            datosFrameAlgoritmo2[16] = BitConverter.ToSingle(medidasFrameAlgoritmo2, 68);           // R23
            datosFrameAlgoritmo2[17] = BitConverter.ToSingle(medidasFrameAlgoritmo2, 72);           // R33

            // Temperature is appended last, at slot 18. For example, bytes 36 to 39 end up in slot
            // 18, while bytes 40 to 43 end up in slot 9.
            datosFrameAlgoritmo2[18] = Temp2;

            // Notify to all who want to know that a frame is ready.
			OnFrameReceivedAlgoritmoIMU2(new EventArgs());
		}
		catch
		{
            // Error path. It marks the capture Finished, re-enables the start, save and group-box
            // controls, and disables Stop, leaving the form as after a normal stop.
            MessageBox.Show("ERROR");

			CaptureState = CAPTURE_STATE.Finished;
			groupBox2.Enabled = true;
			button_Stop.Enabled = false;
			button_STARTNEW.Enabled = true;
			button_Save.Enabled = true;

			// groupBox4 is enabled again only for a single-unit session. With 2 to 4 units, it
			// stays disabled.
			if (imus == 1)
			{
				groupBox4.Enabled = true;
			}
			else
			{
				groupBox4.Enabled = false;
			}

			button_STARTNEW.Focus();

			// Forzar repintado
			zedGraphControl_Acc.Invalidate();
			// Each graph gets AxisChange after Invalidate so that its axes are rescaled to the
			// points collected before the failure.
			zedGraphControl_Acc.AxisChange();
			zedGraphControl_Gyr.Invalidate();
			zedGraphControl_Gyr.AxisChange();
			zedGraphControl_Mag.Invalidate();
			zedGraphControl_Mag.AxisChange();
		}
	}		

		/// <summary>
 		/// IMU Sensor 2: Function to send new data frame notification to all our subscribers.
 		/// </summary>
		/// <param name="e">
 		/// Asociated event arguments.
 		/// </param>
		protected virtual void OnFrameReceivedAlgoritmoIMU2(EventArgs e)
		{
			// A new 19-float array is used per frame, because MyFrame2 stores the reference.
			// Adding datosFrameAlgoritmo2 itself would make every stored frame show the latest
			// values.
			float[] DatosAux = new float[19];
            float[] vector = new float[3];

			// Subscribers run before the copy and the counter increment. At this point they see
			// the decoded datosFrameAlgoritmo2, the old NumFrames2, and a MyFrame2 that does not
			// yet hold this frame.
			if (frameReceivedAlgoritmoIMU2Handler != null)
				frameReceivedAlgoritmoIMU2Handler(this, e);

            Vector3 pos = new Vector3();

			//aux

			for (int i = 0; i < 19; i++)
			{
				DatosAux[i] = datosFrameAlgoritmo2[i];
				auxdatosFrameAlgoritmo2[i] = datosFrameAlgoritmo2[i];
			}


			// The counter is incremented after the plot points were added at its old value. Frames
			// are therefore numbered from the counter's starting value upward, one per packet.
			NumFrames2++;
			// MyFrame2 grows by one 19-float array per frame, so its count stays equal to the
			// number of frames decoded since it was last cleared.
			MyFrame2.Add(DatosAux);
			// Cubo en vivo en 3D:
            if (Cubo3Dabierto && !c.Cerrado() && c.SensorSeleccionado() == 2)
            {
                // Only runs when the cube window is open and has unit 2 selected. MyVertices1 is
                // shared by all units, so this check keeps one unit writing the corners at a time.
                float SumaY2, SumaX2, SumaZ2;
                // Transforms the eight corners of MyCaja1. Each corner is read as a Vector3, and
                // the result replaces the same index in MyVertices1.
                for (int i = 0; i < 8; i++)
                {
                    pos = (Vector3)MyCaja1[i];
                    // X and Y are swapped on input and swapped back when the Vector3 is built.
                    vector[0] = pos.Y;
                    vector[1] = pos.X;
                    vector[2] = pos.Z;

                    // The three frame columns used are entries (0,3,6), (1,4,7) and (2,5,8), which
                    // are the first nine slots and not the matrix slots 9 to 17. If those slots
                    // held 1,0,0,0,1,0,0,0,1, SumaY would be pos.Y, SumaX pos.X and SumaZ pos.Z,
                    // and the corner would stay put.
                    SumaY2 = vector[0] * DatosAux[0] + vector[1] * DatosAux[3] + vector[2] * DatosAux[6];
                    SumaX2 = vector[0] * DatosAux[1] + vector[1] * DatosAux[4] + vector[2] * DatosAux[7];
                    SumaZ2 = vector[0] * DatosAux[2] + vector[1] * DatosAux[5] + vector[2] * DatosAux[8];

                    // SumaX and SumaY were computed from the swapped inputs. Putting them back in
                    // X, Y order gives a corner in the same axis order as MyCaja1.
                    MyVertices1[i] = new Vector3(SumaX2, SumaY2, SumaZ2);
                }
            }

		}		

 		#endregion

//*******************************************************************************************
 		#region Algoritmo IMU 3 

		/// <summary>
 		/// IMU Sensor 3: New data receive notification configuraion function and event handler.
 		/// </summary>

	private void captureDataAlgoritmoIMU3(object sender, SerialDataReceivedEventArgs e)
	{
		// Same flow as unit 2 on the third port. Exceptions from the read, the decoding or the
		// subscribers all reach the catch below.
		try
		{
			// Busy-waits on _serialPort3 until packet_lenghtAlgoritmo bytes are available, so Read
			// never returns a partial frame here.
			do
			{
			} while (_serialPort3.BytesToRead < packet_lenghtAlgoritmo);

			medidasFrameAlgoritmo3.Initialize();
			_serialPort3.Read(medidasFrameAlgoritmo3, 0, packet_lenghtAlgoritmo);

			datosFrameAlgoritmo3[0] = BitConverter.ToSingle(medidasFrameAlgoritmo3, 0);			// Acc - X
			MyListAccX3.Add(NumFrames3, datosFrameAlgoritmo3[0]);
			datosFrameAlgoritmo3[1] = BitConverter.ToSingle(medidasFrameAlgoritmo3, 4);			// Acc - Y
			MyListAccY3.Add(NumFrames3, datosFrameAlgoritmo3[1]);
			datosFrameAlgoritmo3[2] = BitConverter.ToSingle(medidasFrameAlgoritmo3, 8);			// Acc - Z
			MyListAccZ3.Add(NumFrames3, datosFrameAlgoritmo3[2]);

			datosFrameAlgoritmo3[3] = BitConverter.ToSingle(medidasFrameAlgoritmo3, 12);			// Gyr - X
			MyListGyrX3.Add(NumFrames3, datosFrameAlgoritmo3[3]);
			datosFrameAlgoritmo3[4] = BitConverter.ToSingle(medidasFrameAlgoritmo3, 16);			// Gyr - Y
			MyListGyrY3.Add(NumFrames3, datosFrameAlgoritmo3[4]);
			datosFrameAlgoritmo3[5] = BitConverter.ToSingle(medidasFrameAlgoritmo3, 20);			// Gyr - Z
			MyListGyrZ3.Add(NumFrames3, datosFrameAlgoritmo3[5]);

			datosFrameAlgoritmo3[6] = BitConverter.ToSingle(medidasFrameAlgoritmo3, 24);			// Mag - X
			MyListMagX3.Add(NumFrames3, datosFrameAlgoritmo3[6]);
			datosFrameAlgoritmo3[7] = BitConverter.ToSingle(medidasFrameAlgoritmo3, 28);			// Mag - Y
			MyListMagY3.Add(NumFrames3, datosFrameAlgoritmo3[7]);
			datosFrameAlgoritmo3[8] = BitConverter.ToSingle(medidasFrameAlgoritmo3, 32);			// Mag - Z
			MyListMagZ3.Add(NumFrames3, datosFrameAlgoritmo3[8]);

			// As for unit 2, temperature is read from byte 36 into Temp3 and only stored in the
			// array after the matrix block.
			Temp3 = BitConverter.ToSingle(medidasFrameAlgoritmo3, 36);						    // Temperature

            datosFrameAlgoritmo3[9] = BitConverter.ToSingle(medidasFrameAlgoritmo3, 40);			// R11
            datosFrameAlgoritmo3[10] = BitConverter.ToSingle(medidasFrameAlgoritmo3, 44);           // R21
            datosFrameAlgoritmo3[11] = BitConverter.ToSingle(medidasFrameAlgoritmo3, 48);           // R31
            datosFrameAlgoritmo3[12] = BitConverter.ToSingle(medidasFrameAlgoritmo3, 52);           // R12
            datosFrameAlgoritmo3[13] = BitConverter.ToSingle(medidasFrameAlgoritmo3, 56);           // R22
            datosFrameAlgoritmo3[14] = BitConverter.ToSingle(medidasFrameAlgoritmo3, 60);           // R32
            datosFrameAlgoritmo3[15] = BitConverter.ToSingle(medidasFrameAlgoritmo3, 64);           // R13
            datosFrameAlgoritmo3[16] = BitConverter.ToSingle(medidasFrameAlgoritmo3, 68);           // R23
            datosFrameAlgoritmo3[17] = BitConverter.ToSingle(medidasFrameAlgoritmo3, 72);           // R33

            // Slot 18 takes the temperature, giving the 19-float layout that
            // OnFrameReceivedAlgoritmoIMU3 copies in full.
            datosFrameAlgoritmo3[18] = Temp3;

            // Notify to all who want to know that a frame is ready.
			OnFrameReceivedAlgoritmoIMU3(new EventArgs());
		}
		catch
		{
            MessageBox.Show("ERROR");

			// Ends the capture for the whole form, not only for unit 3. CaptureState and the
			// buttons are shared by every unit.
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

			// Forzar repintado
			zedGraphControl_Acc.Invalidate();
			zedGraphControl_Acc.AxisChange();
			zedGraphControl_Gyr.Invalidate();
			zedGraphControl_Gyr.AxisChange();
			zedGraphControl_Mag.Invalidate();
			zedGraphControl_Mag.AxisChange();
		}
	}

		/// <summary>
 		/// IMU Sensor 3: Function to send new data frame notification to all our subscribers.
 		/// </summary>
		/// <param name="e">
 		/// Asociated event arguments.
 		/// </param>
		protected virtual void OnFrameReceivedAlgoritmoIMU3(EventArgs e)
		{
			float[] DatosAux = new float[19];
            float[] vector = new float[3];

			if (frameReceivedAlgoritmoIMU3Handler != null)
				frameReceivedAlgoritmoIMU3Handler(this, e);

            Vector3 pos = new Vector3();

			//aux

			for (int i = 0; i < 19; i++)
			{
				// Fills both the per-frame snapshot and auxdatosFrameAlgoritmo3 with all 19
				// values. The aux array is overwritten on each frame, while DatosAux is kept in
				// MyFrame3.
				DatosAux[i] = datosFrameAlgoritmo3[i];
				auxdatosFrameAlgoritmo3[i] = datosFrameAlgoritmo3[i];
			}

			// NumFrames3 counts only unit 3's frames, so each unit's graph x-axis advances
			// independently of the others.
			NumFrames3++;
			MyFrame3.Add(DatosAux);

			// Cubo en vivo en 3D:
            if (Cubo3Dabierto && !c.Cerrado() && c.SensorSeleccionado() == 3)
            {
                float SumaY3, SumaX3, SumaZ3;
                for (int i = 0; i < 8; i++)
                {
                    pos = (Vector3)MyCaja1[i];
                    vector[0] = pos.Y;
                    vector[1] = pos.X;
                    vector[2] = pos.Z;

                    // Same weighting as unit 2: vertex components taken in Y, X, Z order times
                    // frame entries 0 to 8, with the results reassembled as (SumaX, SumaY, SumaZ).
                    SumaY3 = vector[0] * DatosAux[0] + vector[1] * DatosAux[3] + vector[2] * DatosAux[6];
                    SumaX3 = vector[0] * DatosAux[1] + vector[1] * DatosAux[4] + vector[2] * DatosAux[7];
                    SumaZ3 = vector[0] * DatosAux[2] + vector[1] * DatosAux[5] + vector[2] * DatosAux[8];

                    MyVertices1[i] = new Vector3(SumaX3, SumaY3, SumaZ3);
                }
            }

		}		

 		#endregion

//*******************************************************************************************
 		#region Algoritmo IMU 4

		/// <summary>
 		/// IMU Sensor 4: New data receive notification configuraion function and event handler.
 		/// </summary>

	private void captureDataAlgoritmoIMU4(object sender, SerialDataReceivedEventArgs e)
	{
		// Unit 4 handler. It follows the unit 2 and 3 pattern on _serialPort4, with the same catch
		// that finishes the capture.
		try
		{
			// Waits for a full packet before reading. Without this, Read could return fewer than
			// packet_lenghtAlgoritmo bytes and the offsets below would decode bytes left over from
			// the previous frame.
			do
			{

			} while (_serialPort4.BytesToRead < packet_lenghtAlgoritmo);

			medidasFrameAlgoritmo4.Initialize();
			_serialPort4.Read(medidasFrameAlgoritmo4, 0, packet_lenghtAlgoritmo);

			datosFrameAlgoritmo4[0] = BitConverter.ToSingle(medidasFrameAlgoritmo4, 0);			// Acc - X
			MyListAccX4.Add(NumFrames4, datosFrameAlgoritmo4[0]);
			datosFrameAlgoritmo4[1] = BitConverter.ToSingle(medidasFrameAlgoritmo4, 4);			// Acc - Y
			MyListAccY4.Add(NumFrames4, datosFrameAlgoritmo4[1]);
			datosFrameAlgoritmo4[2] = BitConverter.ToSingle(medidasFrameAlgoritmo4, 8);			// Acc - Z
			MyListAccZ4.Add(NumFrames4, datosFrameAlgoritmo4[2]);

			datosFrameAlgoritmo4[3] = BitConverter.ToSingle(medidasFrameAlgoritmo4, 12);			// Gyr - X
			MyListGyrX4.Add(NumFrames4, datosFrameAlgoritmo4[3]);
			datosFrameAlgoritmo4[4] = BitConverter.ToSingle(medidasFrameAlgoritmo4, 16);			// Gyr - Y
			MyListGyrY4.Add(NumFrames4, datosFrameAlgoritmo4[4]);
			datosFrameAlgoritmo4[5] = BitConverter.ToSingle(medidasFrameAlgoritmo4, 20);			// Gyr - Z
			MyListGyrZ4.Add(NumFrames4, datosFrameAlgoritmo4[5]);

			datosFrameAlgoritmo4[6] = BitConverter.ToSingle(medidasFrameAlgoritmo4, 24);			// Mag - X
			MyListMagX4.Add(NumFrames4, datosFrameAlgoritmo4[6]);
			datosFrameAlgoritmo4[7] = BitConverter.ToSingle(medidasFrameAlgoritmo4, 28);			// Mag - Y
			MyListMagY4.Add(NumFrames4, datosFrameAlgoritmo4[7]);
			datosFrameAlgoritmo4[8] = BitConverter.ToSingle(medidasFrameAlgoritmo4, 32);			// Mag - Z
			MyListMagZ4.Add(NumFrames4, datosFrameAlgoritmo4[8]);

			// Byte 36 is the temperature for unit 4 as well, held in Temp4 until the matrix floats
			// at 40 to 72 are stored.
			Temp4 = BitConverter.ToSingle(medidasFrameAlgoritmo4, 36);							// Temp

            datosFrameAlgoritmo4[9] = BitConverter.ToSingle(medidasFrameAlgoritmo4, 40);			// R11
            datosFrameAlgoritmo4[10] = BitConverter.ToSingle(medidasFrameAlgoritmo4, 44);           // R21
            datosFrameAlgoritmo4[11] = BitConverter.ToSingle(medidasFrameAlgoritmo4, 48);           // R31
            datosFrameAlgoritmo4[12] = BitConverter.ToSingle(medidasFrameAlgoritmo4, 52);           // R12
            datosFrameAlgoritmo4[13] = BitConverter.ToSingle(medidasFrameAlgoritmo4, 56);           // R22
            datosFrameAlgoritmo4[14] = BitConverter.ToSingle(medidasFrameAlgoritmo4, 60);           // R32
            datosFrameAlgoritmo4[15] = BitConverter.ToSingle(medidasFrameAlgoritmo4, 64);           // R13
            datosFrameAlgoritmo4[16] = BitConverter.ToSingle(medidasFrameAlgoritmo4, 68);           // R23
            datosFrameAlgoritmo4[17] = BitConverter.ToSingle(medidasFrameAlgoritmo4, 72);           // R33
            
            // Completes the 19-slot frame: slots 0 to 8 sensors, 9 to 17 the nine floats from 40
            // to 72, and 18 temperature.
            datosFrameAlgoritmo4[18] = Temp4;

			// Notify to all who want to know that a frame is ready.
			OnFrameReceivedAlgoritmoIMU4(new EventArgs());
		}
		catch
		{
            MessageBox.Show("ERROR");

			CaptureState = CAPTURE_STATE.Finished;
			groupBox2.Enabled = true;
			button_Stop.Enabled = false;
			button_STARTNEW.Enabled = true;
			button_Save.Enabled = true;

			// As in the other handlers, only a one-unit session gets groupBox4 back. A failure on
			// unit 4 can only happen with imus set to 4 through StartCuaternio4IMU's case list.
			if (imus == 1)
			{
				groupBox4.Enabled = true;
			}
			else
			{
				groupBox4.Enabled = false;
			}

			button_STARTNEW.Focus();

			// Forzar repintado
			zedGraphControl_Acc.Invalidate();
			zedGraphControl_Acc.AxisChange();
			zedGraphControl_Gyr.Invalidate();
			zedGraphControl_Gyr.AxisChange();
			zedGraphControl_Mag.Invalidate();
			zedGraphControl_Mag.AxisChange();
		}
	}		

		/// <summary>
 		/// IMU Sensor 4: Function to send new data frame notification to all our subscribers.
 		/// </summary>
		/// <param name="e">
 		/// Asociated event arguments.
 		/// </param>
		protected virtual void OnFrameReceivedAlgoritmoIMU4(EventArgs e)
		{
			float[] DatosAux = new float[19];
            float[] vector = new float[3];

			// Notification happens before MyFrame4 receives this frame and before NumFrames4
			// moves. A subscriber that reads the counter sees this frame's plot x value.
			if (frameReceivedAlgoritmoIMU4Handler != null)
				frameReceivedAlgoritmoIMU4Handler(this, e);

            Vector3 pos = new Vector3();

			//aux

			for (int i = 0; i < 19; i++)
			{
				DatosAux[i] = datosFrameAlgoritmo4[i];
				auxdatosFrameAlgoritmo4[i] = datosFrameAlgoritmo4[i];
			}


			// The increment follows the plotting in captureDataAlgoritmoIMU4. With a counter at 0,
			// the first frame is plotted at x = 0 and the counter becomes 1.
			NumFrames4++;
			MyFrame4.Add(DatosAux);
			
            // Cubo en vivo en 3D:
            if (Cubo3Dabierto && !c.Cerrado() && c.SensorSeleccionado() == 4)
            {
                float SumaY4, SumaX4, SumaZ4;
                for (int i = 0; i < 8; i++)
                {
                    pos = (Vector3)MyCaja1[i];
                    vector[0] = pos.Y;
                    vector[1] = pos.X;
                    vector[2] = pos.Z;

                    // Each corner is multiplied by the 3x3 arrangement of frame entries 0 to 8,
                    // with the vertex taken as (Y, X, Z). The result overwrites MyVertices1 at the
                    // same corner index.
                    SumaY4 = vector[0] * DatosAux[0] + vector[1] * DatosAux[3] + vector[2] * DatosAux[6];
                    SumaX4 = vector[0] * DatosAux[1] + vector[1] * DatosAux[4] + vector[2] * DatosAux[7];
                    SumaZ4 = vector[0] * DatosAux[2] + vector[1] * DatosAux[5] + vector[2] * DatosAux[8];

                    MyVertices1[i] = new Vector3(SumaX4, SumaY4, SumaZ4);
                }
            }

		}		

 		#endregion

 		#region Data Frame Capture functions

// CUATERNIO

        /// <summary>
        /// Funcion que activa las captura de datos.
        /// </summary>
        public FUNCTION_RESULT StartCuaternio4IMU()
        {
            // Starts quaternion capture. It always returns FunctionOK or FunctionAbort, never
            // throws, and sets InProccess only on the success path.
            byte packet_type;

            try
            {
                // The packet type byte sent to every unit. It is identical for all of them, so
                // each one is asked for the same frame kind.
                packet_type = 65;

                // imus selects how many units are used, always starting from unit 1. For imus = 3,
                // units 1, 2 and 3 are configured and started. A value outside 1 to 4 matches no
                // case, yet still reaches the InProccess state and returns OK.
                switch (imus)
                {
                    case 1:
                        //Config
                        ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));
                        //Frame
                        StartIMU1(packet_type, packet_lenghtCuaternio);
                        break;
                    case 2:
                        // Every selected unit is configured with the frequency before any of them
                        // is started, so no unit streams while another still has its old setting.
                        ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));
                        ConfigIMU2(Convert.ToByte(numericUpDown_Frec.Value));
                        //Frame
                        StartIMU1(packet_type, packet_lenghtCuaternio);
                        StartIMU2(packet_type, packet_lenghtCuaternio);
                        break;
                    case 3:
                        ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));
                        ConfigIMU2(Convert.ToByte(numericUpDown_Frec.Value));
                        ConfigIMU3(Convert.ToByte(numericUpDown_Frec.Value));
                        //Frame
                        StartIMU1(packet_type, packet_lenghtCuaternio);
                        StartIMU2(packet_type, packet_lenghtCuaternio);
                        StartIMU3(packet_type, packet_lenghtCuaternio);
                        break;
                    case 4:
                        // Convert.ToByte rounds the decimal frequency and throws if it is outside
                        // 0 to 255. Such a throw goes to the catch, which returns FunctionAbort
                        // before CaptureState changes.
                        ConfigIMU1(Convert.ToByte(numericUpDown_Frec.Value));
                        ConfigIMU2(Convert.ToByte(numericUpDown_Frec.Value));
                        ConfigIMU3(Convert.ToByte(numericUpDown_Frec.Value));
                        ConfigIMU4(Convert.ToByte(numericUpDown_Frec.Value));
                        //Frame
                        StartIMU1(packet_type, packet_lenghtCuaternio);
                        StartIMU2(packet_type, packet_lenghtCuaternio);
                        StartIMU3(packet_type, packet_lenghtCuaternio);
                        StartIMU4(packet_type, packet_lenghtCuaternio);
                        break;
                }

                // Reached only after every Config and Start call for the chosen count has returned
                // without an exception.
                CaptureState = CAPTURE_STATE.InProccess;
                return FUNCTION_RESULT.FunctionOK;
            }
            catch
            {
                // Any exception from conversion, configuration or start is reported as
                // FunctionAbort. Units already started before the failure are left as they are.
                return FUNCTION_RESULT.FunctionAbort;
            }
        }

//*******************************************************************************************
        #region Cuaternio IMU 1

        /// <summary>
        /// IMU Sensor 1: New data receive notification configuraion function and event handler.
        /// </summary>
        private void captureDataCuaternioIMU1(object sender, SerialDataReceivedEventArgs e)
        {
            // Quaternion handler for unit 1. It decodes four floats and then calls
            // OnFrameReceivedCuaternioIMU1, which also advances the elapsed-time counters.
            try
            {
                // Cleared on every unit 1 frame, before the wait for data.
                iniciales = false;
                do
                {
                } while (_serialPort.BytesToRead < packet_lenghtCuaternio);


                medidasFrameCuaternio.Initialize();
                // The decoding below reads bytes 0 to 15, so packet_lenghtCuaternio must be at
                // least 16 or BitConverter throws into the catch.
                _serialPort.Read(medidasFrameCuaternio, 0, packet_lenghtCuaternio);

                // The packet carries X, Y, Z, W at offsets 0, 4, 8, 12. The array stores W first,
                // so X goes to slot 1, Y to 2 and Z to 3.
                datosFrameCuaternio[1] = BitConverter.ToSingle(medidasFrameCuaternio, 0);           // Cua - X
                MyListCuaX1.Add(NumFrames, datosFrameCuaternio[1]);
                datosFrameCuaternio[2] = BitConverter.ToSingle(medidasFrameCuaternio, 4);           // Cua - Y
                MyListCuaY1.Add(NumFrames, datosFrameCuaternio[2]);
                datosFrameCuaternio[3] = BitConverter.ToSingle(medidasFrameCuaternio, 8);           // Cua - Z
                MyListCuaZ1.Add(NumFrames, datosFrameCuaternio[3]);
                // W, the last float in the packet, is stored at slot 0. This [W, X, Y, Z] order is
                // what the cube code reverses when it builds qn.
                datosFrameCuaternio[0] = BitConverter.ToSingle(medidasFrameCuaternio, 12);           // Cua - W
                MyListCuaW1.Add(NumFrames, datosFrameCuaternio[0]);

                // Notify to all who want to know that a frame is ready.
                OnFrameReceivedCuaternioIMU1(new EventArgs());
            }
            catch
            {
                // Same failure path as the other handlers. It shows an error, marks the capture
                // Finished and restores the start and save controls.
                MessageBox.Show("ERROR");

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

                // Forzar repintado
                zedGraphControl_Acc.Invalidate();
                zedGraphControl_Acc.AxisChange();
                zedGraphControl_Gyr.Invalidate();
                zedGraphControl_Gyr.AxisChange();
                zedGraphControl_Mag.Invalidate();
                zedGraphControl_Mag.AxisChange();
            }
        }

        /// <summary>
        /// IMU Sensor 1: Function to send new data frame notification to all our subscribers.
        /// </summary>
        /// <param name="e">
        /// Asociated event arguments.
        /// </param>
        protected virtual void OnFrameReceivedCuaternioIMU1(EventArgs e)
        {
            // Handles a quaternion frame from unit 1. Of the quaternion handlers, only this one
            // advances the capture clock.
            float[] DatosAux = new float[4];
            // The arrays below are fresh per call. DatosAux must be, because MyFrame keeps its
            // reference.
            float[] vector = new float[3];
            double SumaY, SumaX, SumaZ;
            Vector3 pos = new Vector3();
            double r;
            // qn will hold the quaternion as [x, y, z, w]. xx holds the unnormalised 3x3 rotation
            // entries, and Rxx holds them divided by the squared norm.
            double[] qn = { 0, 0, 0, 0 };
            double[] xx = { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
            float[] Rxx = { 0, 0, 0, 0, 0, 0, 0, 0, 0 };

            // Capturing frame 
            if (frameReceivedCuaternioIMU1Handler != null)
                frameReceivedCuaternioIMU1Handler(this, e);

            //aux

            for (int m = 0; m < 4; m++)
            {
                // Copies [W, X, Y, Z] into the stored snapshot and into auxdatosFrameCuaternio,
                // which is overwritten each frame.
                DatosAux[m] = datosFrameCuaternio[m];
                auxdatosFrameCuaternio[m] = datosFrameCuaternio[m];
            }


            // NumFrames moves after subscribers ran and after the lists were plotted at its old
            // value.
            NumFrames++;
            MyFrame.Add(DatosAux);

            #region tiempo

            // CAlculo del tiempo
            if (NumFrames % numericUpDown_Frec.Value == 0)
                SSAux++;
            // Carries 60 seconds into one minute. The check follows the increment, so SSAux shows
            // 0 to 59.
            if (SSAux == 60)
            {
                SSAux = 0;
                MMAux++;
            }
            // Carries 60 minutes into one hour. HHAux has no upper limit.
            if (MMAux == 60)
            {
                MMAux = 0;
                HHAux++;
            }
            #endregion

            // Cubo en vivo en 3D:
            if (Cubo3Dabierto && !c.Cerrado() && c.SensorSeleccionado() == 1)
            {
                // Reorders the stored [W, X, Y, Z] into [x, y, z, w]. With w last, the formulas
                // below read in the usual x, y, z, w form.
                qn[0] = DatosAux[1];
                qn[1] = DatosAux[2];
                qn[2] = DatosAux[3];
                qn[3] = DatosAux[0];

                // r is the quaternion's norm. Dividing by r squared later makes the matrix a pure
                // rotation even when the quaternion is not unit length: q = (0, 0, 0, 2) gives r =
                // 2, xx[0] = 4, and Rxx[0] = 4 / 4 = 1.
                r = Math.Sqrt(qn[0] * qn[0] + qn[1] * qn[1] + qn[2] * qn[2] + qn[3] * qn[3]);

                // Standard quaternion-to-rotation-matrix entries, stored row by row in xx[0] to
                // xx[8]. The identity quaternion (0, 0, 0, 1) gives 1, 0, 0, 0, 1, 0, 0, 0, 1.
                xx[0] = qn[0] * qn[0] - qn[1] * qn[1] - qn[2] * qn[2] + qn[3] * qn[3];
                xx[1] = 2 * (qn[0] * qn[1] + qn[2] * qn[3]);
                xx[2] = 2 * (qn[0] * qn[2] - qn[1] * qn[3]);
                xx[3] = 2 * (qn[0] * qn[1] - qn[2] * qn[3]);
                xx[4] = -qn[0] * qn[0] + qn[1] * qn[1] - qn[2] * qn[2] + qn[3] * qn[3];
                xx[5] = 2 * (qn[1] * qn[2] + qn[3] * qn[0]);
                xx[6] = 2 * (qn[0] * qn[2] + qn[1] * qn[3]);
                xx[7] = 2 * (qn[1] * qn[2] - qn[3] * qn[0]);
                xx[8] = -qn[0] * qn[0] - qn[1] * qn[1] + qn[2] * qn[2] + qn[3] * qn[3];

                for (int m = 0; m < 9; m++)
                {
                    // Normalises each entry to float. For an all-zero quaternion, r is 0 and every
                    // entry is 0/0, which makes all of Rxx NaN, and those NaNs carry through to
                    // the vertices.
                    Rxx[m] = Convert.ToSingle((xx[m] / (r * r)));
                }

                // Rotates each of the eight cube corners from MyCaja1 and writes the result into
                // the shared MyVertices1 at the same index.
                for (int m = 0; m < 8; m++)
                {
                    pos = (Vector3)MyCaja1[m];

                    vector[0] = pos.Y;
                    vector[1] = pos.X;
                    vector[2] = pos.Z;

                    // The vertex, taken as (Y, X, Z), is multiplied by the columns of Rxx.
                    // Example: a 90-degree turn about z, q = (0, 0, 0.7071, 0.7071), gives xx[1] =
                    // 1, xx[3] = -1 and xx[8] = 1. SumaY becomes -X, SumaX becomes Y and SumaZ
                    // becomes Z, so corner (1, 0, 0) becomes (0, -1, 0).
                    SumaY = (double)vector[0] * Rxx[0] + (double)vector[1] * Rxx[3] + (double)vector[2] * Rxx[6];
                    SumaX = (double)vector[0] * Rxx[1] + (double)vector[1] * Rxx[4] + (double)vector[2] * Rxx[7];
                    SumaZ = (double)vector[0] * Rxx[2] + (double)vector[1] * Rxx[5] + (double)vector[2] * Rxx[8];

                    // The doubles are narrowed back to float for the Vector3, with X and Y
                    // restored to their usual places.
                    MyVertices1[m] = new Vector3((float)SumaX, (float)SumaY, (float)SumaZ);
                }
            }
        }

        #endregion

//*******************************************************************************************
        #region Cuaternio IMU 2

        /// <summary>
        /// IMU Sensor 2: New data receive notification configuraion function and event handler.
        /// </summary>

        private void captureDataCuaternioIMU2(object sender, SerialDataReceivedEventArgs e)
        {
            // Unit 2 quaternion handler on _serialPort2. Its time counters are not touched here.
            // Only NumFrames2 and the unit 2 lists change.
            try
            {
                // Waits until packet_lenghtCuaternio bytes are buffered, so the four floats come
                // from a single packet.
                do
                {

                } while (_serialPort2.BytesToRead < packet_lenghtCuaternio);

                medidasFrameCuaternio2.Initialize();
                _serialPort2.Read(medidasFrameCuaternio2, 0, packet_lenghtCuaternio);

                // Same reordering as unit 1: X, Y, Z from offsets 0, 4, 8 go to slots 1 to 3, and
                // each is plotted at x = NumFrames2.
                datosFrameCuaternio2[1] = BitConverter.ToSingle(medidasFrameCuaternio2, 0);			// Cua - X
                MyListCuaX2.Add(NumFrames2, datosFrameCuaternio2[1]);
                datosFrameCuaternio2[2] = BitConverter.ToSingle(medidasFrameCuaternio2, 4);			// Cua - Y
                MyListCuaY2.Add(NumFrames2, datosFrameCuaternio2[2]);
                datosFrameCuaternio2[3] = BitConverter.ToSingle(medidasFrameCuaternio2, 8);			// Cua - Z
                MyListCuaZ2.Add(NumFrames2, datosFrameCuaternio2[3]);
                // W from offset 12 goes to slot 0, completing the [W, X, Y, Z] layout.
                datosFrameCuaternio2[0] = BitConverter.ToSingle(medidasFrameCuaternio2, 12);			// Cua - W
                MyListCuaW2.Add(NumFrames2, datosFrameCuaternio2[0]);

                // Notify to all who want to know that a frame is ready.
                OnFrameReceivedCuaternioIMU2(new EventArgs());
            }
            catch
            {
                // The failure path resets the same shared form state as every other handler, so an
                // error on any unit ends the whole capture.
                MessageBox.Show("ERROR");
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

                // Forzar repintado
                zedGraphControl_Acc.Invalidate();
                zedGraphControl_Acc.AxisChange();
                zedGraphControl_Gyr.Invalidate();
                zedGraphControl_Gyr.AxisChange();
                zedGraphControl_Mag.Invalidate();
                zedGraphControl_Mag.AxisChange();
            }
        }

        /// <summary>
        /// IMU Sensor 2: Function to send new data frame notification to all our subscribers.
        /// </summary>
        /// <param name="e">
        /// Asociated event arguments.
        /// </param>
        protected virtual void OnFrameReceivedCuaternioIMU2(EventArgs e)
        {
            // DatosAux is new each frame, because MyFrame2 keeps a reference to it.
            float[] DatosAux = new float[4];
            float[] vector = new float[3];
            double SumaY, SumaX, SumaZ;
            Vector3 pos = new Vector3();
            double r;
            double[] qn = { 0, 0, 0, 0 };
            double[] xx = { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
            float[] Rxx = { 0, 0, 0, 0, 0, 0, 0, 0, 0 };

            // Subscribers are notified before the snapshot is stored and before NumFrames2 is
            // incremented.
            if (frameReceivedCuaternioIMU2Handler != null)
                frameReceivedCuaternioIMU2Handler(this, e);


            //aux
            for (int m = 0; m < 4; m++)
            {
                DatosAux[m] = datosFrameCuaternio2[m];
                auxdatosFrameCuaternio2[m] = datosFrameCuaternio2[m];
            }

            // NumFrames2 is shared with the unit 2 raw-data handler, so both frame kinds advance
            // the same counter and append to the same MyFrame2.
            NumFrames2++;
            MyFrame2.Add(DatosAux);

            // Cubo en vivo en 3D:
            if (Cubo3Dabierto && !c.Cerrado() && c.SensorSeleccionado() == 2)
            {
                // Rebuilds [x, y, z, w] from the stored [W, X, Y, Z] before the matrix is
                // computed.
                qn[0] = DatosAux[1];
                qn[1] = DatosAux[2];
                qn[2] = DatosAux[3];
                qn[3] = DatosAux[0];

                r = Math.Sqrt(qn[0] * qn[0] + qn[1] * qn[1] + qn[2] * qn[2] + qn[3] * qn[3]);

                xx[0] = qn[0] * qn[0] - qn[1] * qn[1] - qn[2] * qn[2] + qn[3] * qn[3];
                xx[1] = 2 * (qn[0] * qn[1] + qn[2] * qn[3]);
                xx[2] = 2 * (qn[0] * qn[2] - qn[1] * qn[3]);
                xx[3] = 2 * (qn[0] * qn[1] - qn[2] * qn[3]);
                xx[4] = -qn[0] * qn[0] + qn[1] * qn[1] - qn[2] * qn[2] + qn[3] * qn[3];
                xx[5] = 2 * (qn[1] * qn[2] + qn[3] * qn[0]);
                xx[6] = 2 * (qn[0] * qn[2] + qn[1] * qn[3]);
                xx[7] = 2 * (qn[1] * qn[2] - qn[3] * qn[0]);
                xx[8] = -qn[0] * qn[0] - qn[1] * qn[1] + qn[2] * qn[2] + qn[3] * qn[3];

                for (int m = 0; m < 9; m++)
                {
                    // Dividing by r squared keeps the matrix a rotation for non-unit quaternions.
                    // A zero quaternion gives NaN entries.
                    Rxx[m] = Convert.ToSingle((xx[m] / (r * r)));
                }

                for (int m = 0; m < 8; m++)
                {
                    pos = (Vector3)MyCaja1[m];

                    vector[0] = pos.Y;
                    vector[1] = pos.X;
                    vector[2] = pos.Z;

                    // Same column weighting as unit 1, with the vertex taken as (Y, X, Z).
                    SumaY = (double)vector[0] * Rxx[0] + (double)vector[1] * Rxx[3] + (double)vector[2] * Rxx[6];
                    SumaX = (double)vector[0] * Rxx[1] + (double)vector[1] * Rxx[4] + (double)vector[2] * Rxx[7];
                    SumaZ = (double)vector[0] * Rxx[2] + (double)vector[1] * Rxx[5] + (double)vector[2] * Rxx[8];

                    // Overwrites corner m of the shared MyVertices1. The values are narrowed from
                    // double to float.
                    MyVertices1[m] = new Vector3((float)SumaX, (float)SumaY, (float)SumaZ);
                }
            }
        }

        #endregion

        //***********************************************************************************
        #region Cuaternio IMU 3

        /// <summary>
        /// IMU Sensor 3: New data receive notification configuraion function and event handler.
        /// </summary>

        private void captureDataCuaternioIMU3(object sender, SerialDataReceivedEventArgs e)
        {
            // Unit 3 quaternion handler. It uses the same wait, decode and notify sequence, and
            // any exception ends the capture through the catch.
            try
            {
                // Busy-waits on _serialPort3 until a full quaternion packet is buffered.
                do
                {
                } while (_serialPort3.BytesToRead < packet_lenghtCuaternio);

                medidasFrameCuaternio3.Initialize();
                _serialPort3.Read(medidasFrameCuaternio3, 0, packet_lenghtCuaternio);

                // The X, Y, Z floats from bytes 0 to 11 go to slots 1 to 3 and are plotted against
                // NumFrames3.
                datosFrameCuaternio3[1] = BitConverter.ToSingle(medidasFrameCuaternio3, 0);			// Cua - X
                MyListCuaX3.Add(NumFrames3, datosFrameCuaternio3[1]);
                datosFrameCuaternio3[2] = BitConverter.ToSingle(medidasFrameCuaternio3, 4);			// Cua - Y
                MyListCuaY3.Add(NumFrames3, datosFrameCuaternio3[2]);
                datosFrameCuaternio3[3] = BitConverter.ToSingle(medidasFrameCuaternio3, 8);			// Cua - Z
                MyListCuaZ3.Add(NumFrames3, datosFrameCuaternio3[3]);
                // W from bytes 12 to 15 is stored first in the array, at slot 0, matching units 1
                // and 2.
                datosFrameCuaternio3[0] = BitConverter.ToSingle(medidasFrameCuaternio3, 12);			// Cua - W
                MyListCuaW3.Add(NumFrames3, datosFrameCuaternio3[0]);

                // Notify to all who want to know that a frame is ready.
                OnFrameReceivedCuaternioIMU3(new EventArgs());
            }
            catch
            {
                // A failure on unit 3 also finishes the whole capture and re-enables the start and
                // save controls.
                MessageBox.Show("ERROR");
                CaptureState = CAPTURE_STATE.Finished;
                groupBox2.Enabled = true;
                button_Stop.Enabled = false;
                button_STARTNEW.Enabled = true;
                button_Save.Enabled = true;

                // groupBox4 comes back only in single-unit sessions. With unit 3 active, imus is
                // at least 3, so this path leaves it disabled.
                if (imus == 1)
                {
                    groupBox4.Enabled = true;
                }
                else
                {
                    groupBox4.Enabled = false;
                }

                button_STARTNEW.Focus();

                // Forzar repintado
                zedGraphControl_Acc.Invalidate();
                zedGraphControl_Acc.AxisChange();
                zedGraphControl_Gyr.Invalidate();
                zedGraphControl_Gyr.AxisChange();
                zedGraphControl_Mag.Invalidate();
                zedGraphControl_Mag.AxisChange();
            }
        }

        #endregion


        #endregion

 	} 	// End of main form class
}
