/*
 * Start-up tests: the four connection combo boxes list the ports given in SENSOR_PORTS and follow
 * later changes to it while the window runs. Closing the window closes every open sensor port.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using EntornoDesarrolloAlgoritmo;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowListsThePortsFound()
        {
            using (var ui = new Ui("COM1 COM3 COM7"))
            {
                Assert.True(ui.Form.Visible);
                foreach (string box in new[] { "comboBox_Connect", "comboBox_Connect2", "comboBox_Connect3", "comboBox_Connect4" })
                {
                    var items = ui.Get<ComboBox>(box).Items;
                    // The first three items must equal the port names in the same order, and the
                    // next line rules out any others.
                    Assert.Equal(SerialPort.GetPortNames(), new[] { items[0], items[1], items[2] });
                    Assert.Equal(3, items.Count);
                }
            }
        }
    

        [Fact]
        public void PortListsFollowASensorPluggedInOrOut()
        {
            using (var ui = new Ui("COM1 COM2"))
            {
                string[] boxes = { "comboBox_Connect", "comboBox_Connect2", "comboBox_Connect3", "comboBox_Connect4" };
                Environment.SetEnvironmentVariable("SENSOR_PORTS", "COM1 COM2 COM5");
                // The lists update on their own while the window runs, so the test polls for up to
                // three seconds.
                Assert.True(ui.Wait(3000, () => boxes.All(b => ui.Get<ComboBox>(b).Items.Contains("COM5"))));
                Environment.SetEnvironmentVariable("SENSOR_PORTS", "COM2");
                // Removing ports must shrink every list to exactly COM2, not merely add to it.
                Assert.True(ui.Wait(3000, () => boxes.All(b => ui.Get<ComboBox>(b).Items.Cast<string>().SequenceEqual(new[] { "COM2" }))));
            }
        }

        [Fact]
        public void ClosingTheWindowClosesEveryOpenPort()
        {
            using (var ui = new Ui())
            {
                ui.Connect(3);
                SerialPort[] ports = { ui.Get<SerialPort>("_serialPort"), ui.Get<SerialPort>("_serialPort2"), ui.Get<SerialPort>("_serialPort3") };
                Assert.All(ports, p => Assert.True(p.IsOpen));
                // Closing the window, rather than disposing it, must already close the three
                // ports.
                ui.Form.Close();
                Assert.All(ports, p => Assert.False(p.IsOpen));
            }
        }
    }
}
