/*
 * A fixed-size dialog with two numeric fields and a Send button, which is also the form's accept
 * button. Send checks the borrowed port, empties its buffers and writes one 9-byte command built
 * from both fields. It then blocks the UI until one reply byte arrives or the read times out, and
 * reports the result in a message box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EntornoDesarrolloAlgoritmo
{
    /// <summary>
    /// Sends the filter's process and measurement noise to sensor 1: 'K' and the two values as
    /// floats, answered by one byte (6 accepted, 15 refused). The port belongs to Form1 and is
    /// never closed here.
    /// </summary>
    public class KalmanForm : Form
    {
        /// <summary>
        /// Borrowed from the caller and may be null; the check in button_Send_Click covers both
        /// null and a closed port.
        /// </summary>
        private readonly SerialPort port;
        private readonly NumericUpDown numericUpDown_ProcessNoise;
        private readonly NumericUpDown numericUpDown_MeasurementNoise;

        public KalmanForm(SerialPort port)
        {
            this.port = port;

            numericUpDown_ProcessNoise = CreateField("numericUpDown_ProcessNoise", 12);
            numericUpDown_MeasurementNoise = CreateField("numericUpDown_MeasurementNoise", 44);

            Button button_Send = new Button();
            button_Send.Name = "button_Send";
            button_Send.Text = "Send";
            button_Send.Location = new Point(190, 80);
            button_Send.Size = new Size(120, 28);
            button_Send.Click += button_Send_Click;

            Controls.Add(CreateLabel("Process noise (Q)", 14));
            Controls.Add(numericUpDown_ProcessNoise);
            Controls.Add(CreateLabel("Measurement noise (R)", 46));
            Controls.Add(numericUpDown_MeasurementNoise);
            Controls.Add(button_Send);

            Text = "Kalman filter";
            ClientSize = new Size(322, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            // Enter in either field triggers Send.
            AcceptButton = button_Send;
        }

        private static Label CreateLabel(string text, int top)
        {
            Label label = new Label();
            label.Text = text;
            label.Location = new Point(12, top);
            label.Size = new Size(170, 22);
            label.TextAlign = ContentAlignment.MiddleLeft;
            return label;
        }

        private static NumericUpDown CreateField(string name, int top)
        {
            NumericUpDown field = new NumericUpDown();
            field.Name = name;
            // Four decimals in steps of 0.001 within ±1000; on send the decimal is narrowed to
            // float, which holds about seven significant digits.
            field.DecimalPlaces = 4;
            field.Minimum = -1000;
            field.Maximum = 1000;
            field.Increment = 0.001m;
            field.Location = new Point(190, top);
            field.Size = new Size(120, 22);
            return field;
        }

        private void button_Send_Click(object sender, EventArgs e)
        {
            // Nothing is written when the port is missing or closed.
            if (port == null || !port.IsOpen)
            {
                MessageBox.Show("NO CONNECT", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Whatever is waiting is dropped, so the reply byte read below answers this command.
            int waiting = port.BytesToRead;
            if (waiting > 0)
            {
                port.Read(new byte[waiting], 0, waiting);
            }
            port.DiscardInBuffer();
            port.DiscardOutBuffer();

            // Byte 0 is the letter, bytes 1-4 the process noise and bytes 5-8 the measurement
            // noise, each in BitConverter's byte order, which follows the machine's endianness.
            byte[] command = new byte[9];
            command[0] = (byte)'K';
            Array.Copy(BitConverter.GetBytes((float)numericUpDown_ProcessNoise.Value), 0, command, 1, 4);
            Array.Copy(BitConverter.GetBytes((float)numericUpDown_MeasurementNoise.Value), 0, command, 5, 4);
            port.Write(command, 0, command.Length);

            // Read waits up to ReadTimeout for the reply byte; no reply is an error.
            byte[] reply = new byte[1];
            try
            {
                port.Read(reply, 0, 1);
            }
            catch (TimeoutException)
            {
                // A timeout shows the same box as a refusal.
                MessageBox.Show("KALMAN", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // A byte other than 6 or 15 ends without any message.
            if (reply[0] == 6)
            {
                MessageBox.Show("KALMAN", "OK", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else if (reply[0] == 15)
            {
                MessageBox.Show("KALMAN", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
