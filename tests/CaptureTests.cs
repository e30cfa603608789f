/*
 * Capture tests connect the sensors and capture through Ui.Capture, which ticks a mode's radio
 * button, sets the frequency, schedules a Stop click and clicks Start. The mode theory checks, for
 * each sensor, that the frame counters, the raised frame events, the stored frame arrays and the
 * rolling graph lists agree. It also checks that capture really ends at Stop. A second test checks
 * Start's refusals. The align test uses MatrixLibrary products to show that sensor 2's frames,
 * once aligned, match sensor 1's reference matrix.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using EntornoDesarrolloAlgoritmo;
using MatrixLibrary;
using Xunit;
using ZedGraph;

namespace Tests
{
    public class CaptureTests
    {
        /// <summary>
        /// Each row gives the mode's radio button, the middle of its two FrameReceived event names,
        /// the length of every stored frame, and the graph list whose count follows sensor 1's
        /// frames.
        /// </summary>
        [Theory]
        [InlineData(1, "Digital", 10, "MyListAccX")]
        [InlineData(2, "Fisicos", 10, "MyListAccX")]
        [InlineData(3, "AlgoritmoT", 10, "MyListAccX")]
        [InlineData(4, "Algoritmo", 19, "MyListAccX")]
        [InlineData(5, "Cuaternio", 4, "MyListCuaW1")]
        [InlineData(6, "CuaternioF", 14, "MyListCuaW1")]
        public void EachModeCapturesFromBothSensorsUntilStop(int mode, string type, int length, string list)
        {
            using (var ui = new Ui())
            {
                int raised1 = 0, raised2 = 0;
                // The events are looked up by name through reflection, so one theory covers the
                // six event pairs.
                typeof(Form1).GetEvent("FrameReceived" + type + "IMU1").AddEventHandler(ui.Form, new EventHandler((s, e) => raised1++));
                typeof(Form1).GetEvent("FrameReceived" + type + "IMU2").AddEventHandler(ui.Form, new EventHandler((s, e) => raised2++));
                ui.Connect(2);
                ui.Capture(mode);

                int frames = ui.Get<int>("NumFrames");
                // At 50 Hz for 1.5 s about 75 frames are expected; the range 40 to 120 leaves room
                // for timing.
                Assert.InRange(frames, 40, 120);
                Assert.InRange(ui.Get<int>("NumFrames2"), 40, 120);
                Assert.Equal(frames, raised1);
                Assert.Equal(ui.Get<int>("NumFrames2"), raised2);
                ArrayList frames1 = ui.Get<ArrayList>("MyFrame"), frames2 = ui.Get<ArrayList>("MyFrame2");
                Assert.Equal(frames, frames1.Count);
                Assert.All(frames1.ToArray(), f => Assert.Equal(length, ((Array)f).Length));
                Assert.All(frames2.ToArray(), f => Assert.Equal(length, ((Array)f).Length));
                Assert.Equal(frames, ui.Get<RollingPointPairList>(list).Count);
                // The graph's last point holds the first entry of the last stored frame, compared
                // to 5 decimals.
                Assert.Equal(Convert.ToDouble(((Array)frames1[frames - 1]).GetValue(0)), ui.Get<RollingPointPairList>(list)[frames - 1].Y, 5);
                // Sensor 2's list name drops the "1" and appends "2". For example, "MyListCuaW1"
                // becomes "MyListCuaW2", and "MyListAccX" becomes "MyListAccX2".
                Assert.Equal(ui.Get<int>("NumFrames2"), ui.Get<RollingPointPairList>(list.Replace("1", "") + "2").Count);
                Assert.Equal("0:0:1", ui.Get<TextBox>("textBox_NumFrames").Text);

                Assert.Equal(CAPTURE_STATE.Finished, ui.Form.CaptureState);
                Assert.True(ui.Get<Button>("button_Save").Enabled);
                // After Stop, 300 ms more of pumping must add no frames and leave both port
                // buffers empty, so capture has truly ended.
                ui.Wait(300);
                Assert.Equal(frames, ui.Get<int>("NumFrames"));
                Assert.Equal(0, ui.Get<SerialPort>("_serialPort").BytesToRead);
                Assert.Equal(0, ui.Get<SerialPort>("_serialPort2").BytesToRead);
                Assert.Empty(ui.Messages.FindAll(m => !m.StartsWith("INFO: Tech IMU")));
            }
        }

        [Fact]
        public void StartRefusesAFrequencyOutOfTheModesRangeAndNoMode()
        {
            using (var ui = new Ui())
            {
                ui.Connect(1);
                ui.Messages.Clear();
                // 60 Hz is above the 50 Hz ceiling that the messages below give for modes 5 and 3.
                ui.Get<NumericUpDown>("numericUpDown_Frec").Value = 60;
                for (int mode = 1; mode <= 6; mode++)
                {
                    // All six modes are unticked so that the first Start finds no mode.
                    ui.Get<RadioButton>("radioButton" + mode).Checked = false;
                }
                ui.Click("button_STARTNEW");
                ui.Get<RadioButton>("radioButton5").Checked = true;
                ui.Click("button_STARTNEW");
                ui.Get<RadioButton>("radioButton3").Checked = true;
                ui.Click("button_STARTNEW");
                Assert.Equal(new[] { "INFO: NO MODE SELECT", "INFO: Quaternion Mode up to 50 Hz max", "INFO: Orientation Mode up to 50 Hz max" }, ui.Messages);
                ui.Wait(200);
                // None of the three refused starts may have produced frames, entered the
                // in-process state or left data waiting on the port.
                Assert.Equal(0, ui.Get<int>("NumFrames"));
                Assert.NotEqual(CAPTURE_STATE.InProccess, ui.Form.CaptureState);
                Assert.Equal(0, ui.Get<SerialPort>("_serialPort").BytesToRead);
            }
        }

        [Fact]
        public void AlignExpressesSensor2AgainstSensor1sOrientation()
        {
            using (var ui = new Ui())
            {
                var aligned = new ArrayList();
                // The ALINEANDO2 flag is recorded at each sensor 2 frame, so the first true entry
                // marks the first frame after alignment.
                ui.Form.FrameReceivedAlgoritmoTIMU2 += (s, e) => aligned.Add(ui.Form.ALINEANDO2);
                ui.Connect(2);
                // The Align click is scheduled before capture starts, to run 600 ms into the 1500
                // ms capture.
                ui.After(600, () => ui.Click("button_Alinear"));
                ui.Capture(3);

                int first = aligned.IndexOf(true);
                // The first aligned frame must have an earlier frame before it, which is the one
                // the offset was taken from.
                Assert.True(first > 0);
                ArrayList frames1 = ui.Get<ArrayList>("MyFrame"), frames2 = ui.Get<ArrayList>("MyFrame2");
                // A tolerance of 0 means the reference matrix equals one of sensor 1's stored
                // frames entry for entry.
                Assert.Contains(frames1.ToArray(), f => Same(ui.Form.DCMreferencia, (float[])f, 0));
                // The frame sensor 2 took its offset from, corrected, reads as sensor 1's reference.
                float[] own = (float[])frames2[first - 1];
                // The first nine floats of a frame fill the 3×3 matrix row by row.
                Matrix raw = new Matrix(3, 3);
                for (int i = 0; i < 9; i++)
                {
                    raw[i / 3, i % 3] = own[i];
                }
                // Multiplying the offset by sensor 2's own matrix must give the reference within
                // 1e-4.
                Assert.True(Same(ui.Form.DCMreferencia, Values(Matrix.Multiply(ui.Form.DCMoffset, raw)), 1e-4));
                float[] corrected = (float[])frames2[first];
                // The next frame is a later reading with the correction already applied, so it is
                // held to a looser 0.05.
                Assert.True(Same(ui.Form.DCMreferencia, corrected, 0.05));
                // Entry 9 is outside the matrix and must match once both values are rounded to
                // whole numbers.
                Assert.Equal(own[9], corrected[9], 0);
            }
        }

        /// <summary>
        /// The matrix is flattened row by row, the reverse of the loop that filled raw.
        /// </summary>
        private static float[] Values(Matrix m)
        {
            float[] v = new float[9];
            for (int i = 0; i < 9; i++)
            {
                v[i] = (float)m[i / 3, i % 3];
            }
            return v;
        }

        /// <summary>
        /// Returns false at the first of the nine entries that differs from the frame by more than
        /// the tolerance; a tolerance of 0 demands exact equality.
        /// </summary>
        private static bool Same(Matrix m, float[] frame, double tolerance)
        {
            for (int i = 0; i < 9; i++)
            {
                if (Math.Abs(m[i / 3, i % 3] - frame[i]) > tolerance)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
