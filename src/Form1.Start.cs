/*
 * Runs the Start button's capture session for up to four IMU channels (unsuffixed, 2, 3 and 4). It
 * first clears every per-channel sample list, frame counter and alignment flag, and zeroes two 3x3
 * matrices. The checked radio button then picks one of six modes (option 0 to 5), which sets the
 * plot scales and captions, checks the frequency limit, locks the UI, refreshes any open gauge
 * windows and calls that mode's Start routine. After that the handler loops on
 * Application.DoEvents while CaptureState is InProccess, pushing the latest frames to the 3D cube
 * and gauge windows and scrolling the three ZedGraph X axes.
 */
using System;
using System.Windows.Forms;

namespace EntornoDesarrolloAlgoritmo
    {
        public partial class Form1 : Form 
        {
            /// <summary>
            /// Nothing here runs on a worker thread: the handler stays inside its own DoEvents
            /// loops for the whole capture, and the UI keeps responding only through those loops.
            /// It returns when CaptureState is no longer InProccess or when the loop sees Finished.
            /// </summary>
            private void button_STARTNEW_Click(object sender, EventArgs e)
            {
                // Records whether the three plots were left enabled on the last loop pass. It
                // starts at 1 and is recomputed on every pass at 869, and only a value of 1 lets
                // the plots be invalidated at 911.
                int graficos_habilitados_aux = 1;
                //Reiniciar contadores y listas
                SSAux = 0;
                MMAux = 0;
                HHAux = 0;

                // The accelerometer, gyroscope and magnetometer axis lists of the unsuffixed
                // channel are emptied, so that samples from an earlier run cannot mix with the new
                // capture.
                MyListAccX.Clear();
                MyListAccY.Clear();
                MyListAccZ.Clear();

                MyListGyrX.Clear();
                MyListGyrY.Clear();
                MyListGyrZ.Clear();

                MyListMagX.Clear();
                MyListMagY.Clear();
                MyListMagZ.Clear();

                // The frame counter is reset together with its lists. NumFrames also drives the X
                // axis scrolling at 887, so leaving an old count here would make the axes jump
                // ahead on the first pass.
                MyFrame.Clear();

                NumFrames = 0;

                // Temp is reset with the rest of the unsuffixed channel's state. Each of the other
                // channels has its own Temp field.
                Temp = 0;

                // Same reset for the channel with suffix 2: nine axis lists, its frame list,
                // NumFrames2 and Temp2.
                MyListAccX2.Clear();
                MyListAccY2.Clear();
                MyListAccZ2.Clear();

                MyListGyrX2.Clear();
                MyListGyrY2.Clear();
                MyListGyrZ2.Clear();

                MyListMagX2.Clear();
                MyListMagY2.Clear();
                MyListMagZ2.Clear();

                MyFrame2.Clear();

                NumFrames2 = 0;

                Temp2 = 0;

                // Same reset for channel 3.
                MyListAccX3.Clear();
                MyListAccY3.Clear();
                MyListAccZ3.Clear();

                MyListGyrX3.Clear();
                MyListGyrY3.Clear();
                MyListGyrZ3.Clear();

                MyListMagX3.Clear();
                MyListMagY3.Clear();
                MyListMagZ3.Clear();

                MyFrame3.Clear();

                NumFrames3 = 0;

                Temp3 = 0;

                // Same reset for channel 4.
                MyListAccX4.Clear();
                MyListAccY4.Clear();
                MyListAccZ4.Clear();

                MyListGyrX4.Clear();
                MyListGyrY4.Clear();
                MyListGyrZ4.Clear();

                MyListMagX4.Clear();
                MyListMagY4.Clear();
                MyListMagZ4.Clear();

                MyFrame4.Clear();

                NumFrames4 = 0;

                Temp4 = 0;

                // The W, X, Y and Z quaternion component lists are cleared for all four channels.
                // The quaternion modes (option 4 and 5) are the ones that plot through
                // CrearGraficosCua.
                MyListCuaW1.Clear();
                MyListCuaX1.Clear();
                MyListCuaY1.Clear();
                MyListCuaZ1.Clear();

                MyListCuaW2.Clear();
                MyListCuaX2.Clear();
                MyListCuaY2.Clear();
                MyListCuaZ2.Clear();

                MyListCuaW3.Clear();
                MyListCuaX3.Clear();
                MyListCuaY3.Clear();
                MyListCuaZ3.Clear();

                MyListCuaW4.Clear();
                MyListCuaX4.Clear();
                MyListCuaY4.Clear();
                MyListCuaZ4.Clear();

                // All nine entries of DCMinvertida are set to zero, so the matrix holds no values
                // from a previous run.
                DCMinvertida[0, 0] = 0; DCMinvertida[0, 1] = 0; DCMinvertida[0, 2] = 0; DCMinvertida[1, 0] = 0; DCMinvertida[1, 1] = 0; DCMinvertida[1, 2] = 0; DCMinvertida[2, 0] = 0; DCMinvertida[2, 1] = 0; DCMinvertida[2, 2] = 0;
                // DCMreferencia is zeroed in the same way, entry by entry.
                DCMreferencia[0, 0] = 0; DCMreferencia[0, 1] = 0; DCMreferencia[0, 2] = 0; DCMreferencia[1, 0] = 0; DCMreferencia[1, 1] = 0; DCMreferencia[1, 2] = 0; DCMreferencia[2, 0] = 0; DCMreferencia[2, 1] = 0; DCMreferencia[2, 2] = 0;

                // Every alignment flag starts cleared. Only the orientation mode (option 2)
                // enables button_Alinear again further down.
                ALINEANDO = false;
                ALINEAR = false;

                ALINEANDO2 = false;

                ALINEANDO3 = false;

                ALINEANDO4 = false;

                // The six radio buttons are tested with separate if statements, not else-if. Only
                // the checked button's branch runs. Each branch sets option, and the processing
                // loop uses option to choose which frame to send to each gauge.
                if (radioButton1.Checked == true)
                {
                    //RECIBIR IMU1 D
                    ultraTile3.Enabled = true; ultraTile4.Enabled = true; ultraTile3.Visible = true; ultraTile4.Visible = true;

                    //Configurar escalas y cabeceras
                    MyPaneAcc.YAxis.Scale.Min = 0;
                    // 0 to 4095 is the full range of a 12-bit ADC reading (2^12 - 1), which
                    // matches the captions below for raw digital data.
                    MyPaneAcc.YAxis.Scale.Max = 4095;

                    MyPaneGyr.YAxis.Scale.Min = 0;
                    MyPaneGyr.YAxis.Scale.Max = 4095;

                    MyPaneMag.YAxis.Scale.Min = 0;
                    MyPaneMag.YAxis.Scale.Max = 4095;

                    ultraTile1.Caption = "Accelerometer [ADC 12 Bits]";
                    MyPaneAcc.XAxis.Title.Text = "FRAMES";
                    MyPaneAcc.YAxis.Title.IsVisible = false;

                    ultraTile3.Caption = "Gyroscope [ADC 12 Bits]";
                    MyPaneGyr.XAxis.Title.Text = "FRAMES";
                    MyPaneGyr.YAxis.Title.IsVisible = false;

                    ultraTile4.Caption = "Magnetometer [ADC 12 Bits]";
                    MyPaneMag.XAxis.Title.Text = "FRAMES";
                    MyPaneMag.YAxis.Title.IsVisible = false;

                    // Option 0 means raw digital samples. The loop sends auxdatosFrameDigital* to
                    // the gauges when option is 0.
                    option = 0;

                    // AxisChange makes ZedGraph recompute the axes after the new scales, and
                    // Invalidate queues a repaint. Both are needed for the new Y ranges to show
                    // before any data arrives.
                    zedGraphControl_Acc.AxisChange();
                    zedGraphControl_Acc.Invalidate();

                    zedGraphControl_Gyr.AxisChange();
                    zedGraphControl_Gyr.Invalidate();

                    zedGraphControl_Mag.AxisChange();
                    zedGraphControl_Mag.Invalidate();

                    //Configurar vista
                    ArbolModo();

                    // Raw and physical modes accept 10 to 200 Hz. Outside that range this branch
                    // does nothing more: no message is shown, the UI is not locked and capture is
                    // not started. The scales, captions and ArbolModo view set above stay in
                    // place.
                    if (numericUpDown_Frec.Value >= 10 && numericUpDown_Frec.Value <= 200)
                    {
                        // The X window is five times the frequency in frames. At 50 Hz that gives
                        // 0 to 250 frames, about five seconds of data.
                        MyPaneAcc.XAxis.Scale.Max = Convert.ToDouble((numericUpDown_Frec.Value) * 5);
                        MyPaneAcc.XAxis.Scale.Min = 0;

                        MyPaneGyr.XAxis.Scale.Max = Convert.ToDouble((numericUpDown_Frec.Value) * 5);
                        MyPaneGyr.XAxis.Scale.Min = 0;

                        MyPaneMag.XAxis.Scale.Max = Convert.ToDouble((numericUpDown_Frec.Value) * 5);
                        MyPaneMag.XAxis.Scale.Min = 0;

                        // One major tick per frequency step, so at 50 Hz there is a tick every 50
                        // frames, about one per second.
                        MyPaneAcc.XAxis.Scale.MajorStep = Convert.ToDouble(numericUpDown_Frec.Value);

                        MyPaneGyr.XAxis.Scale.MajorStep = Convert.ToDouble(numericUpDown_Frec.Value);

                        MyPaneMag.XAxis.Scale.MajorStep = Convert.ToDouble(numericUpDown_Frec.Value);

                        zedGraphControl_Acc.AxisChange();
                        zedGraphControl_Acc.Invalidate();

                        zedGraphControl_Gyr.AxisChange();
                        zedGraphControl_Gyr.Invalidate();

                        zedGraphControl_Mag.AxisChange();
                        zedGraphControl_Mag.Invalidate();

                        // While capturing, only the views group and Stop stay usable. Setup,
                        // saving and a second Start are disabled, so clicking Start cannot run
                        // this handler again while DoEvents is pumping messages.
                        groupBox5_Vistas.Enabled = true;

                        groupBox2.Enabled = false;
                        button_Cubo.Enabled = false;
                        groupBox4.Enabled = false;
                        button_STARTNEW.Enabled = false;
                        button_Save.Enabled = false;
                        button_Stop.Enabled = true;
                        button_Stop.Focus();

                        // Alignment is unavailable in raw mode.
                        button_Alinear.Enabled = false;

                        // Each raw-data gauge window that is already open is told the new option.
                        // It gets true, its channel number from 1 to 4 and that channel's serial
                        // object, before the capture starts.
                        if (TechIMU1GaugeAbierto == true)
                        { g.TechIMU1_GaugeActualizar(option, true, 1, serial1); }
                        if (TechIMU1GaugeAbierto2 == true)
                        { g2.TechIMU1_GaugeActualizar(option, true, 2, serial2); }
                        if (TechIMU1GaugeAbierto3 == true)
                        { g3.TechIMU1_GaugeActualizar(option, true, 3, serial3); }
                        if (TechIMU1GaugeAbierto4 == true)
                        { g4.TechIMU1_GaugeActualizar(option, true, 4, serial4); }

                        // The digital capture is started last, after the scales, buttons and
                        // gauges are ready. The processing loop at the end then runs while
                        // CaptureState is InProccess.
                        StartDigital4IMU();
                    }
                }

                // Option 1 shows data in physical units. Each sensor gets a fixed symmetric Y
                // range that matches the unit in its caption.
                if (radioButton2.Checked == true)
                {
                    //RECIBIR IMU1 P
                    ultraTile3.Enabled = true; ultraTile4.Enabled = true; ultraTile3.Visible = true; ultraTile4.Visible = true;

                    //Configurar escalas y cabeceras
                    MyPaneAcc.YAxis.Scale.Min = -50;
                    // Accelerometer range of ±50 m/s².
                    MyPaneAcc.YAxis.Scale.Max = 50;

                    // Gyroscope range of ±15 rad/s.
                    MyPaneGyr.YAxis.Scale.Min = -15;
                    MyPaneGyr.YAxis.Scale.Max = 15;

                    // Magnetometer range of ±120 µT.
                    MyPaneMag.YAxis.Scale.Min = -120;
                    MyPaneMag.YAxis.Scale.Max = 120;

                    ultraTile1.Caption = "Accelerometer [m/s^2]";
                    MyPaneAcc.XAxis.Title.Text = "FRAMES";
                    MyPaneAcc.YAxis.Title.IsVisible = false;

                    ultraTile3.Caption = "Gyroscope [rad/s]";
                    MyPaneGyr.XAxis.Title.Text = "FRAMES";
                    MyPaneGyr.YAxis.Title.IsVisible = false;

                    ultraTile4.Caption = "Magnetometer [uT]";
                    MyPaneMag.XAxis.Title.Text = "FRAMES";
                    MyPaneMag.YAxis.Title.IsVisible = false;

                    // Option 1 makes the loop send auxdatosFrameFisicos* to the gauges.
                    option = 1;

                    zedGraphControl_Acc.AxisChange();
                    zedGraphControl_Acc.Invalidate();

                    zedGraphControl_Gyr.AxisChange();
                    zedGraphControl_Gyr.Invalidate();

                    zedGraphControl_Mag.AxisChange();
                    zedGraphControl_Mag.Invalidate();

                    //Configurar vista
                    ArbolModo();

                    // Same 10 to 200 Hz window as raw mode. This branch sets the X scale without
                    // calling AxisChange again, so the redraw depends on the Invalidate calls in
                    // the processing loop.
                    if (numericUpDown_Frec.Value >= 10 && numericUpDown_Frec.Value <= 200)
                    {
                        MyPaneAcc.XAxis.Scale.Max = Convert.ToDouble((numericUpDown_Frec.Value) * 5);
                        MyPaneAcc.XAxis.Scale.Min = 0;

                        MyPaneGyr.XAxis.Scale.Max = Convert.ToDouble((numericUpDown_Frec.Value) * 5);
                        MyPaneGyr.XAxis.Scale.Min = 0;

                        MyPaneMag.XAxis.Scale.Max = Convert.ToDouble((numericUpDown_Frec.Value) * 5);
                        MyPaneMag.XAxis.Scale.Min = 0;

                        MyPaneAcc.XAxis.Scale.MajorStep = Convert.ToDouble(numericUpDown_Frec.Value);

                        MyPaneGyr.XAxis.Scale.MajorStep = Convert.ToDouble(numericUpDown_Frec.Value);

                        MyPaneMag.XAxis.Scale.MajorStep = Convert.ToDouble(numericUpDown_Frec.Value);

                        groupBox5_Vistas.Enabled = true;

                        groupBox2.Enabled = false;
                        button_Cubo.Enabled = false;
                        groupBox4.Enabled = false;
                        button_STARTNEW.Enabled = false;
                        button_Save.Enabled = false;
                        button_Stop.Enabled = true;
                        button_Stop.Focus();

                        button_Alinear.Enabled = false;

                        if (TechIMU1GaugeAbierto == true)
                        { g.TechIMU1_GaugeActualizar(option, true, 1, serial1); }
                        if (TechIMU1GaugeAbierto2 == true)
                        { g2.TechIMU1_GaugeActualizar(option, true, 2, serial2); }
                        if (TechIMU1GaugeAbierto3 == true)
                        { g3.TechIMU1_GaugeActualizar(option, true, 3, serial3); }
                        if (TechIMU1GaugeAbierto4 == true)
                        { g4.TechIMU1_GaugeActualizar(option, true, 4, serial4); }

                        // Starts the physical-units capture for the four channels once the UI is
                        // locked.
                        StartFisicos4IMU();
                    }
                }

                // Orientation mode (option 2). The three plots show the X, Y and Z parts of the
                // rotation matrix in place of the three sensors.
                if (radioButton3.Checked == true)
                {
                    //Orientacion
                    ultraTile3.Enabled = true; ultraTile4.Enabled = true; ultraTile3.Visible = true; ultraTile4.Visible = true;

                    //Configurar escalas y cabeceras
                    MyPaneAcc.YAxis.Scale.Min = -1.05;
                    // Normalized matrix entries lie within ±1. The extra 0.05 keeps values at ±1
                    // off the plot border.
                    MyPaneAcc.YAxis.Scale.Max = 1.05;

                    MyPaneGyr.YAxis.Scale.Min = -1.05;
                    MyPaneGyr.YAxis.Scale.Max = 1.05;

                    MyPaneMag.YAxis.Scale.Min = -1.05;
                    MyPaneMag.YAxis.Scale.Max = 1.05;

                    ultraTile1.Caption = "Mrot X [normalized]";
                    MyPaneAcc.XAxis.Title.Text = "FRAMES";
                    MyPaneAcc.YAxis.Title.IsVisible = false;

                    ultraTile3.Caption = "Mrot Y [normalized]";
                    MyPaneGyr.XAxis.Title.Text = "FRAMES";
                    MyPaneGyr.YAxis.Title.IsVisible = false;

                    ultraTile4.Caption = "Mrot Z [normalized]";
                    MyPaneMag.XAxis.Title.Text = "FRAMES";
                    MyPaneMag.YAxis.Title.IsVisible = false;

                    // Option 2 makes the loop send auxdatosFrameAlgoritmoT* to the gauges.
                    option = 2;

                    zedGraphControl_Acc.AxisChange();
                    zedGraphControl_Acc.Invalidate();

                    zedGraphControl_Gyr.AxisChange();
                    zedGraphControl_Gyr.Invalidate();

                    zedGraphControl_Mag.AxisChange();
                    zedGraphControl_Mag.Invalidate();

                    //Configurar vista
                    ArbolModo();

                    // Orientation-based modes are capped at 50 Hz, unlike the 200 Hz cap of the
                    // raw and physical modes. Out of range, a warning is shown and nothing is
                    // started.
                    if (numericUpDown_Frec.Value >= 10 && numericUpDown_Frec.Value <= 50)
                    {
                        MyPaneAcc.XAxis.Scale.Max = Convert.ToDouble((numericUpDown_Frec.Value) * 5);
                        MyPaneAcc.XAxis.Scale.Min = 0;

                        MyPaneGyr.XAxis.Scale.Max = Convert.ToDouble((numericUpDown_Frec.Value) * 5);
                        MyPaneGyr.XAxis.Scale.Min = 0;

                        MyPaneMag.XAxis.Scale.Max = Convert.ToDouble((numericUpDown_Frec.Value) * 5);
                        MyPaneMag.XAxis.Scale.Min = 0;

                        MyPaneAcc.XAxis.Scale.MajorStep = Convert.ToDouble(numericUpDown_Frec.Value);

                        MyPaneGyr.XAxis.Scale.MajorStep = Convert.ToDouble(numericUpDown_Frec.Value);

                        MyPaneMag.XAxis.Scale.MajorStep = Convert.ToDouble(numericUpDown_Frec.Value);

                        // iniciales is set before capture starts and holds this handler in the
                        // wait loop at 383 until it is cleared. Nothing in this handler clears it.
                        iniciales = true;

                        groupBox5_Vistas.Enabled = true;

                        groupBox2.Enabled = false;
                        // The 3D cube button is enabled only in the orientation and quaternion
                        // modes (options 2 to 5).
                        button_Cubo.Enabled = true;
                        groupBox4.Enabled = false;
                        button_STARTNEW.Enabled = false;
                        button_Save.Enabled = false;
                        button_Stop.Enabled = true;
                        button_Stop.Focus();

                        // Option 2 is the only mode that enables alignment during capture.
                        button_Alinear.Enabled = true; //para la orientacion pura

                        // cx is shown for as long as iniciales stays true and is closed once it
                        // turns false.
                        ci cx = new ci();

                        cx.Show();

                        if (TechIMU1GaugeAbierto == true)
                        { g.TechIMU1_GaugeActualizar(option, true, 1, serial1); }
                        if (TechIMU1GaugeAbierto2 == true)
                        { g2.TechIMU1_GaugeActualizar(option, true, 2, serial2); }
                        if (TechIMU1GaugeAbierto3 == true)
                        { g3.TechIMU1_GaugeActualizar(option, true, 3, serial3); }
                        if (TechIMU1GaugeAbierto4 == true)
                        { g4.TechIMU1_GaugeActualizar(option, true, 4, serial4); }

                        // Starts the option 2 algorithm for four channels after the gauges have
                        // been told the mode.
                        StartAlgoritmoT4IMU();

                        // Busy wait. DoEvents keeps the UI and other handlers running, and the
                        // loop ends only when iniciales becomes false. It uses CPU the whole time
                        // it waits.
                        while (iniciales == true)
                        {
                            //Encargar Capturar los datos a la funcion
                            Application.DoEvents();
                        }

                        // cx is closed only after the wait ends, just before the code moves on to
                        // the processing loop.
                        cx.Close();
                    }

                    else
                    {
                        // Shown when the frequency is outside 10 to 50 Hz in orientation mode.
                        // Nothing is started in that case.
                        MessageBox.Show("Orientation Mode up to 50 Hz max", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

                // Option 3 uses the same normalized ±1.05 plots and setup as option 2. It differs
                // in the Start routine, the gauge frame it sends (auxdatosFrameAlgoritmo*) and in
                // keeping alignment disabled.
                if (radioButton4.Checked == true)
                {
                    //Orientacion+Fosorescencia
                    ultraTile3.Enabled = true; ultraTile4.Enabled = true; ultraTile3.Visible = true; ultraTile4.Visible = true;

                    //Configurar escalas y cabeceras
                    MyPaneAcc.YAxis.Scale.Min = -1.05;
                    MyPaneAcc.YAxis.Scale.Max = 1.05;

                    MyPaneGyr.YAxis.Scale.Min = -1.05;
                    MyPaneGyr.YAxis.Scale.Max = 1.05;

                    MyPaneMag.YAxis.Scale.Min = -1.05;
                    MyPaneMag.YAxis.Scale.Max = 1.05;

                    ultraTile1.Caption = "Mrot X [normalized]";
                    MyPaneAcc.XAxis.Title.Text = "FRAMES";
                    MyPaneAcc.YAxis.Title.IsVisible = false;

                    ultraTile3.Caption = "Mrot Y [normalized]";
                    MyPaneGyr.XAxis.Title.Text = "FRAMES";
                    MyPaneGyr.YAxis.Title.IsVisible = false;

                    ultraTile4.Caption = "Mrot Z [normalized]";
                    MyPaneMag.XAxis.Title.Text = "FRAMES";
                    MyPaneMag.YAxis.Title.IsVisible = false;

                    // Option 3 selects auxdatosFrameAlgoritmo* in the loop's gauge updates.
                    option = 3;

                    zedGraphControl_Acc.AxisChange();
                    zedGraphControl_Acc.Invalidate();

                    zedGraphControl_Gyr.AxisChange();
                    zedGraphControl_Gyr.Invalidate();

                    zedGraphControl_Mag.AxisChange();
                    zedGraphControl_Mag.Invalidate();

                    //Configurar vista
                    ArbolModo();

                    // Same 10 to 50 Hz limit as option 2, with its own warning text.
                    if (numericUpDown_Frec.Value >= 10 && numericUpDown_Frec.Value <= 50)
                    {
                        MyPaneAcc.XAxis.Scale.Max = Convert.ToDouble((numericUpDown_Frec.Value) * 5);
                        MyPaneAcc.XAxis.Scale.Min = 0;

                        MyPaneGyr.XAxis.Scale.Max = Convert.ToDouble((numericUpDown_Frec.Value) * 5);
                        MyPaneGyr.XAxis.Scale.Min = 0;

                        MyPaneMag.XAxis.Scale.Max = Convert.ToDouble((numericUpDown_Frec.Value) * 5);
                        MyPaneMag.XAxis.Scale.Min = 0;

                        MyPaneAcc.XAxis.Scale.MajorStep = Convert.ToDouble(numericUpDown_Frec.Value);

                        MyPaneGyr.XAxis.Scale.MajorStep = Convert.ToDouble(numericUpDown_Frec.Value);

                        MyPaneMag.XAxis.Scale.MajorStep = Convert.ToDouble(numericUpDown_Frec.Value);

                        iniciales = true;

                        groupBox5_Vistas.Enabled = true;

                        groupBox2.Enabled = false;
                        button_Cubo.Enabled = true;
                        groupBox4.Enabled = false;
                        button_STARTNEW.Enabled = false;
                        button_Save.Enabled = false;
                        button_Stop.Enabled = true;
                        button_Stop.Focus();

                        // Unlike option 2, alignment stays disabled here.
                        button_Alinear.Enabled = false;

                        ci cx = new ci();

                        cx.Show();

                        if (TechIMU1GaugeAbierto == true)
                        { g.TechIMU1_GaugeActualizar(option, true, 1, serial1); }
                        if (TechIMU1GaugeAbierto2 == true)
                        { g2.TechIMU1_GaugeActualizar(option, true, 2, serial2); }
                        if (TechIMU1GaugeAbierto3 == true)
                        { g3.TechIMU1_GaugeActualizar(option, true, 3, serial3); }
                        if (TechIMU1GaugeAbierto4 == true)
                        { g4.TechIMU1_GaugeActualizar(option, true, 4, serial4); }

                        // Starts the option 3 algorithm, then holds in the same iniciales wait
                        // loop as option 2.
                        StartAlgoritmo4IMU();

                        // Waits with DoEvents until iniciales is cleared elsewhere.
                        while (iniciales == true)
                        {
                            //Encargar Capturar los datos a la funcion
                            Application.DoEvents();
                        }//fin while

                        cx.Close();

                    }

                    else
                    {
                        MessageBox.Show("Ori+Phi Mode up to 50 Hz max", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }//fin if raiochecked

                // Quaternion mode (option 4). CrearGraficosCua(imus) sets up the quaternion
                // graphs, and only the Acc pane is rescaled. ultraTile3 and ultraTile4 are hidden.
                if (radioButton5.Checked == true)
                {
                    //Cuaternio
                    CrearGraficosCua(imus);

                    //Configurar escalas y cabeceras
                    MyPaneAcc.YAxis.Scale.Min = -1.05;
                    // Unit-quaternion components lie within ±1, so the same ±1.05 margin is used.
                    MyPaneAcc.YAxis.Scale.Max = 1.05;

                    ultraTile1.Caption = "Quaternion";
                    MyPaneAcc.XAxis.Title.Text = "FRAMES";
                    MyPaneAcc.YAxis.Title.IsVisible = false;

                    // The gyroscope and magnetometer tiles are disabled and hidden because only
                    // one quaternion plot is shown.
                    ultraTile3.Enabled = false; ultraTile4.Enabled = false; ultraTile3.Visible = false; ultraTile4.Visible = false;

                    // Options 4 and 5 do not update the raw-data gauges g to g4 in the loop. Only
                    // the CUA gauges are refreshed for them.
                    option = 4;

                    zedGraphControl_Acc.AxisChange();
                    zedGraphControl_Acc.Invalidate();

                    //Configurar vista
                    ArbolModo();

                    // Same 50 Hz cap. Only the Acc pane's X axis is set, but the loop still
                    // scrolls all three panes.
                    if (numericUpDown_Frec.Value >= 10 && numericUpDown_Frec.Value <= 50)
                    {
                        MyPaneAcc.XAxis.Scale.Max = Convert.ToDouble((numericUpDown_Frec.Value) * 5);
                        MyPaneAcc.XAxis.Scale.Min = 0;

                        MyPaneAcc.XAxis.Scale.MajorStep = Convert.ToDouble(numericUpDown_Frec.Value);

                        iniciales = true;

                        groupBox5_Vistas.Enabled = true;

                        groupBox2.Enabled = false;
                        button_Cubo.Enabled = true;
                        groupBox4.Enabled = false;
                        button_STARTNEW.Enabled = false;
                        button_Save.Enabled = false;
                        button_Stop.Enabled = true;
                        button_Stop.Focus();

                        button_Alinear.Enabled = false;

                        ci cx = new ci();

                        cx.Show();

                        // Quaternion modes use a separate set of gauge windows and flags (gCUA to
                        // gCUA4) and call TechIMU1_GaugeCUAActualizar, with the same arguments as
                        // the raw-data gauge calls.
                        if (TechIMU1GaugeAbiertoCUA == true)
                        { gCUA.TechIMU1_GaugeCUAActualizar(option, true, 1, serial1); }
                        if (TechIMU1GaugeAbiertoCUA2 == true)
                        { gCUA2.TechIMU1_GaugeCUAActualizar(option, true, 2, serial2); }
                        if (TechIMU1GaugeAbiertoCUA3 == true)
                        { gCUA3.TechIMU1_GaugeCUAActualizar(option, true, 3, serial3); }
                        if (TechIMU1GaugeAbiertoCUA4 == true)
                        { gCUA4.TechIMU1_GaugeCUAActualizar(option, true, 4, serial4); }

                        // Starts the quaternion capture, then waits on iniciales in the same way
                        // as the orientation modes.
                        StartCuaternio4IMU();

                        // Same DoEvents busy wait as the other orientation-based modes.
                        while (iniciales == true)
                        {
                            //Encargar Capturar los datos a la funcion
                            Application.DoEvents();
                        }

                        cx.Close();
                    }

                    else
                    {
                        // Shown when the frequency is outside 10 to 50 Hz in quaternion mode.
                        MessageBox.Show("Quaternion Mode up to 50 Hz max", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

                // Option 5 has the same setup as option 4. It differs only in the Start routine
                // and in sending auxdatosFrameCuaternioF* to the CUA gauges.
                if (radioButton6.Checked == true)
                {
                    //Cuaternio +Fosforescencia
                    CrearGraficosCua(imus);

                    //Configurar escalas y cabeceras
                    MyPaneAcc.YAxis.Scale.Min = -1.05;
                    MyPaneAcc.YAxis.Scale.Max = 1.05;

                    ultraTile1.Caption = "Quaternion";
                    MyPaneAcc.XAxis.Title.Text = "FRAMES";
                    MyPaneAcc.YAxis.Title.IsVisible = false;

                    ultraTile3.Enabled = false; ultraTile4.Enabled = false; ultraTile3.Visible = false; ultraTile4.Visible = false;

                    // Option 5 makes the loop send the F variant of the quaternion frame.
                    option = 5;

                    zedGraphControl_Acc.AxisChange();
                    zedGraphControl_Acc.Invalidate();

                    //Configurar vista
                    ArbolModo();

                    // Same 10 to 50 Hz window as option 4.
                    if (numericUpDown_Frec.Value >= 10 && numericUpDown_Frec.Value <= 50)
                    {
                        MyPaneAcc.XAxis.Scale.Max = Convert.ToDouble((numericUpDown_Frec.Value) * 5);
                        MyPaneAcc.XAxis.Scale.Min = 0;

                        MyPaneAcc.XAxis.Scale.MajorStep = Convert.ToDouble(numericUpDown_Frec.Value);

                        iniciales = true;

                        groupBox5_Vistas.Enabled = true;

                        groupBox2.Enabled = false;
                        button_Cubo.Enabled = true;
                        groupBox4.Enabled = false;
                        button_STARTNEW.Enabled = false;
                        button_Save.Enabled = false;
                        button_Stop.Enabled = true;
                        button_Stop.Focus();

                        button_Alinear.Enabled = false;

                        ci cx = new ci();

                        cx.Show();

                        if (TechIMU1GaugeAbiertoCUA == true)
                        { gCUA.TechIMU1_GaugeCUAActualizar(option, true, 1, serial1); }
                        if (TechIMU1GaugeAbiertoCUA2 == true)
                        { gCUA2.TechIMU1_GaugeCUAActualizar(option, true, 2, serial2); }
                        if (TechIMU1GaugeAbiertoCUA3 == true)
                        { gCUA3.TechIMU1_GaugeCUAActualizar(option, true, 3, serial3); }
                        if (TechIMU1GaugeAbiertoCUA4 == true)
                        { gCUA4.TechIMU1_GaugeCUAActualizar(option, true, 4, serial4); }

                        // Starts the option 5 capture, then waits on iniciales.
                        StartCuaternioF4IMU();

                        while (iniciales == true)
                        {
                            //Encargar Capturar los datos a la funcion
                            Application.DoEvents();
                        }

                        cx.Close();
                    }

                    else
                    {
                        // Shown when the frequency is outside 10 to 50 Hz in option 5.
                        MessageBox.Show("Qua+Phi Mode up to 50 Hz max", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                }

                // Runs only when no mode is checked. Control still falls through to the processing
                // loop, which runs only if CaptureState is already InProccess.
                if (!radioButton1.Checked && !radioButton2.Checked && !radioButton3.Checked && !radioButton4.Checked && !radioButton5.Checked && !radioButton6.Checked)
                {
                    MessageBox.Show("NO MODE SELECT", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                ///////////////
                //PROCESS
                ///////////////
                while (CaptureState == CAPTURE_STATE.InProccess)
                {
                    // Each pass pumps the message queue so Stop and the other windows stay
                    // responsive. This pumping is also the only way CaptureState can change while
                    // the loop spins.
                    System.Windows.Forms.Application.DoEvents();

                    //Incrementar Contador
                    menor(NumFrames, NumFrames2, NumFrames3, NumFrames4);

                    // The counters are joined without zero padding, so 0 h, 5 min and 9 s show as
                    // 0:5:9.
                    textBox_NumFrames.Text = HHAux + ":" + MMAux + ":" + SSAux + "";

                    ////////////////
                    // Cubo 3D
                    ///////////////////

                    if (Cubo3Dabierto == true)
                    {
                        //Actualizar posición y orientación del cubo 3D.
                        c.Actualizar(MyVertices1);

                        // Once the cube reports itself closed, the flag is cleared so later passes
                        // stop calling c.
                        if (c.Cerrado() == true)
                        { Cubo3Dabierto = false; }
                    }

                    ////////////////
                    // RawData Actualizacion
                    ///////////////////

                    if (TechIMU1GaugeAbierto == true)
                    {
                        // Only options 0 to 3 feed the raw-data gauge, each from its own frame
                        // field. With options 4 and 5 no branch matches, and only the closed check
                        // below runs.
                        if (option == 0)
                        {
                            g.ActualizarGauge1D(this.auxdatosFrameDigital);
                        }

                        else if (option == 1)
                        {
                            g.ActualizarGauge1P(this.auxdatosFrameFisicos);
                        }

                        else if (option == 2)
                        {
                            g.ActualizarGauge1O(this.auxdatosFrameAlgoritmoT);
                        }

                        else if (option == 3)
                        {
                            g.ActualizarGauge1OP(this.auxdatosFrameAlgoritmo);
                        }
                        // When the window reports closed, its open flag is cleared so it is no
                        // longer updated. That cleared flag also counts toward re-enabling the
                        // plots at 869.
                        if (g.Cerrado() == true)
                        { TechIMU1GaugeAbierto = false; }
                    }

                    // Channel 2 follows the same option-to-frame mapping, using the fields with
                    // suffix 2.
                    if (TechIMU1GaugeAbierto2 == true)
                    {
                        if (option == 0)
                        {
                            g2.ActualizarGauge1D(this.auxdatosFrameDigital2);
                        }

                        else if (option == 1)
                        {
                            g2.ActualizarGauge1P(this.auxdatosFrameFisicos2);
                        }

                        else if (option == 2)
                        {
                            g2.ActualizarGauge1O(this.auxdatosFrameAlgoritmoT2);
                        }

                        else if (option == 3)
                        {
                            g2.ActualizarGauge1OP(this.auxdatosFrameAlgoritmo2);
                        }

                        if (g2.Cerrado() == true)
                        { TechIMU1GaugeAbierto2 = false; }
                    }

                    // Channel 3 follows the same mapping, using the fields with suffix 3.
                    if (TechIMU1GaugeAbierto3 == true)
                    {
                        if (option == 0)
                        {
                            g3.ActualizarGauge1D(this.auxdatosFrameDigital3);
                        }

                        else if (option == 1)
                        {
                            g3.ActualizarGauge1P(this.auxdatosFrameFisicos3);
                        }

                        else if (option == 2)
                        {
                            g3.ActualizarGauge1O(this.auxdatosFrameAlgoritmoT3);
                        }

                        else if (option == 3)
                        {
                            g3.ActualizarGauge1OP(this.auxdatosFrameAlgoritmo3);
                        }

                        if (g3.Cerrado() == true)
                        { TechIMU1GaugeAbierto3 = false; }
                    }

                    // Channel 4 follows the same mapping, using the fields with suffix 4.
                    if (TechIMU1GaugeAbierto4 == true)
                    {
                        if (option == 0)
                        {
                            g4.ActualizarGauge1D(this.auxdatosFrameDigital4);
                        }

                        else if (option == 1)
                        {
                            g4.ActualizarGauge1P(this.auxdatosFrameFisicos4);
                        }

                        else if (option == 2)
                        {
                            g4.ActualizarGauge1O(this.auxdatosFrameAlgoritmoT4);
                        }

                        else if (option == 3)
                        {
                            g4.ActualizarGauge1OP(this.auxdatosFrameAlgoritmo4);
                        }

                        if (g4.Cerrado() == true)
                        { TechIMU1GaugeAbierto4 = false; }
                    }

                    ////////////////
                    // Cuaternio Actualizacion
                    ///////////////////

                    if (TechIMU1GaugeAbiertoCUA == true)
                    {
                        //Actualizar gráfico de Cuaterniones
                        if (option == 4)
                        {
                            // Option 4 sends the plain quaternion frame to the first CUA gauge.
                            gCUA.ActualizarGauge1C(this.auxdatosFrameCuaternio);

                        }

                        // Option 5 sends the F quaternion frame. Because option holds one value,
                        // at most one of these two updates runs per pass.
                        if (option == 5)
                        {
                            gCUA.ActualizarGauge1C(this.auxdatosFrameCuaternioF);

                        }
                        // Clears the flag once this CUA window is closed.
                        if (gCUA.Cerrado() == true)
                        { TechIMU1GaugeAbiertoCUA = false; }
                    }

                    // Channel 2 CUA gauge, with the same option 4 and option 5 rule.
                    if (TechIMU1GaugeAbiertoCUA2 == true)
                    {
                        //Actualizar gráfico de Cuaterniones
                        if (option == 4)
                        {
                            gCUA2.ActualizarGauge1C(this.auxdatosFrameCuaternio2);

                        }

                        if (option == 5)
                        {
                            gCUA2.ActualizarGauge1C(this.auxdatosFrameCuaternioF2);

                        }
                        if (gCUA2.Cerrado() == true)
                        { TechIMU1GaugeAbiertoCUA2 = false; }
                    }

                    // Channel 3 CUA gauge.
                    if (TechIMU1GaugeAbiertoCUA3 == true)
                    {
                        //Actualizar gráfico de Cuaterniones
                        if (option == 4)
                        {
                            gCUA3.ActualizarGauge1C(this.auxdatosFrameCuaternio3);

                        }

                        if (option == 5)
                        {
                            gCUA3.ActualizarGauge1C(this.auxdatosFrameCuaternioF3);

                        }
                        if (gCUA3.Cerrado() == true)
                        { TechIMU1GaugeAbiertoCUA3 = false; }
                    }

                    // Channel 4 CUA gauge.
                    if (TechIMU1GaugeAbiertoCUA4 == true)
                    {
                        //Actualizar gráfico de Cuaterniones
                        if (option == 4)
                        {
                            gCUA4.ActualizarGauge1C(this.auxdatosFrameCuaternio4);

                        }

                        if (option == 5)
                        {
                            gCUA4.ActualizarGauge1C(this.auxdatosFrameCuaternioF4);

                        }
                        if (gCUA4.Cerrado() == true)
                        { TechIMU1GaugeAbiertoCUA4 = false; }
                    }

                    // Finished is checked after the gauge updates but before the axes are
                    // scrolled. On that last pass the gauges get their final frames and the plots
                    // are left as they are.
                    if (CaptureState == CAPTURE_STATE.Finished)
                    {
                        return;
                    }

                    // If any gauge window, raw or CUA, is open, the three plots are disabled and
                    // not invalidated. This leaves repaint time for the gauges, and the plots come
                    // back once every gauge has closed.
                    if (TechIMU1GaugeAbierto == true || TechIMU1GaugeAbierto2 == true || TechIMU1GaugeAbierto3 == true || TechIMU1GaugeAbierto4 == true || TechIMU1GaugeAbiertoCUA == true || TechIMU1GaugeAbiertoCUA2 == true || TechIMU1GaugeAbiertoCUA3 == true || TechIMU1GaugeAbiertoCUA4 == true)
                    {
                        zedGraphControl_Acc.Enabled = false;
                        zedGraphControl_Gyr.Enabled = false;
                        zedGraphControl_Mag.Enabled = false;
                        // 0 skips the Invalidate block at 911 on this pass.
                        graficos_habilitados_aux = 0;
                    }
                    else
                    {
                        zedGraphControl_Acc.Enabled = true;
                        zedGraphControl_Gyr.Enabled = true;
                        zedGraphControl_Mag.Enabled = true;
                        // 1 lets the plots repaint on this pass.
                        graficos_habilitados_aux = 1;
                    }

                    //Actualizar ejes
                    try
                    {
                        // The X axes scroll once NumFrames passes Max minus one MajorStep. Only
                        // the unsuffixed channel's count is used for all three panes.
                        if (this.NumFrames > MyPaneAcc.XAxis.Scale.Max - MyPaneAcc.XAxis.Scale.MajorStep)
                        {
                            // Example at 50 Hz: Max is 250 and the step is 50. When NumFrames
                            // reaches 201, Max becomes 251 and Min becomes 1, keeping a 250-frame
                            // window with one step of space ahead.
                            MyPaneAcc.XAxis.Scale.Max = this.NumFrames + MyPaneAcc.XAxis.Scale.MajorStep;
                            // Min is always kept at five times the frequency below Max, so the
                            // window width stays fixed as it scrolls.
                            MyPaneAcc.XAxis.Scale.Min = MyPaneAcc.XAxis.Scale.Max - Convert.ToDouble((numericUpDown_Frec.Value) * 5);
                        }

                        if (this.NumFrames > MyPaneGyr.XAxis.Scale.Max - MyPaneGyr.XAxis.Scale.MajorStep)
                        {
                            MyPaneGyr.XAxis.Scale.Max = this.NumFrames + MyPaneGyr.XAxis.Scale.MajorStep;
                            MyPaneGyr.XAxis.Scale.Min = MyPaneGyr.XAxis.Scale.Max - Convert.ToDouble((numericUpDown_Frec.Value) * 5);
                        }

                        // The magnetometer pane scrolls the same way even in the quaternion modes,
                        // where its tile is hidden.
                        if (this.NumFrames > MyPaneMag.XAxis.Scale.Max - MyPaneMag.XAxis.Scale.MajorStep)
                        {
                            MyPaneMag.XAxis.Scale.Max = this.NumFrames + MyPaneMag.XAxis.Scale.MajorStep;
                            MyPaneMag.XAxis.Scale.Min = MyPaneMag.XAxis.Scale.Max - Convert.ToDouble((numericUpDown_Frec.Value) * 5);
                        }
                    }
                    catch
                    {
                    }
                    //Actualizar grafico
                    if (graficos_habilitados_aux == 1)
                    {
                        // Repainting is wrapped in a try. An exception from Invalidate is ignored,
                        // so the loop goes on to the next pass.
                        try
                        {
                            zedGraphControl_Acc.Invalidate();
                            zedGraphControl_Gyr.Invalidate();
                            zedGraphControl_Mag.Invalidate();
                        }
                        catch
                        {
                        }
                    }
                }//Fin del while
            }
        };
    }
