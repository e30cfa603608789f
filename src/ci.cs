using System.Drawing;
using System.Windows.Forms;

namespace EntornoDesarrolloAlgoritmo
{
    /// <summary>
    /// Modeless notice that Form1 shows while it waits for sensor 1's first frame, and closes
    /// it once that frame has arrived. It gets no data.
    /// </summary>
    public class ci : Form
    {
        public ci()
        {
            Label label = new Label();
            label.Name = "label_Starting";
            label.Text = "Starting the sensors, please wait...";
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Dock = DockStyle.Fill;

            Text = "Inertial sensors";
            ClientSize = new Size(280, 70);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(label);
        }
    }
}
