/*
 * Runs the Connect button for up to four sensors. Each ticked IMU box has its combo-box port name
 * read, possibly shortened by one trailing character, and passed to its own ConnectN method, whose
 * result is kept in Connect_Result to Connect_Result4. The highest ticked number then picks a
 * switch case, which checks the results in order from 1 to N. Only when all of them are ConnectOK
 * does that case stop timer_connec, report the serials, switch the panel state, add ZedGraph
 * curves for sensors 2 to N to the Acc, Gyr and Mag panes, rescale them and call ArbolInit. Any
 * exception during the click drops the controls back to a disabled, unticked state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZedGraph;

namespace EntornoDesarrolloAlgoritmo
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Every ticked sensor is tried first, and only afterwards does one switch decide whether
        /// the whole set succeeded. Port names and results live in form fields, so values stored by
        /// one click are still there on the next.
        /// </summary>
        private void button_Connect_Click(object sender, EventArgs e)
        {
            // Everything from reading the combo boxes to ArbolInit runs inside this try. A null
            // SelectedItem, an empty port name, an exception from any ConnectN method, or one
            // thrown while building curves all end in the catch below, which skips the disc
            // assignment.
            try
            {
                // A click with no box ticked falls to the "No Tech IMU" case, whatever an earlier
                // click left in imus.
                imus = 0;
                // Checkboxes are tested in order 1 to 4 and each ticked one overwrites imus, so
                // the last ticked box wins: ticking 1 and 3 leaves imus at 3 and selects case 3.
                if (checkBox_IMU1.Checked == true)
                {
                    imus = 1;
                    // SelectedItem is null when nothing is chosen in the combo box, and calling
                    // ToString on it then throws into the catch.
                    ComPort = comboBox_Connect.SelectedItem.ToString();

                    // IsNumeric is given only the final character. If it accepts the "7" of
                    // "COM7", the name goes to Connect unchanged. An empty string makes Substring
                    // throw ArgumentOutOfRangeException, because the start index becomes -1.
                    if (IsNumeric(ComPort.Substring(ComPort.Length - 1, 1)))
                    {
                        // The returned value is stored in Connect_Result and read only later, in
                        // the switch, so this block never reacts to a failed connection itself.
                        Connect_Result = Connect();
                    }
                    else
                    {
                        // Only one trailing character is removed, and the result is not checked
                        // again: "COM7x" becomes "COM7", while "COM7xy" becomes "COM7x" before
                        // Connect is called.
                        ComPort = ComPort.Remove(ComPort.Length - 1, 1);
                        Connect_Result = Connect();
                    }
                }
                // Same pattern for the second sensor, using comboBox_Connect2, ComPort2, Connect2
                // and Connect_Result2. Ticking it raises imus to 2 unless box 3 or 4 is also
                // ticked.
                if (checkBox_IMU2.Checked == true)
                {
                    imus = 2;
                    // comboBox_Connect2 is read the same way, and a null selection throws into the
                    // catch just as for sensor 1.
                    ComPort2 = comboBox_Connect2.SelectedItem.ToString();

                    if (IsNumeric(ComPort2.Substring(ComPort2.Length - 1, 1)))
                    {
                        Connect_Result2 = Connect2();
                    }
                    else
                    {
                        // As for sensor 1, exactly one character is dropped before Connect2 runs.
                        ComPort2 = ComPort2.Remove(ComPort2.Length - 1, 1);
                        Connect_Result2 = Connect2();
                    }

                }
                // Third sensor, same steps with ComPort3 and Connect3. A failure here does not
                // stop the fourth block from running, because results are judged only in the
                // switch.
                if (checkBox_IMU3.Checked == true)
                {
                    imus = 3;
                    // A null selection in comboBox_Connect3 also ends in the catch, after any
                    // earlier ConnectN calls have already run.
                    ComPort3 = comboBox_Connect3.SelectedItem.ToString();

                    if (IsNumeric(ComPort3.Substring(ComPort3.Length - 1, 1)))
                    {
                        Connect_Result3 = Connect3();
                    }
                    else
                    {
                        ComPort3 = ComPort3.Remove(ComPort3.Length - 1, 1);
                        Connect_Result3 = Connect3();
                    }

                }
                // Fourth and last sensor block. After it, imus holds the highest ticked number, 0
                // to 4, and every ticked box has had its ConnectN method called once on this
                // click.
                if (checkBox_IMU4.Checked == true)
                {
                    imus = 4;
                    // The same null and empty-string rules hold for comboBox_Connect4.
                    ComPort4 = comboBox_Connect4.SelectedItem.ToString();

                    if (IsNumeric(ComPort4.Substring(ComPort4.Length - 1, 1)))
                    {
                        Connect_Result4 = Connect4();
                    }
                    else
                    {
                        ComPort4 = ComPort4.Remove(ComPort4.Length - 1, 1);
                        Connect_Result4 = Connect4();
                    }

                }

                // The case is chosen by the highest ticked sensor number. Each case then requires
                // Connect_Result to Connect_ResultN all to equal ConnectOK before it enables
                // anything.
                switch (imus)
                {
                    // Only sensor 1 is in play here. Unlike the other cases, this one enables
                    // groupBox4 and adds no chart curves, and it neither rescales nor repaints any
                    // chart.
                    case 1:
                        // ConnectOK counts as a successful connection. Any other value counts as a
                        // failure.
                        if (Connect_Result == CONNECT_RESULT.ConnectOK)
                        {
                            // timer_connec is turned off only on full success. Every error branch
                            // leaves its Enabled state as it was.
                            timer_connec.Enabled = false;

                            // MessageBox.Show is modal, so the controls below change only after
                            // the user closes the box. The asterisk icon marks success, while the
                            // error boxes use the hand icon.
                            MessageBox.Show("Tech IMU 1: " + serial1.ToString()+" OK","INFO",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);


                            // The clock button of each connected sensor is enabled and the others
                            // are disabled, so with one sensor only button_reloj can be used.
                            groupBox2.Enabled = true;
                            groupBox3.Enabled = true;
                            groupBox4.Enabled = true;
                            button_reloj.Enabled = true;
                            button_reloj2.Enabled = false;
                            button_reloj3.Enabled = false;
                            button_reloj4.Enabled = false;
                            // Connect, Stop, Save, Cube and the views group are disabled on
                            // success, so a second click on Connect cannot happen until other code
                            // enables the button again.
                            groupBox5_Vistas.Enabled = false;
                            button_Connect.Enabled = false;
                            button_Stop.Enabled = false;
                            button_Save.Enabled = false;
                            button_Cubo.Enabled = false;
                            // radioButton1 is forced on in every success case, so the panel starts
                            // from the same choice however many sensors are connected.
                            radioButton1.Checked = true;

                            // ArbolInit runs last, after all control changes.
                            ArbolInit();
                        }
                        else
                        {
                            // On failure nothing is enabled or disabled and button_Connect stays
                            // as it was, so the user can pick another port and click again.
                            MessageBox.Show("Tech IMU 1 ERROR", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        break;
                    // Case 2 checks Connect_Result before Connect_Result2, so when both fail the
                    // user sees only the sensor 1 error.
                    case 2:
                        if (Connect_Result == CONNECT_RESULT.ConnectOK)
                        {
                            if (Connect_Result2 == CONNECT_RESULT.ConnectOK)
                            {
                                timer_connec.Enabled = false;

                                // The message lists serial1 and serial2 on separate lines, joined
                                // with newline characters.
                                MessageBox.Show("Tech IMU 1: " + serial1.ToString()+" OK \nTech IMU 2: "+serial2.ToString()+" OK", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                                // groupBox4 is left untouched in cases 2 to 4, whereas case 1
                                // enables it. Here button_reloj and button_reloj2 are on and the
                                // third and fourth clock buttons are off.
                                groupBox2.Enabled = true;
                                groupBox3.Enabled = true;
                                button_reloj.Enabled = true;
                                button_reloj2.Enabled = true;
                                button_reloj3.Enabled = false;
                                button_reloj4.Enabled = false;
                                groupBox5_Vistas.Enabled = false;
                                button_Connect.Enabled = false;
                                button_Stop.Enabled = false;
                                button_Save.Enabled = false;
                                button_Cubo.Enabled = false;
                                radioButton1.Checked = true;

                                // Each AddCurve call appends a new LineItem to the pane's curve
                                // list and returns it, and the field keeps that handle for the
                                // property changes below. Sensor 2 uses the same three colours,
                                // one per axis, in all three panes, so X2, Y2 and Z2 look alike
                                // across the Acc, Gyr and Mag charts.
                                MyLineCurveAccX2 = MyPaneAcc.AddCurve("X2", MyListAccX2, Color.FromArgb(255, 128, 0),SymbolType.Triangle);
                                MyLineCurveAccY2 = MyPaneAcc.AddCurve("Y2", MyListAccY2, Color.FromArgb(0, 128, 0),SymbolType.Triangle);
                                MyLineCurveAccZ2 = MyPaneAcc.AddCurve("Z2", MyListAccZ2, Color.FromArgb(128, 0, 64), SymbolType.Triangle);

                                MyLineCurveGyrX2 = MyPaneGyr.AddCurve("X2", MyListGyrX2, Color.FromArgb(255, 128, 0), SymbolType.Triangle);
                                MyLineCurveGyrY2 = MyPaneGyr.AddCurve("Y2", MyListGyrY2, Color.FromArgb(0, 128, 0), SymbolType.Triangle);
                                MyLineCurveGyrZ2 = MyPaneGyr.AddCurve("Z2", MyListGyrZ2, Color.FromArgb(128, 0, 64), SymbolType.Triangle);

                                MyLineCurveMagX2 = MyPaneMag.AddCurve("X2", MyListMagX2, Color.FromArgb(255, 128, 0), SymbolType.Triangle);
                                MyLineCurveMagY2 = MyPaneMag.AddCurve("Y2", MyListMagY2, Color.FromArgb(0, 128, 0), SymbolType.Triangle);
                                MyLineCurveMagZ2 = MyPaneMag.AddCurve("Z2", MyListMagZ2, Color.FromArgb(128, 0, 64), SymbolType.Triangle);

                                // Optimized line drawing is switched on in ZedGraph for each of
                                // the nine new sensor 2 curves.
                                MyLineCurveAccX2.Line.IsOptimizedDraw = true;
                                MyLineCurveAccY2.Line.IsOptimizedDraw = true;
                                MyLineCurveAccZ2.Line.IsOptimizedDraw = true;

                                MyLineCurveGyrX2.Line.IsOptimizedDraw = true;
                                MyLineCurveGyrY2.Line.IsOptimizedDraw = true;
                                MyLineCurveGyrZ2.Line.IsOptimizedDraw = true;

                                MyLineCurveMagX2.Line.IsOptimizedDraw = true;
                                MyLineCurveMagY2.Line.IsOptimizedDraw = true;
                                MyLineCurveMagZ2.Line.IsOptimizedDraw = true;

                                // Hiding the symbols means the Triangle passed to AddCurve is
                                // never drawn, and only the lines show.
                                MyLineCurveAccX2.Symbol.IsVisible = false;
                                MyLineCurveAccY2.Symbol.IsVisible = false;
                                MyLineCurveAccZ2.Symbol.IsVisible = false;

                                MyLineCurveGyrX2.Symbol.IsVisible = false;
                                MyLineCurveGyrY2.Symbol.IsVisible = false;
                                MyLineCurveGyrZ2.Symbol.IsVisible = false;

                                MyLineCurveMagX2.Symbol.IsVisible = false;
                                MyLineCurveMagY2.Symbol.IsVisible = false;
                                MyLineCurveMagZ2.Symbol.IsVisible = false;

                                // AxisChange recomputes the axis ranges from the current curve
                                // data and Invalidate asks Windows Forms to repaint, so each chart
                                // is rescaled before it is redrawn with its new curves.
                                zedGraphControl_Acc.AxisChange();
                                zedGraphControl_Acc.Invalidate();

                                zedGraphControl_Gyr.AxisChange();
                                zedGraphControl_Gyr.Invalidate();

                                zedGraphControl_Mag.AxisChange();
                                zedGraphControl_Mag.Invalidate();

                                // ArbolInit is called only after every curve is in place and all
                                // three charts have been refreshed.
                                ArbolInit();
                            }
                            else
                            {
                                // Reached only when sensor 1 connected and sensor 2 did not. The
                                // panel and charts stay as they were.
                                MessageBox.Show("Tech IMU 2 ERROR", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                        }
                        else
                        {
                            MessageBox.Show("Tech IMU 1 ERROR", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        break;
                    // Case 3 repeats case 2 with a third clock button and a third set of curves,
                    // and its nested checks run in order 1, 2, 3.
                    case 3:
                        if (Connect_Result == CONNECT_RESULT.ConnectOK)
                        {
                            if (Connect_Result2 == CONNECT_RESULT.ConnectOK)
                            {
                                // All three results must equal ConnectOK. Otherwise the message
                                // names the first sensor, in order 1 to 3, that failed.
                                if (Connect_Result3 == CONNECT_RESULT.ConnectOK)
                                {
                                    timer_connec.Enabled = false;

                                    // Three serial numbers, one per line, are shown in a single
                                    // success box.
                                    MessageBox.Show("Tech IMU 1: " + serial1.ToString()+" OK \nTech IMU 2: "+serial2.ToString()+" OK \nTech IMU 3: "+serial3.ToString()+" OK", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                                    groupBox2.Enabled = true;
                                    groupBox3.Enabled = true;
                                    // button_reloj3 is enabled here in addition to the first two,
                                    // while button_reloj4 stays off.
                                    button_reloj.Enabled = true;
                                    button_reloj2.Enabled = true;
                                    button_reloj3.Enabled = true;
                                    button_reloj4.Enabled = false;
                                    groupBox5_Vistas.Enabled = false;
                                    button_Connect.Enabled = false;
                                    button_Stop.Enabled = false;
                                    button_Save.Enabled = false;
                                    button_Cubo.Enabled = false;
                                    radioButton1.Checked = true;

                                    // Sensor 2 curves are made with the same colours and labels as
                                    // in case 2, and their handles go into the same fields.
                                    MyLineCurveAccX2 = MyPaneAcc.AddCurve("X2", MyListAccX2, Color.FromArgb(255, 128, 0), SymbolType.Triangle);
                                    MyLineCurveAccY2 = MyPaneAcc.AddCurve("Y2", MyListAccY2, Color.FromArgb(0, 128, 0), SymbolType.Triangle);
                                    MyLineCurveAccZ2 = MyPaneAcc.AddCurve("Z2", MyListAccZ2, Color.FromArgb(128, 0, 64), SymbolType.Triangle);

                                    // Sensor 3 gets its own colour per axis, shared by the Acc,
                                    // Gyr and Mag panes, so its curves differ from sensor 2 by
                                    // colour as well as by the X3, Y3 and Z3 labels.
                                    MyLineCurveAccX3 = MyPaneAcc.AddCurve("X3", MyListAccX3, Color.FromArgb(255,190,0), SymbolType.Triangle);
                                    MyLineCurveAccY3 = MyPaneAcc.AddCurve("Y3", MyListAccY3,Color.FromArgb(128,128,64), SymbolType.Triangle);
                                    MyLineCurveAccZ3 = MyPaneAcc.AddCurve("Z3", MyListAccZ3, Color.FromArgb(64,128,128), SymbolType.Triangle);

                                    MyLineCurveGyrX2 = MyPaneGyr.AddCurve("X2", MyListGyrX2, Color.FromArgb(255, 128, 0), SymbolType.Triangle);
                                    MyLineCurveGyrY2 = MyPaneGyr.AddCurve("Y2", MyListGyrY2, Color.FromArgb(0, 128, 0), SymbolType.Triangle);
                                    MyLineCurveGyrZ2 = MyPaneGyr.AddCurve("Z2", MyListGyrZ2, Color.FromArgb(128, 0, 64), SymbolType.Triangle);

                                    MyLineCurveGyrX3 = MyPaneGyr.AddCurve("X3", MyListGyrX3, Color.FromArgb(255, 190, 0), SymbolType.Triangle);
                                    MyLineCurveGyrY3 = MyPaneGyr.AddCurve("Y3", MyListGyrY3, Color.FromArgb(128, 128, 64), SymbolType.Triangle);
                                    MyLineCurveGyrZ3 = MyPaneGyr.AddCurve("Z3", MyListGyrZ3, Color.FromArgb(64, 128, 128), SymbolType.Triangle);

                                    MyLineCurveMagX2 = MyPaneMag.AddCurve("X2", MyListMagX2, Color.FromArgb(255,128,0), SymbolType.Triangle);
                                    MyLineCurveMagY2 = MyPaneMag.AddCurve("Y2", MyListMagY2, Color.FromArgb(0, 128, 0), SymbolType.Triangle);
                                    MyLineCurveMagZ2 = MyPaneMag.AddCurve("Z2", MyListMagZ2, Color.FromArgb(128,0,64), SymbolType.Triangle);

                                    MyLineCurveMagX3 = MyPaneMag.AddCurve("X3", MyListMagX3, Color.FromArgb(255, 190, 0), SymbolType.Triangle);
                                    MyLineCurveMagY3 = MyPaneMag.AddCurve("Y3", MyListMagY3, Color.FromArgb(128, 128, 64), SymbolType.Triangle);
                                    MyLineCurveMagZ3 = MyPaneMag.AddCurve("Z3", MyListMagZ3, Color.FromArgb(64, 128, 128), SymbolType.Triangle);

                                    // Optimized drawing is turned on for all eighteen new curves,
                                    // nine per sensor.
                                    MyLineCurveAccX2.Line.IsOptimizedDraw = true;
                                    MyLineCurveAccY2.Line.IsOptimizedDraw = true;
                                    MyLineCurveAccZ2.Line.IsOptimizedDraw = true;

                                    MyLineCurveGyrX2.Line.IsOptimizedDraw = true;
                                    MyLineCurveGyrY2.Line.IsOptimizedDraw = true;
                                    MyLineCurveGyrZ2.Line.IsOptimizedDraw = true;

                                    MyLineCurveMagX2.Line.IsOptimizedDraw = true;
                                    MyLineCurveMagY2.Line.IsOptimizedDraw = true;
                                    MyLineCurveMagZ2.Line.IsOptimizedDraw = true;

                                    MyLineCurveAccX3.Line.IsOptimizedDraw = true;
                                    MyLineCurveAccY3.Line.IsOptimizedDraw = true;
                                    MyLineCurveAccZ3.Line.IsOptimizedDraw = true;

                                    MyLineCurveGyrX3.Line.IsOptimizedDraw = true;
                                    MyLineCurveGyrY3.Line.IsOptimizedDraw = true;
                                    MyLineCurveGyrZ3.Line.IsOptimizedDraw = true;

                                    MyLineCurveMagX3.Line.IsOptimizedDraw = true;
                                    MyLineCurveMagY3.Line.IsOptimizedDraw = true;
                                    MyLineCurveMagZ3.Line.IsOptimizedDraw = true;

                                    // Symbols are hidden on the same eighteen curves, so only
                                    // lines are drawn.
                                    MyLineCurveAccX2.Symbol.IsVisible = false;
                                    MyLineCurveAccY2.Symbol.IsVisible = false;
                                    MyLineCurveAccZ2.Symbol.IsVisible = false;

                                    MyLineCurveGyrX2.Symbol.IsVisible = false;
                                    MyLineCurveGyrY2.Symbol.IsVisible = false;
                                    MyLineCurveGyrZ2.Symbol.IsVisible = false;

                                    MyLineCurveMagX2.Symbol.IsVisible = false;
                                    MyLineCurveMagY2.Symbol.IsVisible = false;
                                    MyLineCurveMagZ2.Symbol.IsVisible = false;

                                    MyLineCurveAccX3.Symbol.IsVisible = false;
                                    MyLineCurveAccY3.Symbol.IsVisible = false;
                                    MyLineCurveAccZ3.Symbol.IsVisible = false;

                                    MyLineCurveGyrX3.Symbol.IsVisible = false;
                                    MyLineCurveGyrY3.Symbol.IsVisible = false;
                                    MyLineCurveGyrZ3.Symbol.IsVisible = false;

                                    MyLineCurveMagX3.Symbol.IsVisible = false;
                                    MyLineCurveMagY3.Symbol.IsVisible = false;
                                    MyLineCurveMagZ3.Symbol.IsVisible = false;

                                    // Each pane is rescaled and repainted once, after the curves
                                    // of both sensors exist.
                                    zedGraphControl_Acc.AxisChange();
                                    zedGraphControl_Acc.Invalidate();

                                    zedGraphControl_Gyr.AxisChange();
                                    zedGraphControl_Gyr.Invalidate();

                                    zedGraphControl_Mag.AxisChange();
                                    zedGraphControl_Mag.Invalidate();

                                    // ArbolInit follows the chart refresh, as in case 2.
                                    ArbolInit();
                                }
                                else
                                {
                                    // Reached only when sensors 1 and 2 connected and sensor 3 did
                                    // not.
                                    MessageBox.Show("Tech IMU 3 ERROR", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                }
                            }
                            else
                            {
                                // Sensor 2 failed after sensor 1 succeeded, so Connect_Result3 is
                                // not looked at.
                                MessageBox.Show("Tech IMU 2 ERROR", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                        }
                        else
                        {
                            // Sensor 1 failed, so no later result is checked and no other error is
                            // shown.
                            MessageBox.Show("Tech IMU 1 ERROR", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        break;
                    // Case 4 tests all four results in order 1 to 4, and the first one that is not
                    // ConnectOK decides which error box is shown.
                    case 4:
                        if (Connect_Result == CONNECT_RESULT.ConnectOK)
                        {
                            if (Connect_Result2 == CONNECT_RESULT.ConnectOK)
                            {
                                if (Connect_Result3 == CONNECT_RESULT.ConnectOK)
                                {
                                    // This is the deepest check, and it is reached only when
                                    // sensors 1 to 3 all returned ConnectOK.
                                    if (Connect_Result4 == CONNECT_RESULT.ConnectOK)
                                    {
                                        timer_connec.Enabled = false;

                                        // The success box lists all four serial numbers, each on
                                        // its own line.
                                        MessageBox.Show("Tech IMU 1: " + serial1.ToString() + " OK \nTech IMU 2: " + serial2.ToString() + " OK \nTech IMU 3: " + serial3.ToString() + " OK \nTech IMU 4: "+serial4.ToString()+" OK", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                                        // All four clock buttons are enabled here, and as in cases
                                        // 2 and 3, groupBox4 is not changed.
                                        groupBox2.Enabled = true;
                                        groupBox3.Enabled = true;
                                        button_reloj.Enabled = true;
                                        button_reloj2.Enabled = true;
                                        button_reloj3.Enabled = true;
                                        button_reloj4.Enabled = true;
                                        groupBox5_Vistas.Enabled = false;
                                        button_Connect.Enabled = false;
                                        button_Stop.Enabled = false;
                                        button_Save.Enabled = false;
                                        button_Cubo.Enabled = false;
                                        radioButton1.Checked = true;

                                        // Curves for sensors 2, 3 and 4 are added to the Acc pane
                                        // first, then to Gyr, then to Mag, and each sensor keeps
                                        // the colour set it uses in cases 2 and 3.
                                        MyLineCurveAccX2 = MyPaneAcc.AddCurve("X2", MyListAccX2, Color.FromArgb(255,128,0), SymbolType.Triangle);
                                        MyLineCurveAccY2 = MyPaneAcc.AddCurve("Y2", MyListAccY2,Color.FromArgb(0,128,0), SymbolType.Triangle);
                                        MyLineCurveAccZ2 = MyPaneAcc.AddCurve("Z2", MyListAccZ2,Color.FromArgb(128,0,64), SymbolType.Triangle);

                                        MyLineCurveAccX3 = MyPaneAcc.AddCurve("X3", MyListAccX3, Color.FromArgb(255, 190, 0), SymbolType.Triangle);
                                        MyLineCurveAccY3 = MyPaneAcc.AddCurve("Y3", MyListAccY3, Color.FromArgb(128, 128, 64), SymbolType.Triangle);
                                        MyLineCurveAccZ3 = MyPaneAcc.AddCurve("Z3", MyListAccZ3, Color.FromArgb(64, 128, 128), SymbolType.Triangle);

                                        // Sensor 4 uses a third colour set, again the same in all
                                        // three panes.
                                        MyLineCurveAccX4 = MyPaneAcc.AddCurve("X4", MyListAccX4, Color.FromArgb(255,0,128), SymbolType.Triangle);
                                        MyLineCurveAccY4 = MyPaneAcc.AddCurve("Y4", MyListAccY4, Color.FromArgb(0,0,0), SymbolType.Triangle);
                                        MyLineCurveAccZ4 = MyPaneAcc.AddCurve("Z4", MyListAccZ4, Color.FromArgb(128, 128, 128), SymbolType.Triangle);

                                        MyLineCurveGyrX2 = MyPaneGyr.AddCurve("X2", MyListGyrX2, Color.FromArgb(255,128,0), SymbolType.Triangle);
                                        MyLineCurveGyrY2 = MyPaneGyr.AddCurve("Y2", MyListGyrY2, Color.FromArgb(0,128,0), SymbolType.Triangle);
                                        MyLineCurveGyrZ2 = MyPaneGyr.AddCurve("Z2", MyListGyrZ2, Color.FromArgb(128,0,64), SymbolType.Triangle);

                                        MyLineCurveGyrX3 = MyPaneGyr.AddCurve("X3", MyListGyrX3, Color.FromArgb(255, 190, 0), SymbolType.Triangle);
                                        MyLineCurveGyrY3 = MyPaneGyr.AddCurve("Y3", MyListGyrY3, Color.FromArgb(128, 128, 64), SymbolType.Triangle);
                                        MyLineCurveGyrZ3 = MyPaneGyr.AddCurve("Z3", MyListGyrZ3, Color.FromArgb(64, 128, 128), SymbolType.Triangle);

                                        MyLineCurveGyrX4 = MyPaneGyr.AddCurve("X4", MyListGyrX4, Color.FromArgb(255, 0, 128), SymbolType.Triangle);
                                        MyLineCurveGyrY4 = MyPaneGyr.AddCurve("Y4", MyListGyrY4, Color.FromArgb(0, 0, 0), SymbolType.Triangle);
                                        MyLineCurveGyrZ4 = MyPaneGyr.AddCurve("Z4", MyListGyrZ4, Color.FromArgb(128, 128, 128), SymbolType.Triangle);

                                        MyLineCurveMagX2 = MyPaneMag.AddCurve("X2", MyListMagX2, Color.FromArgb(255,128,0), SymbolType.Triangle);
                                        MyLineCurveMagY2 = MyPaneMag.AddCurve("Y2", MyListMagY2, Color.FromArgb(0,128,0), SymbolType.Triangle);
                                        MyLineCurveMagZ2 = MyPaneMag.AddCurve("Z2", MyListMagZ2, Color.FromArgb(128,0,64), SymbolType.Triangle);

                                        MyLineCurveMagX3 = MyPaneMag.AddCurve("X3", MyListMagX3, Color.FromArgb(255, 190, 0), SymbolType.Triangle);
                                        MyLineCurveMagY3 = MyPaneMag.AddCurve("Y3", MyListMagY3, Color.FromArgb(128, 128, 64), SymbolType.Triangle);
                                        MyLineCurveMagZ3 = MyPaneMag.AddCurve("Z3", MyListMagZ3, Color.FromArgb(64, 128, 128), SymbolType.Triangle);

                                        MyLineCurveMagX4 = MyPaneMag.AddCurve("X4", MyListMagX4, Color.FromArgb(255, 0, 128), SymbolType.Triangle);
                                        MyLineCurveMagY4 = MyPaneMag.AddCurve("Y4", MyListMagY4, Color.FromArgb(0, 0, 0), SymbolType.Triangle);
                                        MyLineCurveMagZ4 = MyPaneMag.AddCurve("Z4", MyListMagZ4, Color.FromArgb(128, 128, 128), SymbolType.Triangle);

                                        // Twenty-seven new curves, nine for each of sensors 2 to
                                        // 4, get optimized drawing.
                                        MyLineCurveAccX2.Line.IsOptimizedDraw = true;
                                        MyLineCurveAccY2.Line.IsOptimizedDraw = true;
                                        MyLineCurveAccZ2.Line.IsOptimizedDraw = true;

                                        MyLineCurveGyrX2.Line.IsOptimizedDraw = true;
                                        MyLineCurveGyrY2.Line.IsOptimizedDraw = true;
                                        MyLineCurveGyrZ2.Line.IsOptimizedDraw = true;

                                        MyLineCurveMagX2.Line.IsOptimizedDraw = true;
                                        MyLineCurveMagY2.Line.IsOptimizedDraw = true;
                                        MyLineCurveMagZ2.Line.IsOptimizedDraw = true;

                                        MyLineCurveAccX3.Line.IsOptimizedDraw = true;
                                        MyLineCurveAccY3.Line.IsOptimizedDraw = true;
                                        MyLineCurveAccZ3.Line.IsOptimizedDraw = true;

                                        MyLineCurveGyrX3.Line.IsOptimizedDraw = true;
                                        MyLineCurveGyrY3.Line.IsOptimizedDraw = true;
                                        MyLineCurveGyrZ3.Line.IsOptimizedDraw = true;

                                        MyLineCurveMagX3.Line.IsOptimizedDraw = true;
                                        MyLineCurveMagY3.Line.IsOptimizedDraw = true;
                                        MyLineCurveMagZ3.Line.IsOptimizedDraw = true;

                                        MyLineCurveAccX4.Line.IsOptimizedDraw = true;
                                        MyLineCurveAccY4.Line.IsOptimizedDraw = true;
                                        MyLineCurveAccZ4.Line.IsOptimizedDraw = true;

                                        MyLineCurveGyrX4.Line.IsOptimizedDraw = true;
                                        MyLineCurveGyrY4.Line.IsOptimizedDraw = true;
                                        MyLineCurveGyrZ4.Line.IsOptimizedDraw = true;

                                        MyLineCurveMagX4.Line.IsOptimizedDraw = true;
                                        MyLineCurveMagY4.Line.IsOptimizedDraw = true;
                                        MyLineCurveMagZ4.Line.IsOptimizedDraw = true;

                                        // The same twenty-seven curves have their triangle symbols
                                        // hidden.
                                        MyLineCurveAccX2.Symbol.IsVisible = false;
                                        MyLineCurveAccY2.Symbol.IsVisible = false;
                                        MyLineCurveAccZ2.Symbol.IsVisible = false;

                                        MyLineCurveGyrX2.Symbol.IsVisible = false;
                                        MyLineCurveGyrY2.Symbol.IsVisible = false;
                                        MyLineCurveGyrZ2.Symbol.IsVisible = false;

                                        MyLineCurveMagX2.Symbol.IsVisible = false;
                                        MyLineCurveMagY2.Symbol.IsVisible = false;
                                        MyLineCurveMagZ2.Symbol.IsVisible = false;

                                        MyLineCurveAccX3.Symbol.IsVisible = false;
                                        MyLineCurveAccY3.Symbol.IsVisible = false;
                                        MyLineCurveAccZ3.Symbol.IsVisible = false;

                                        MyLineCurveGyrX3.Symbol.IsVisible = false;
                                        MyLineCurveGyrY3.Symbol.IsVisible = false;
                                        MyLineCurveGyrZ3.Symbol.IsVisible = false;

                                        MyLineCurveMagX3.Symbol.IsVisible = false;
                                        MyLineCurveMagY3.Symbol.IsVisible = false;
                                        MyLineCurveMagZ3.Symbol.IsVisible = false;

                                        MyLineCurveAccX4.Symbol.IsVisible = false;
                                        MyLineCurveAccY4.Symbol.IsVisible = false;
                                        MyLineCurveAccZ4.Symbol.IsVisible = false;

                                        MyLineCurveGyrX4.Symbol.IsVisible = false;
                                        MyLineCurveGyrY4.Symbol.IsVisible = false;
                                        MyLineCurveGyrZ4.Symbol.IsVisible = false;

                                        MyLineCurveMagX4.Symbol.IsVisible = false;
                                        MyLineCurveMagY4.Symbol.IsVisible = false;
                                        MyLineCurveMagZ4.Symbol.IsVisible = false;

                                        // All three charts are rescaled and then repainted, so the
                                        // new curves of sensors 2 to 4 show up at once.
                                        zedGraphControl_Acc.AxisChange();
                                        zedGraphControl_Acc.Invalidate();

                                        zedGraphControl_Gyr.AxisChange();
                                        zedGraphControl_Gyr.Invalidate();

                                        zedGraphControl_Mag.AxisChange();
                                        zedGraphControl_Mag.Invalidate();

                                        // ArbolInit comes last, after the three charts have been
                                        // rescaled and repainted.
                                        ArbolInit();
                                    }
                                    else
                                    {
                                        // Reached only when sensors 1 to 3 connected and sensor 4
                                        // did not.
                                        MessageBox.Show("Tech IMU 4 ERROR", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    }
                                }
                                else
                                {
                                    // Sensor 3 failed after sensors 1 and 2 succeeded, and sensor
                                    // 4 is not reported.
                                    MessageBox.Show("Tech IMU 3 ERROR", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                }
                            }
                            else
                            {
                                // Sensor 2 failed after sensor 1 succeeded, so results 3 and 4 are
                                // not looked at.
                                MessageBox.Show("Tech IMU 2 ERROR", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                        }
                        else
                        {
                            // Sensor 1 failed, so none of the later results is checked.
                            MessageBox.Show("Tech IMU 1 ERROR", "INFO", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        break;

                    // imus is only ever 0 to 4, so this branch runs exactly when no box is ticked.
                    default:
                        MessageBox.Show("No Tech IMU", "Error", MessageBoxButtons.OK, MessageBoxIcon.Question);
                        break;
                }

                // disc is cleared after every switch outcome, including an error box or the
                // no-sensor message, but not when an exception lands in the catch.
                disc = false;
            }
            catch
            {
                // The catch takes any exception and puts the panel into a disabled state: the
                // views group, groupBox2, groupBox3 and all four clock buttons go off.
                // button_Connect, timer_connec and disc are not changed here.
                groupBox5_Vistas.Enabled = false;
                groupBox2.Enabled = false;
                groupBox3.Enabled = false;
                button_reloj.Enabled = false;
                button_reloj2.Enabled = false;
                button_reloj3.Enabled = false;
                button_reloj4.Enabled = false;
                // Unticking all four boxes means the next click ends in the default "No Tech IMU"
                // case unless the user ticks a box again.
                checkBox_IMU1.Checked = false;
                checkBox_IMU2.Checked = false;
                checkBox_IMU3.Checked = false;
                checkBox_IMU4.Checked = false;
                // A single generic message is shown; the exception itself is neither kept nor
                // displayed, because the catch has no variable.
                MessageBox.Show("Error", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
