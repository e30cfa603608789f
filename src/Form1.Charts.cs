/*
 * Sets up the line charts on three ZedGraph controls (Acc, Gyr and Mag), each showing three curves
 * named X, Y and Z in red, green and blue, drawn from point lists held in form fields.
 * CrearGraficosAcc, CrearGraficosGyr and CrearGraficosMag each take their control's GraphPane, add
 * the curves, then apply the same axis ranges, grid, fill and scroll settings, and finish with
 * AxisChange followed by Invalidate. CrearGraficosCua adds groups of four curves to the same Acc
 * pane that CrearGraficosAcc uses, so calling both leaves both sets of curves there. AddCurve
 * appends on every call, so calling any of these methods twice adds duplicate curves.
 */
using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

namespace EntornoDesarrolloAlgoritmo
{
    public partial class Form1 : Form
    {
        #region CreateGraph

        /// <summary>
        /// Stores the pane and the three curves in form fields so other code can reach them. The
        /// lists MyListAccX, MyListAccY and MyListAccZ must already be assigned, since AddCurve
        /// receives them here.
        /// </summary>
        private void CrearGraficosAcc()
        {
            // Later statements change this pane object in place, so every setting below shows up
            // in zedGraphControl_Acc.
            MyPaneAcc = zedGraphControl_Acc.GraphPane;

            // SymbolType.None together with Symbol.IsVisible = false draws each curve as a plain
            // line with no point markers.
            MyLineCurveAccX = MyPaneAcc.AddCurve("X", MyListAccX,
                                Color.FromArgb(255, 0, 0), SymbolType.None);
            // IsOptimizedDraw lets ZedGraph skip points that fall on the same pixel, which keeps
            // redraws cheap when the lists grow long.
            MyLineCurveAccX.Line.IsOptimizedDraw = true;
            MyLineCurveAccX.Symbol.IsVisible = false;

            MyLineCurveAccY = MyPaneAcc.AddCurve("Y", MyListAccY,
                                Color.FromArgb(0, 255, 0), SymbolType.None);
            MyLineCurveAccY.Line.IsOptimizedDraw = true;
            MyLineCurveAccY.Symbol.IsVisible = false;

            MyLineCurveAccZ = MyPaneAcc.AddCurve("Z", MyListAccZ,
                                Color.FromArgb(0, 0, 255), SymbolType.None);
            MyLineCurveAccZ.Line.IsOptimizedDraw = true;
            MyLineCurveAccZ.Symbol.IsVisible = false;

            // Curves from AddCurve are already visible, so these three lines restate the default
            // and give one place to hide a single axis.
            MyLineCurveAccX.IsVisible = true;
            MyLineCurveAccY.IsVisible = true;
            MyLineCurveAccZ.IsVisible = true;
            // The legend stays hidden; the font size only takes effect if the legend is turned on
            // later.
            MyPaneAcc.Legend.IsVisible = false;
            MyPaneAcc.Legend.FontSpec.Size = 14.0F;
            // The caption goes on the ultraTile that holds this chart, because the pane title
            // below is hidden.
            ultraTile1.Caption = "X [value]";

            // As with the legend, the title and Y axis title get text but stay hidden; the X axis
            // title "FRAME" is the only axis title shown.
            MyPaneAcc.Title.IsVisible = false;
            MyPaneAcc.Title.Text = "X";
            MyPaneAcc.XAxis.Title.Text = "FRAME";
            MyPaneAcc.YAxis.Title.Text = "VALUE";
            MyPaneAcc.YAxis.Title.IsVisible = false;
            MyPaneAcc.XAxis.MajorGrid.IsVisible = true;
            MyPaneAcc.YAxis.Scale.FontSpec.FontColor = Color.Black;
            MyPaneAcc.YAxis.Title.FontSpec.FontColor = Color.Black;
            // Setting Min and Max turns off ZedGraph's auto range for those bounds, so AxisChange
            // keeps the X axis at 0 to 500. With MajorStep 100 the grid lines and labels fall at
            // 0, 100, 200, 300, 400 and 500.
            MyPaneAcc.XAxis.Scale.Min = 0;
            MyPaneAcc.XAxis.Scale.Max = 500;
            MyPaneAcc.XAxis.Scale.MajorStep = 100;

            // Tics are drawn only on the left Y axis, not mirrored on the right edge, and no extra
            // line is drawn at Y = 0.
            MyPaneAcc.YAxis.MajorTic.IsOpposite = false;
            MyPaneAcc.YAxis.MinorTic.IsOpposite = false;
            MyPaneAcc.YAxis.MajorGrid.IsZeroLine = false;
            MyPaneAcc.YAxis.Scale.Align = AlignP.Inside;
            // A fixed range of -1.05 to 1.05 leaves 0.05 of space above and below values of
            // exactly ±1, so those values do not sit on the chart frame. Values outside this range
            // are drawn off the plot area.
            MyPaneAcc.YAxis.Scale.Min = -1.05;
            MyPaneAcc.YAxis.Scale.Max = 1.05;
            // The second Y axis is hidden; its colours, tics, grid and alignment only matter if it
            // is shown later.
            MyPaneAcc.Y2Axis.IsVisible = false;
            MyPaneAcc.Y2Axis.Scale.FontSpec.FontColor = Color.Blue;
            MyPaneAcc.Y2Axis.Title.FontSpec.FontColor = Color.Blue;
            MyPaneAcc.Y2Axis.MajorTic.IsOpposite = false;
            MyPaneAcc.Y2Axis.MinorTic.IsOpposite = false;
            MyPaneAcc.Y2Axis.MajorGrid.IsVisible = true;
            MyPaneAcc.Y2Axis.Scale.Align = AlignP.Inside;
            // Fills the plot area with a gradient from white to light gray at a 45 degree angle.
            MyPaneAcc.Chart.Fill = new Fill(Color.White, Color.LightGray, 45.0F);
            // With both scroll bars off and no automatic scroll range, the view stays on the fixed
            // axis ranges set above.
            zedGraphControl_Acc.IsShowHScrollBar = false;
            zedGraphControl_Acc.IsShowVScrollBar = false;
            zedGraphControl_Acc.IsAutoScrollRange = false;
            zedGraphControl_Acc.IsScrollY2 = false;
            // AxisChange has to come after the scale settings so that the layout and tic positions
            // are worked out from them. Invalidate then asks the control to repaint with the new
            // pane.
            zedGraphControl_Acc.AxisChange();
            zedGraphControl_Acc.Invalidate();

        }
        /// <summary>
        /// Same layout as CrearGraficosAcc, applied to zedGraphControl_Gyr with the MyListGyr lists
        /// and stored in the MyLineCurveGyr fields.
        /// </summary>
        private void CrearGraficosGyr()
        {
            MyPaneGyr = zedGraphControl_Gyr.GraphPane;

            MyLineCurveGyrX = MyPaneGyr.AddCurve("X", MyListGyrX,
                                Color.FromArgb(255, 0, 0), SymbolType.None);
            MyLineCurveGyrX.Line.IsOptimizedDraw = true;
            MyLineCurveGyrX.Symbol.IsVisible = false;

            MyLineCurveGyrY = MyPaneGyr.AddCurve("Y", MyListGyrY,
                                Color.FromArgb(0, 255, 0), SymbolType.None);
            MyLineCurveGyrY.Line.IsOptimizedDraw = true;
            MyLineCurveGyrY.Symbol.IsVisible = false;

            MyLineCurveGyrZ = MyPaneGyr.AddCurve("Z", MyListGyrZ,
                                Color.FromArgb(0, 0, 255), SymbolType.None);
            MyLineCurveGyrZ.Line.IsOptimizedDraw = true;
            MyLineCurveGyrZ.Symbol.IsVisible = false;

            // Here the Visible flags of the three curves are not set, which leaves them at the
            // AddCurve default.
            MyPaneGyr.Legend.FontSpec.Size = 14.0F;
            MyPaneGyr.Legend.IsVisible = false;
            // This chart's caption goes on ultraTile3, and the pane title text is "Y".
            ultraTile3.Caption = "Y [value]";

            MyPaneGyr.Title.IsVisible = false;
            MyPaneGyr.Title.Text = "Y";
            MyPaneGyr.XAxis.Title.Text = "FRAME";
            MyPaneGyr.YAxis.Title.Text = "VALUE";
            MyPaneGyr.YAxis.Title.IsVisible = false;
            MyPaneGyr.XAxis.MajorGrid.IsVisible = true;
            MyPaneGyr.YAxis.Scale.FontSpec.FontColor = Color.Black;
            MyPaneGyr.YAxis.Title.FontSpec.FontColor = Color.Black;
            MyPaneGyr.XAxis.Scale.Min = 0;
            MyPaneGyr.XAxis.Scale.Max = 500;
            MyPaneGyr.XAxis.Scale.MajorStep = 100;

            MyPaneGyr.YAxis.MajorTic.IsOpposite = false;
            MyPaneGyr.YAxis.MinorTic.IsOpposite = false;
            MyPaneGyr.YAxis.MajorGrid.IsZeroLine = false;
            MyPaneGyr.YAxis.Scale.Align = AlignP.Inside;
            // Uses the same fixed range of -1.05 to 1.05 as the other panes, so all three charts
            // share one vertical scale.
            MyPaneGyr.YAxis.Scale.Min = -1.05;
            MyPaneGyr.YAxis.Scale.Max = 1.05;
            MyPaneGyr.Y2Axis.IsVisible = false;
            MyPaneGyr.Y2Axis.Scale.FontSpec.FontColor = Color.Blue;
            MyPaneGyr.Y2Axis.Title.FontSpec.FontColor = Color.Blue;
            MyPaneGyr.Y2Axis.MajorTic.IsOpposite = false;
            MyPaneGyr.Y2Axis.MinorTic.IsOpposite = false;
            MyPaneGyr.Y2Axis.MajorGrid.IsVisible = true;
            MyPaneGyr.Y2Axis.Scale.Align = AlignP.Inside;
            MyPaneGyr.Chart.Fill = new Fill(Color.White, Color.LightGray, 45.0F);
            zedGraphControl_Gyr.IsShowHScrollBar = false;
            zedGraphControl_Gyr.IsShowVScrollBar = false;
            zedGraphControl_Gyr.IsAutoScrollRange = false;
            zedGraphControl_Gyr.IsScrollY2 = false;
            // Recomputes the axis layout once all settings are in place, then queues a repaint.
            zedGraphControl_Gyr.AxisChange();
            zedGraphControl_Gyr.Invalidate();

        }
        /// <summary>
        /// Same layout again for zedGraphControl_Mag and the MyListMag lists, with ultraTile4 as
        /// the caption holder.
        /// </summary>
        private void CrearGraficosMag()
        {
            MyPaneMag = zedGraphControl_Mag.GraphPane;

            MyLineCurveMagX = MyPaneMag.AddCurve("X", MyListMagX,
                                Color.FromArgb(255, 0, 0), SymbolType.None);
            MyLineCurveMagX.Line.IsOptimizedDraw = true;
            MyLineCurveMagX.Symbol.IsVisible = false;

            MyLineCurveMagY = MyPaneMag.AddCurve("Y", MyListMagY,
                                Color.FromArgb(0, 255, 0), SymbolType.None);
            MyLineCurveMagY.Line.IsOptimizedDraw = true;
            MyLineCurveMagY.Symbol.IsVisible = false;

            MyLineCurveMagZ = MyPaneMag.AddCurve("Z", MyListMagZ,
                                Color.FromArgb(0, 0, 255), SymbolType.None);
            MyLineCurveMagZ.Line.IsOptimizedDraw = true;
            MyLineCurveMagZ.Symbol.IsVisible = false;

            MyPaneMag.Legend.FontSpec.Size = 14.0F;
            MyPaneMag.Legend.IsVisible = false;
            // The caption "Z [value]" sets this tile apart from the "X" and "Y" tiles set by the
            // two methods above.
            ultraTile4.Caption = "Z [value]";

            MyPaneMag.Title.IsVisible = false;
            MyPaneMag.Title.Text = "Z";
            MyPaneMag.XAxis.Title.Text = "FRAME";
            MyPaneMag.YAxis.Title.Text = "VALUE";
            MyPaneMag.YAxis.Title.IsVisible = false;
            MyPaneMag.XAxis.MajorGrid.IsVisible = true;
            MyPaneMag.YAxis.Scale.FontSpec.FontColor = Color.Black;
            MyPaneMag.YAxis.Title.FontSpec.FontColor = Color.Black;
            MyPaneMag.XAxis.Scale.Min = 0;
            MyPaneMag.XAxis.Scale.Max = 500;
            MyPaneMag.XAxis.Scale.MajorStep = 100;

            MyPaneMag.YAxis.MajorTic.IsOpposite = false;
            MyPaneMag.YAxis.MinorTic.IsOpposite = false;
            MyPaneMag.YAxis.MajorGrid.IsZeroLine = false;
            MyPaneMag.YAxis.Scale.Align = AlignP.Inside;
            // The vertical range matches the other two panes.
            MyPaneMag.YAxis.Scale.Min = -1.05;
            MyPaneMag.YAxis.Scale.Max = 1.05;
            MyPaneMag.Y2Axis.IsVisible = false;
            MyPaneMag.Y2Axis.Scale.FontSpec.FontColor = Color.Blue;
            MyPaneMag.Y2Axis.Title.FontSpec.FontColor = Color.Blue;
            MyPaneMag.Y2Axis.MajorTic.IsOpposite = false;
            MyPaneMag.Y2Axis.MinorTic.IsOpposite = false;
            MyPaneMag.Y2Axis.MajorGrid.IsVisible = true;
            MyPaneMag.Y2Axis.Scale.Align = AlignP.Inside;
            MyPaneMag.Chart.Fill = new Fill(Color.White, Color.LightGray, 45.0F);
            zedGraphControl_Mag.IsShowHScrollBar = false;
            zedGraphControl_Mag.IsShowVScrollBar = false;
            zedGraphControl_Mag.IsAutoScrollRange = false;
            zedGraphControl_Mag.IsScrollY2 = false;
            // Recomputes the axis layout and then queues a repaint, as the other methods do.
            zedGraphControl_Mag.AxisChange();
            zedGraphControl_Mag.Invalidate();
        }
        /// <summary>
        /// Adds groups of four curves (W, X, Y, Z) to the Acc pane, one group for each number from
        /// the argument down to 1. It reuses the axis settings of CrearGraficosAcc.
        /// </summary>
        private void CrearGraficosCua(int sensores)
        {
            // Fetches the Acc pane again, so this method works without CrearGraficosAcc having
            // run. If that method did run, its X, Y and Z curves stay on the pane next to these.
            MyPaneAcc = zedGraphControl_Acc.GraphPane;

            // The cases fall through with goto, so a higher count also adds every lower group. For
            // example, sensores = 3 adds groups 3, 2 and 1, which makes 12 curves.
            switch (sensores)
            {
                // Group 4 is added first, so it comes before the lower groups in the pane's curve
                // list.
                case 4:
                    MyLineCurveCuaW4 = MyPaneAcc.AddCurve("qW4", MyListCuaW4,
                                Color.FromArgb(128, 64, 64), SymbolType.None);
                    MyLineCurveCuaX4 = MyPaneAcc.AddCurve("qX4", MyListCuaX4,
                                Color.FromArgb(255, 0, 128), SymbolType.None);
                    MyLineCurveCuaY4 = MyPaneAcc.AddCurve("qY4", MyListCuaY4,
                                Color.FromArgb(0, 0, 0), SymbolType.None);
                    MyLineCurveCuaZ4 = MyPaneAcc.AddCurve("qZ4", MyListCuaZ4,
                                Color.FromArgb(128, 128, 128), SymbolType.None);
                    MyLineCurveCuaW4.Line.IsOptimizedDraw = true;
                    MyLineCurveCuaW4.Symbol.IsVisible = false;

                    MyLineCurveCuaX4.Line.IsOptimizedDraw = true;
                    MyLineCurveCuaX4.Symbol.IsVisible = false;

                    MyLineCurveCuaY4.Line.IsOptimizedDraw = true;
                    MyLineCurveCuaY4.Symbol.IsVisible = false;

                    MyLineCurveCuaZ4.Line.IsOptimizedDraw = true;
                    MyLineCurveCuaZ4.Symbol.IsVisible = false;
                    // Carries on to add group 3, and from there groups 2 and 1.
                    goto case 3;

                case 3:
                    MyLineCurveCuaW3 = MyPaneAcc.AddCurve("qW3", MyListCuaW3,
                                Color.FromArgb(255, 0, 255), SymbolType.None);
                    MyLineCurveCuaX3 = MyPaneAcc.AddCurve("qX3", MyListCuaX3,
                                Color.FromArgb(255, 190, 0), SymbolType.None);
                    MyLineCurveCuaY3 = MyPaneAcc.AddCurve("qY3", MyListCuaY3,
                                Color.FromArgb(128, 128, 64), SymbolType.None);
                    MyLineCurveCuaZ3 = MyPaneAcc.AddCurve("qZ3", MyListCuaZ3,
                                Color.FromArgb(64, 128, 128), SymbolType.None);
                    MyLineCurveCuaW3.Line.IsOptimizedDraw = true;
                    MyLineCurveCuaW3.Symbol.IsVisible = false;

                    MyLineCurveCuaX3.Line.IsOptimizedDraw = true;
                    MyLineCurveCuaX3.Symbol.IsVisible = false;

                    MyLineCurveCuaY3.Line.IsOptimizedDraw = true;
                    MyLineCurveCuaY3.Symbol.IsVisible = false;

                    MyLineCurveCuaZ3.Line.IsOptimizedDraw = true;
                    MyLineCurveCuaZ3.Symbol.IsVisible = false;

                    goto case 2;

                case 2:
                    MyLineCurveCuaW2 = MyPaneAcc.AddCurve("qW2", MyListCuaW2,
                                Color.FromArgb(255, 128, 128), SymbolType.None);
                    MyLineCurveCuaX2 = MyPaneAcc.AddCurve("qX2", MyListCuaX2,
                                Color.FromArgb(255, 128, 0), SymbolType.None);
                    MyLineCurveCuaY2 = MyPaneAcc.AddCurve("qY2", MyListCuaY2,
                                Color.FromArgb(0, 128, 0), SymbolType.None);
                    MyLineCurveCuaZ2 = MyPaneAcc.AddCurve("qZ2", MyListCuaZ2,
                                Color.FromArgb(128, 0, 64), SymbolType.None);
                    MyLineCurveCuaW2.Line.IsOptimizedDraw = true;
                    MyLineCurveCuaW2.Symbol.IsVisible = false;

                    MyLineCurveCuaX2.Line.IsOptimizedDraw = true;
                    MyLineCurveCuaX2.Symbol.IsVisible = false;

                    MyLineCurveCuaY2.Line.IsOptimizedDraw = true;
                    MyLineCurveCuaY2.Symbol.IsVisible = false;

                    MyLineCurveCuaZ2.Line.IsOptimizedDraw = true;
                    MyLineCurveCuaZ2.Symbol.IsVisible = false;

                    goto case 1;

                // Group 1 is reached for every count from 1 to 4. Its curves go into the
                // unsuffixed MyLineCurveCua fields but read from the MyListCua…1 lists, and X, Y
                // and Z reuse the red, green and blue of the single-sensor charts.
                case 1:
                    MyLineCurveCuaW = MyPaneAcc.AddCurve("qW1", MyListCuaW1,
                                Color.FromArgb(190, 190, 64), SymbolType.None);
                    MyLineCurveCuaX = MyPaneAcc.AddCurve("qX1", MyListCuaX1,
                                Color.FromArgb(255, 0, 0), SymbolType.None);
                    MyLineCurveCuaY = MyPaneAcc.AddCurve("qY1", MyListCuaY1,
                                Color.FromArgb(0, 255, 0), SymbolType.None);
                    MyLineCurveCuaZ = MyPaneAcc.AddCurve("qZ1", MyListCuaZ1,
                                Color.FromArgb(0, 0, 255), SymbolType.None);
                    MyLineCurveCuaW.Line.IsOptimizedDraw = true;
                    MyLineCurveCuaW.Symbol.IsVisible = false;

                    MyLineCurveCuaX.Line.IsOptimizedDraw = true;
                    MyLineCurveCuaX.Symbol.IsVisible = false;

                    MyLineCurveCuaY.Line.IsOptimizedDraw = true;
                    MyLineCurveCuaY.Symbol.IsVisible = false;

                    MyLineCurveCuaZ.Line.IsOptimizedDraw = true;
                    MyLineCurveCuaZ.Symbol.IsVisible = false;
                    break;

                // A count of 0, a negative number or anything above 4 adds no curves, but the pane
                // still gets all the settings below.
                default:
                    break;
            }
            // From here the pane setup matches CrearGraficosAcc line for line, so a change to the
            // Acc chart's look has to be made in both places.
            MyPaneAcc.Legend.IsVisible = false;
            MyPaneAcc.Legend.FontSpec.Size = 14.0F;
            ultraTile1.Caption = "X [value]";

            MyPaneAcc.Title.IsVisible = false;
            MyPaneAcc.Title.Text = "X";
            MyPaneAcc.XAxis.Title.Text = "FRAME";
            MyPaneAcc.YAxis.Title.Text = "VALUE";
            MyPaneAcc.YAxis.Title.IsVisible = false;
            MyPaneAcc.XAxis.MajorGrid.IsVisible = true;
            MyPaneAcc.YAxis.Scale.FontSpec.FontColor = Color.Black;
            MyPaneAcc.YAxis.Title.FontSpec.FontColor = Color.Black;
            MyPaneAcc.XAxis.Scale.Min = 0;
            MyPaneAcc.XAxis.Scale.Max = 500;
            MyPaneAcc.XAxis.Scale.MajorStep = 100;

            MyPaneAcc.YAxis.MajorTic.IsOpposite = false;
            MyPaneAcc.YAxis.MinorTic.IsOpposite = false;
            MyPaneAcc.YAxis.MajorGrid.IsZeroLine = false;
            MyPaneAcc.YAxis.Scale.Align = AlignP.Inside;
            // Uses the same fixed Y range of -1.05 to 1.05, so curves with values beyond ±1.05 run
            // past the visible area.
            MyPaneAcc.YAxis.Scale.Min = -1.05;
            MyPaneAcc.YAxis.Scale.Max = 1.05;
            MyPaneAcc.Y2Axis.IsVisible = false;
            MyPaneAcc.Y2Axis.Scale.FontSpec.FontColor = Color.Blue;
            MyPaneAcc.Y2Axis.Title.FontSpec.FontColor = Color.Blue;
            MyPaneAcc.Y2Axis.MajorTic.IsOpposite = false;
            MyPaneAcc.Y2Axis.MinorTic.IsOpposite = false;
            MyPaneAcc.Y2Axis.MajorGrid.IsVisible = true;
            MyPaneAcc.Y2Axis.Scale.Align = AlignP.Inside;
            MyPaneAcc.Chart.Fill = new Fill(Color.White, Color.LightGray, 45.0F);
            zedGraphControl_Acc.IsShowHScrollBar = false;
            zedGraphControl_Acc.IsShowVScrollBar = false;
            zedGraphControl_Acc.IsAutoScrollRange = false;
            zedGraphControl_Acc.IsScrollY2 = false;
            // AxisChange and then Invalidate run even when no curves were added, so the empty pane
            // is still laid out and repainted.
            zedGraphControl_Acc.AxisChange();
            zedGraphControl_Acc.Invalidate();
        }
        #endregion CreateGraph
    }
}
