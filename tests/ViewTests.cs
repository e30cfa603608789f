/*
 * Tests that drive the main window through the Ui helper with two connected sensors, then check
 * what the gauge and cube windows show. Actions registered with After fire during the next
 * Capture, so each After call must come before the Capture it belongs to. Ui.Get reads a named
 * member of the main window, or of the object passed first.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using EntornoDesarrolloAlgoritmo;
using OpenTK;
using Xunit;

namespace Tests
{
    public class ViewTests
    {
        [Theory]
        [InlineData(2, "g2")]
        [InlineData(5, "gCUA2")]
        public void GaugeWindowShowsItsSensorsLatestFrame(int mode, string gauge)
        {
            using (var ui = new Ui())
            {
                ui.Connect(2);
                ui.After(500, () => ui.Click("button_reloj2"));
                ui.Capture(mode);

                Form window = ui.Get<Form>(gauge);
                Assert.Contains("2", window.Text);
                Assert.Contains(ui.Get<string>("serial2"), window.Text);
                // The newest stored frame for sensor 2 is converted element by element to float
                // and must match the start of the window's values.
                float[] last = ((Array)ui.Get<ArrayList>("MyFrame2").ToArray().Last()).Cast<object>().Select(Convert.ToSingle).ToArray();
                Assert.Equal(last, Ui.Get<float[]>(window, "valores").Take(last.Length));

                // Closing it leaves the capture running.
                int frames = 0;
                ui.After(300, () => window.Close());
                // The count is read after the close at 300 ms, and the final count must exceed it
                // by at least ten.
                ui.After(900, () => frames = ui.Get<int>("NumFrames"));
                ui.Capture(mode);
                Assert.True(window.IsDisposed);
                Assert.InRange(ui.Get<int>("NumFrames"), frames + 10, int.MaxValue);
            }
        }

        [Fact]
        public void CubeFollowsTheChosenSensorsOrientation()
        {
            using (var ui = new Ui())
            {
                ui.Connect(2);
                ui.After(300, () => ui.Click("button_Cubo"));
                ui.Capture(3);
                Cube3D cube = ui.Get<Cube3D>("c");
                AssertTurnedBy(ui, cube, "MyFrame");

                // Index 1 selects the second sensor, so the cube must then follow MyFrame2.
                Ui.Get<ComboBox>(cube, "comboSensor").SelectedIndex = 1;
                Assert.Equal(2, cube.SensorSeleccionado());
                ui.Capture(3);
                AssertTurnedBy(ui, cube, "MyFrame2");
            }
        }

        /// <summary>The cube's corners are the box's turned by the sensor's last orientation.</summary>
        private static void AssertTurnedBy(Ui ui, Cube3D cube, string frames)
        {
            float[] m = (float[])ui.Get<ArrayList>(frames).ToArray().Last();
            ArrayList box = ui.Get<ArrayList>("MyCaja1");
            Vector3[] shown = Ui.Get<Vector3[]>(cube, "vertices");
            for (int i = 0; i < 8; i++)
            {
                Vector3 v = (Vector3)box[i];
                // Swapping X and Y makes an identity matrix leave each corner unchanged: with
                // m[0]=m[4]=m[8]=1 and all other entries zero, shown equals v.
                float a = v.Y, b = v.X, c = v.Z;
                Assert.Equal(a * m[1] + b * m[4] + c * m[7], shown[i].X, 4);
                Assert.Equal(a * m[0] + b * m[3] + c * m[6], shown[i].Y, 4);
                Assert.Equal(a * m[2] + b * m[5] + c * m[8], shown[i].Z, 4);
                // A rotation keeps each corner's distance from the origin.
                Assert.Equal(v.Length, shown[i].Length, 3);
            }
        }
    }
}
