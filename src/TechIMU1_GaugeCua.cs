/*
 * A resizable tool window shows one sensor's readings as bars in one of two layouts: the four
 * quaternion components alone (4), or those followed by the names from
 * TechIMU1_Gauge.NombresSensor (5). The constructor, the update call and each data call all go
 * through Preparar. Preparar rebuilds names, title, size and zeroed values only when the layout
 * changes. Once the window has closed, Cerrado reports it to callers and data calls stop
 * requesting repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EntornoDesarrolloAlgoritmo
{
    /// <summary>
    /// One sensor's quaternion in modes 5 and 6 (option 4 and 5), plus acc, gyr, mag and
    /// temperature in mode 6. The bars are drawn by TechIMU1_Gauge.DibujarBarras.
    /// </summary>
    public class TechIMU1_GaugeCua : Form
    {
        private static readonly string[] NombresCuaternio = { "q w", "q x", "q y", "q z" };

        /// <summary>
        /// Sized for 14 values, the length at which a data call picks layout 5.
        /// </summary>
        private readonly float[] valores = new float[14];
        private string[] nombres = NombresCuaternio;
        /// <summary>
        /// int.MinValue matches no layout, so the first Preparar always rebuilds.
        /// </summary>
        private int modo = int.MinValue;
        private int sensor;
        private string serial;
        private volatile bool cerrado;

        public TechIMU1_GaugeCua(int option, bool indicador, int sensor, string serial)
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = Color.White;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            TechIMU1_GaugeCUAActualizar(option, indicador, sensor, serial);
        }

        // Form1 always passes true for the bool; it is ignored.
        public void TechIMU1_GaugeCUAActualizar(int option, bool indicador, int sensor, string serial)
        {
            this.sensor = sensor;
            this.serial = serial;
            // Forcing a rebuild even for an unchanged option puts the new sensor and serial into
            // the title.
            modo = int.MinValue;
            Preparar(option == 5 ? 5 : 4);
        }

        public void ActualizarGauge1C(float[] datos)
        {
            if (datos == null)
            {
                return;
            }
            // For example, 4 values select layout 4 and 14 or more select layout 5; values past
            // the fourteenth are not copied.
            Preparar(datos.Length >= 14 ? 5 : 4);
            Array.Copy(datos, valores, Math.Min(datos.Length, valores.Length));
            if (!cerrado)
            {
                Invalidate();
            }
        }

        public bool Cerrado()
        {
            return cerrado;
        }

        private void Preparar(int option)
        {
            // Returning here on an unchanged layout keeps each frame from clearing the values and
            // resizing the window.
            if (option == modo)
            {
                return;
            }
            modo = option;
            Array.Clear(valores, 0, valores.Length);
            nombres = option == 5 ? TechIMU1_Gauge.Unir(NombresCuaternio, TechIMU1_Gauge.NombresSensor) : NombresCuaternio;
            Text = TechIMU1_Gauge.Titulo(sensor, serial, option == 5 ? "Quaternion + physical data" : "Quaternion");
            ClientSize = TechIMU1_Gauge.Tamano(nombres.Length, option == 5 ? 4 : 0);
            Invalidate();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Set before the base call, so a data call arriving afterwards skips Invalidate.
            cerrado = true;
            base.OnFormClosed(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TechIMU1_Gauge.DibujarBarras(e.Graphics, Font, ClientRectangle, nombres, valores, false, modo == 5 ? 4 : 0);
        }
    }
}
