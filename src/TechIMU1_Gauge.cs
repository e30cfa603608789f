/*
 * Shows one sensor's latest values as horizontal bars, one per named channel. Every update passes
 * its mode through Preparar. Preparar rebuilds the names, column split, title and window size only
 * when the mode changes, and clears the stored values. The update methods then copy the new
 * numbers into valores and invalidate. OnPaint hands the names and values to the static
 * DibujarBarras, which lays out the cells and lets DibujarBarra and Escala pick each bar's range,
 * colour and unit from the first letter of its name.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace EntornoDesarrolloAlgoritmo
{
    /// <summary>
    /// One sensor's values in modes 1 to 4 (option 0 to 3), one labelled bar per value, scaled to
    /// the range of that mode's charts. Form1 pushes copies of its buffers in from the capture loop.
    /// </summary>
    public class TechIMU1_Gauge : Form
    {
        internal const int AnchoColumna = 360;
        internal const int Separacion = 24;
        private const int AnchoEtiqueta = 56;
        private const int AnchoValor = 100;
        internal const int AltoFila = 28;
        internal const int Margen = 8;
        /// <summary>
        /// The ten sensor channels, used for modes 0 and 1; in mode 3 they follow the nine matrix
        /// entries.
        /// </summary>
        internal static readonly string[] NombresSensor = { "Acc X", "Acc Y", "Acc Z", "Gyr X", "Gyr Y", "Gyr Z", "Mag X", "Mag Y", "Mag Z", "Temp" };
        internal static readonly string[] NombresMatriz = { "m11", "m12", "m13", "m21", "m22", "m23", "m31", "m32", "m33" };
        private static readonly string[] Titulos = { "Raw data [ADC 12 bits]", "Physical data", "Orientation", "Orientation + physical data" };
        private static readonly Font FuenteRango = new Font(FontFamily.GenericSansSerif, 7f);
        private static readonly StringFormat Derecha = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center };
        private static readonly StringFormat Centro = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
        private static readonly StringFormat Izquierda = new StringFormat { LineAlignment = StringAlignment.Center };
        private static readonly StringFormat ArribaDerecha = new StringFormat { Alignment = StringAlignment.Far };

        /// <summary>
        /// 19 slots fit the longest layout, option 3: nine matrix entries plus the ten sensor
        /// channels.
        /// </summary>
        private readonly float[] valores = new float[19];
        private string[] nombres = new string[0];
        private int segundaColumna;
        /// <summary>
        /// int.MinValue matches no option, so the next Preparar always rebuilds the layout.
        /// </summary>
        private int modo = int.MinValue;
        private int sensor;
        private string serial;
        private volatile bool cerrado;

        public TechIMU1_Gauge(int option, bool indicador, int sensor, string serial)
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = Color.White;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            TechIMU1_GaugeActualizar(option, indicador, sensor, serial);
        }

        // Form1 always passes true for the bool; it is ignored.
        public void TechIMU1_GaugeActualizar(int option, bool indicador, int sensor, string serial)
        {
            this.sensor = sensor;
            this.serial = serial;
            // Forces Preparar to rebuild even if option is unchanged, so the title picks up the
            // new sensor and serial.
            modo = int.MinValue;
            Preparar(option);
        }

        public void ActualizarGauge1D(ushort[] datos)
        {
            if (datos == null)
            {
                return;
            }
            Preparar(0);
            // Each ushort count becomes a float; at most 19 are taken, and slots past datos.Length
            // keep their previous value.
            for (int i = 0; i < Math.Min(datos.Length, valores.Length); i++)
            {
                valores[i] = datos[i];
            }
            Repintar();
        }

        public void ActualizarGauge1P(float[] datos)
        {
            Copiar(1, datos);
        }

        public void ActualizarGauge1O(float[] datos)
        {
            Copiar(2, datos);
        }

        public void ActualizarGauge1OP(float[] datos)
        {
            Copiar(3, datos);
        }

        public bool Cerrado()
        {
            return cerrado;
        }

        private void Copiar(int option, float[] datos)
        {
            if (datos == null)
            {
                return;
            }
            Preparar(option);
            // Fewer than 19 values leave the remaining slots as they were; extra values are
            // dropped.
            Array.Copy(datos, valores, Math.Min(datos.Length, valores.Length));
            Repintar();
        }

        private void Repintar()
        {
            if (!cerrado)
            {
                Invalidate();
            }
        }

        private void Preparar(int option)
        {
            if (option == modo)
            {
                return;
            }
            modo = option;
            // Values from the previous layout are cleared so they never appear under the new
            // names.
            Array.Clear(valores, 0, valores.Length);
            bool valido = option >= 0 && option <= 3;
            // Options 0 and 1 get the ten sensor names; 2 gets nine matrix entries plus Temp (10);
            // 3 gets the matrix plus all sensor names (19); any other option gets none, which
            // paints the placeholder text.
            nombres = !valido ? new string[0] : option < 2 ? NombresSensor : Unir(NombresMatriz, option == 2 ? new[] { "Temp" } : NombresSensor);
            // With 19 names, entries 0-8 (the matrix) go in the first column and 9-18 in the
            // second.
            segundaColumna = option == 3 ? 9 : 0;
            Text = Titulo(sensor, serial, valido ? Titulos[option] : "no capture mode");
            ClientSize = Tamano(nombres.Length, segundaColumna);
            Invalidate();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            cerrado = true;
            base.OnFormClosed(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DibujarBarras(e.Graphics, Font, ClientRectangle, nombres, valores, modo == 0, segundaColumna);
        }

        internal static string Titulo(int sensor, string serial, string modo)
        {
            // For sensor 2 in option 1 this reads "Sensor 2 - ", then the serial, then " -
            // Physical data".
            return "Sensor " + sensor + " - " + serial + " - " + modo;
        }

        internal static string[] Unir(string[] a, string[] b)
        {
            string[] r = new string[a.Length + b.Length];
            a.CopyTo(r, 0);
            b.CopyTo(r, a.Length);
            return r;
        }

        internal static Size Tamano(int cuenta, int segunda)
        {
            // Two columns only when segunda falls strictly inside the list; at least two rows are
            // sized even with no names.
            bool dos = segunda > 0 && segunda < cuenta;
            int filas = Math.Max(2, dos ? Math.Max(segunda, cuenta - segunda) : cuenta);
            // Example, option 3: 19 names split at 9 give 10 rows, so the size is 2·384−24+16 =
            // 760 by 10·28+16 = 296; one column of 10 names gives 376 by 296.
            return new Size((dos ? 2 : 1) * (AnchoColumna + Separacion) - Separacion + 2 * Margen, filas * AltoFila + 2 * Margen);
        }

        /// <summary>
        /// Draws nombres.Length bars in one column, or two when segunda splits them. Raw counts
        /// use 0..4095; otherwise the range follows the name (see Escala).
        /// </summary>
        internal static void DibujarBarras(Graphics g, Font fuente, Rectangle area, string[] nombres, float[] valores, bool crudo, int segunda)
        {
            int n = nombres.Length;
            if (n == 0)
            {
                g.DrawString("Start a capture to see the values.", fuente, Brushes.Gray, area, Centro);
                return;
            }
            bool dos = segunda > 0 && segunda < n;
            // Adding back one Separacion makes each cell exactly AnchoColumna wide at the size
            // Tamano chose, e.g. (760−16+24)/2 = 384, minus 24 gives 360.
            float ancho = (area.Width - 2f * Margen + Separacion) / (dos ? 2 : 1);
            for (int i = 0; i < n; i++)
            {
                int columna = dos && i >= segunda ? 1 : 0;
                // Names from segunda on restart at row 0 in the second column.
                int fila = columna == 1 ? i - segunda : i;
                RectangleF celda = new RectangleF(area.X + Margen + columna * ancho, area.Y + Margen + fila * AltoFila, ancho - Separacion, AltoFila);
                DibujarBarra(g, fuente, celda, nombres[i], valores[i], crudo);
            }
        }

        private static void DibujarBarra(Graphics g, Font fuente, RectangleF celda, string nombre, float valor, bool crudo)
        {
            float min, max;
            string unidad;
            Brush relleno = Escala(nombre, crudo, out min, out max, out unidad);
            // The bar gets the width left after the label and value text, at least 10 px; in a
            // standard cell that is 360 − 56 − 100 = 204 px.
            RectangleF barra = new RectangleF(celda.X + AnchoEtiqueta, celda.Y + 5, Math.Max(10f, celda.Width - AnchoEtiqueta - AnchoValor), celda.Height - 10);
            g.DrawString(nombre, fuente, Brushes.Black, new RectangleF(celda.X, celda.Y, AnchoEtiqueta, celda.Height), Izquierda);
            g.FillRectangle(Brushes.WhiteSmoke, barra);
            // The fill starts at zero when the range spans it and at min otherwise, so raw 0..4095
            // bars grow from the left edge.
            float cero = Posicion(barra, min, max, min < 0 && max > 0 ? 0f : min);
            // A NaN value draws no fill; its text still prints.
            if (!float.IsNaN(valor))
            {
                float punto = Posicion(barra, min, max, valor);
                g.FillRectangle(relleno, Math.Min(cero, punto), barra.Y, Math.Abs(punto - cero), barra.Height);
            }
            g.DrawString(min.ToString("0.##", CultureInfo.InvariantCulture), FuenteRango, Brushes.DimGray, barra.X + 1, barra.Y);
            g.DrawString(max.ToString("0.##", CultureInfo.InvariantCulture), FuenteRango, Brushes.DimGray, barra, ArribaDerecha);
            g.DrawRectangle(Pens.Gray, barra.X, barra.Y, barra.Width, barra.Height);
            g.DrawLine(Pens.Black, cero, barra.Y, cero, barra.Bottom);
            // Three decimals for narrow ranges such as ±1.05 (width 2.1), two for wider ones,
            // whole numbers for raw counts.
            string formato = crudo ? "0" : max - min <= 3f ? "0.000" : "0.00";
            RectangleF texto = new RectangleF(barra.Right, celda.Y, celda.Right - barra.Right, celda.Height);
            g.DrawString(valor.ToString(formato, CultureInfo.InvariantCulture) + unidad, fuente, Brushes.Black, texto, Derecha);
        }

        private static float Posicion(RectangleF barra, float min, float max, float valor)
        {
            // t is clamped to 0..1, so an out-of-range value fills to the bar's end while its text
            // shows the true value; max − min is nonzero for every range Escala returns.
            float t = (valor - min) / (max - min);
            return barra.X + barra.Width * Math.Max(0f, Math.Min(1f, t));
        }

        /// <summary>
        /// The chart ranges of Form1.Start.cs: raw 0..4095, acc ±50 m/s², gyr ±15 rad/s, mag ±120 µT,
        /// matrix and quaternion ±1.05. Temperature has no chart; it gets -40..85 °C.
        /// </summary>
        private static Brush Escala(string nombre, bool crudo, out float min, out float max, out string unidad)
        {
            min = -1.05f;
            max = 1.05f;
            unidad = "";
            Brush relleno = Brushes.MediumPurple;
            // Only the first character decides: the lowercase m of the matrix names matches no
            // case and keeps ±1.05 in purple, and names starting with q keep ±1.05 in teal.
            switch (nombre[0])
            {
                case 'A': min = -50f; max = 50f; unidad = " m/s²"; relleno = Brushes.SteelBlue; break;
                case 'G': min = -15f; max = 15f; unidad = " rad/s"; relleno = Brushes.DarkOrange; break;
                case 'M': min = -120f; max = 120f; unidad = " µT"; relleno = Brushes.SeaGreen; break;
                case 'T': min = -40f; max = 85f; unidad = " °C"; relleno = Brushes.IndianRed; break;
                case 'q': relleno = Brushes.Teal; break;
            }
            // Raw mode replaces the range and unit but keeps the channel's colour.
            if (crudo)
            {
                min = 0f;
                max = 4095f;
                unidad = "";
            }
            return relleno;
        }
    }
}
