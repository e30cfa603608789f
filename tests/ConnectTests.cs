/*
 * Connection tests: two sensors connect on COM1 and COM2 and appear in the axis tree with part of
 * their serial numbers, then Disconnect closes both ports and disables the controls again. Failed
 * attempts (no port picked, a picked port missing from SENSOR_PORTS, a second sensor gone) must
 * leave the controls disconnected and must not stop a later connect from succeeding.
 */
using System;
using System.Windows.Forms;
using EntornoDesarrolloAlgoritmo;
using Xunit;

namespace Tests
{
    public class ConnectTests
    {
        [Fact]
        public void TwoSensorsConnectAndShowTheirSerialNumbersThenDisconnect()
        {
            using (var ui = new Ui())
            {
                ui.Connect(2);
                Assert.Contains(ui.Messages, m => m.Contains("Tech IMU 1") && m.Contains("Tech IMU 2"));
                TreeView tree = ui.Get<TreeView>("arbolEjes");
                Assert.Equal(2, tree.Nodes.Count);
                // Each node shows the 8 characters of its sensor's serial that start at index 12.
                Assert.Equal("Tech IMU 1 - " + ui.Get<string>("serial1").Substring(12, 8), tree.Nodes["TechIMU1"].Text);
                Assert.Equal("Tech IMU 2 - " + ui.Get<string>("serial2").Substring(12, 8), tree.Nodes["TechIMU2"].Text);
                // Substring(13) skips the 13 characters of "Tech IMU n - ", so the two serial
                // parts shown must differ.
                Assert.NotEqual(tree.Nodes[0].Text.Substring(13), tree.Nodes[1].Text.Substring(13));
                Assert.True(ui.Get<GroupBox>("groupBox2").Enabled);

                // The port objects are read before Disconnect, so the checks below look at the
                // same instances.
                SerialPort port1 = ui.Get<SerialPort>("_serialPort"), port2 = ui.Get<SerialPort>("_serialPort2");
                ui.Click("button_disc");
                Assert.False(port1.IsOpen);
                Assert.False(port2.IsOpen);
                Assert.False(ui.Get<GroupBox>("groupBox2").Enabled);
                Assert.False(ui.Get<CheckBox>("checkBox_IMU1").Checked);
                Assert.Contains(ui.Messages, m => m.Contains("Disconnect"));
            }
        }

        [Fact]
        public void ConnectWithoutAPortOrWithAGoneSensorLeavesTheControlsDisconnected()
        {
            using (var ui = new Ui())
            {
                ui.Get<CheckBox>("checkBox_IMU1").Checked = true;
                // No port is selected in the combo box, so the attempt fails with the generic
                // error box.
                ui.Click("button_Connect");
                Assert.Equal(new[] { "Error: Error" }, ui.Messages);
                Assert.False(ui.Get<GroupBox>("groupBox2").Enabled);
                Assert.False(ui.Get<CheckBox>("checkBox_IMU1").Checked);

                ui.Messages.Clear();
                ui.Get<CheckBox>("checkBox_IMU1").Checked = true;
                ui.Get<ComboBox>("comboBox_Connect").SelectedItem = "COM2";
                // The port list is changed after the window opened, and COM2, the port picked for
                // sensor 1, is no longer among the sensors.
                Environment.SetEnvironmentVariable("SENSOR_PORTS", "COM1");
                ui.Click("button_Connect");
                Assert.Equal(new[] { "INFO: Tech IMU 1 ERROR" }, ui.Messages);
                Assert.False(ui.Get<GroupBox>("groupBox2").Enabled);
                Assert.False(ui.Get<SerialPort>("_serialPort").IsOpen);

                // Sensor 2 gone while sensor 1 answers: once it is back, a second Connect finds
                // both, as no port stays held by the failed attempt.
                Environment.SetEnvironmentVariable("SENSOR_PORTS", "COM1 COM3 COM4 COM5");
                ui.Messages.Clear();
                ui.Connect(2);
                // Only sensor 2's port, COM2, is missing, so the error names sensor 2.
                Assert.Equal(new[] { "INFO: Tech IMU 2 ERROR" }, ui.Messages);
                Environment.SetEnvironmentVariable("SENSOR_PORTS", "COM1 COM2 COM3 COM4");
                ui.Connect(2);
                Assert.Contains(ui.Messages, m => m.Contains("Tech IMU 1: ") && m.Contains("Tech IMU 2: "));
                Assert.True(ui.Get<GroupBox>("groupBox2").Enabled);
            }
        }
    }
}
