/*
 * Tests of Form1's calibration, Kalman and help buttons, driven through the Ui helper, which
 * records each message box as "caption: text" and passes any other modal window to OnDialog. The
 * calibration tests write a generated tab-separated file through a file dialog and read it back
 * into the frmCalibracion grid. A bad value must be reported by its position. The Kalman test
 * fills the two noise fields of its window and sends twice. The help test points Mono's help
 * viewer variable at a script that logs the path it is given.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EntornoDesarrolloAlgoritmo;
using Xunit;

namespace Tests
{
    public class CalibrationTests
    {
        /// <summary>19 lines of 3 tab-separated values, value i being 1.25 i - 7; line 5 as given.</summary>
        private static string CalibrationFile(string fifth)
        {
            // GetTempFileName creates an empty file with a fresh name, and WriteAllLines then
            // overwrites it, so each call gives a separate path.
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, Enumerable.Range(0, 19).Select(l => l == 4 ? fifth
                : string.Join("\t", Enumerable.Range(3 * l, 3).Select(i => Value(i)))));
            return path;
        }

        private static string Value(int i)
        {
            // The invariant culture keeps a dot as the decimal separator whatever the machine's
            // culture, so the grid's cells can be compared with the same text.
            return (i * 1.25 - 7).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        [Fact]
        public void WrittenCalibrationIsReadBack()
        {
            using (var ui = new Ui())
            {
                // These are Value(12), Value(13) and Value(14), since 12 × 1.25 − 7 = 8. The file
                // therefore follows the regular sequence throughout.
                string path = CalibrationFile("8\t9.25\t10.5");
                ui.OnDialog = f => Ui.ChooseFile(f, path);
                // Connecting shows its own message boxes, so they are cleared before the write is
                // checked.
                ui.Connect(1);
                ui.Messages.Clear();
                ui.Click("button_WF");
                Assert.Equal(new[] { "OK: CALIBRATION" }, ui.Messages);

                ui.Click("button_RF");
                // The click returns while the window is still open, so the window is shown without
                // a modal loop and is found among the open forms.
                Form shown = Ui.OpenForms().OfType<frmCalibracion>().Single();
                DataGridView grid = shown.Controls.OfType<DataGridView>().Single();
                Assert.Equal(19, grid.RowCount);
                for (int i = 0; i < 57; i++)
                {
                    // Value i lands in row i / 3, column i % 3. For example, i = 14 gives row 4,
                    // column 2, which should read "10.5".
                    Assert.Equal(Value(i), grid.Rows[i / 3].Cells[i % 3].Value);
                }
            }
        }

        [Fact]
        public void WriteCalibrationNamesTheFailingPositionAndNeedsAConnection()
        {
            using (var ui = new Ui())
            {
                string path = CalibrationFile("8\tnine\t10.5");
                ui.OnDialog = f => Ui.ChooseFile(f, path);
                // The button is disabled while nothing is connected, so its handler is called
                // directly and must refuse with NO CONNECT.
                ui.Handler("button_WF_Click");
                ui.Connect(1);
                ui.Click("button_WF");
                Assert.Equal("ERROR: NO CONNECT", ui.Messages[0]);
                Assert.Equal(": Fallo en la posición nº 14", ui.Messages.Last());
            }
        }

        [Fact]
        public void KalmanWindowSendsTheNoiseValuesToSensor1()
        {
            using (var ui = new Ui())
            {
                ui.OnDialog = f =>
                {
                    // The fields are taken in the order of the window's Controls collection: the
                    // first is set to 0.01, the second to ±0.5.
                    var fields = f.Controls.OfType<NumericUpDown>().ToArray();
                    Button send = f.Controls.OfType<Button>().Single();
                    fields[0].Value = 0.01m;
                    fields[1].Value = 0.5m;
                    send.PerformClick();
                    // The same window sends a second time with a negative value, and the device's
                    // answer is expected as an error this time.
                    fields[1].Value = -0.5m;
                    send.PerformClick();
                    f.Close();
                };
                // Without a connection, each of the two sends reports NO CONNECT on its own, and
                // the window stays usable for both.
                ui.Handler("button1_Click");
                Assert.Equal(new[] { "ERROR: NO CONNECT", "ERROR: NO CONNECT" }, ui.Messages);
                ui.Connect(1);
                ui.Messages.Clear();
                ui.Click("button1");
                Assert.Equal(new[] { "OK: KALMAN", "ERROR: KALMAN" }, ui.Messages);
                Assert.True(ui.Get<SerialPort>("_serialPort").IsOpen);
            }
        }

        [Fact]
        public void HelpOpensTheHelpFileBesideTheProgram()
        {
            string log = Path.GetTempFileName(), viewer = Path.GetTempFileName();
            // The script writes its first argument into the log file, which records the path the
            // program asks to open.
            File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > " + log + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
            using (var ui = new Ui())
            {
                ui.Click("button_help");
                // The viewer runs as a separate process, so the test polls up to five seconds for
                // the log to fill.
                Assert.True(ui.Wait(5000, () => new FileInfo(log).Length > 0));
                string opened = File.ReadAllText(log).Trim();
                // The viewer gets the file beside the running program; the build puts it beside Form1's.
                Assert.Equal(Path.Combine(Application.StartupPath, "Help Tech IMU 3D USB.chm"), opened);
                // CodeBase is a URI, and LocalPath turns it into a file path for the folder of
                // Form1's assembly.
                string shipped = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Form1).Assembly.CodeBase).LocalPath), Path.GetFileName(opened));
                // Beyond the path matching, the help file must really ship there and begin with
                // the ITSF header.
                Assert.Equal("ITSF", new string(File.ReadAllBytes(shipped).Take(4).Select(b => (char)b).ToArray()));
            }
        }
    }
}
