/*
 * Holds the latest eight box corners and redraws them on demand. Actualizar checks a full set in a
 * scratch array, commits it and invalidates the window. OnPaint then projects the axes and corners
 * through Proyectar onto the area below the sensor bar. The combo in that bar only records a
 * 1-based sensor number, which the owner reads back through SensorSeleccionado. Closing the window
 * sets a flag that the owner can poll with Cerrado and that stops further invalidation.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace EntornoDesarrolloAlgoritmo
{
    /// <summary>
    /// Draws the box whose 8 corners Form1 rotates by the chosen sensor's orientation: corners 0-3
    /// are the face at -z and 4-7 the face at +z in the same order. The view is a fixed oblique
    /// camera with a little perspective, with the X, Y and Z axes drawn for reference.
    /// </summary>
    public class Cube3D : Form
    {
        /// <summary>
        /// Proyectar first turns the scene 35° about Z, then tilts it 25° so the viewer looks down
        /// on the box.
        /// </summary>
        private const float Giro = 35f * (float)Math.PI / 180f;
        private const float Elevacion = 25f * (float)Math.PI / 180f;
        private const float Distancia = 4f;
        private const int AltoBarra = 32;
        private static readonly Pen PenAbajo = new Pen(Color.DimGray, 2f);
        private static readonly Pen PenArriba = new Pen(Color.SteelBlue, 2f);
        private static readonly Pen PenLados = new Pen(Color.Gray, 1.5f);
        private static readonly Brush RellenoArriba = new SolidBrush(Color.FromArgb(70, Color.SteelBlue));
        /// <summary>
        /// Reference axis tips, 0.8 units from the origin along X, Y and Z; each index matches the
        /// pen, brush and label arrays below.
        /// </summary>
        private static readonly OpenTK.Vector3[] Ejes = { new OpenTK.Vector3(0.8f, 0, 0), new OpenTK.Vector3(0, 0.8f, 0), new OpenTK.Vector3(0, 0, 0.8f) };
        private static readonly Pen[] PensEjes = { Pens.Red, Pens.Green, Pens.Blue };
        private static readonly Brush[] BrushesEjes = { Brushes.Red, Brushes.Green, Brushes.Blue };
        private static readonly string[] NombresEjes = { "X", "Y", "Z" };

        private readonly OpenTK.Vector3[] vertices = new OpenTK.Vector3[8];
        /// <summary>
        /// Scratch copy filled while validating, so a rejected set never overwrites vertices
        /// half-way.
        /// </summary>
        private readonly OpenTK.Vector3[] nuevos = new OpenTK.Vector3[8];
        private readonly PointF[] puntos = new PointF[8];
        private readonly PointF[] cara = new PointF[4];
        private readonly ComboBox comboSensor;
        private bool hayDatos;
        /// <summary>
        /// 1-based sensor number from the combo; volatile so a read from another thread sees the
        /// latest choice.
        /// </summary>
        private volatile int sensor = 1;
        private volatile bool cerrado;

        public Cube3D(int imus)
        {
            Text = "3D Cube";
            // The extra AltoBarra keeps a 480 x 480 drawing area under the bar.
            ClientSize = new Size(480, 480 + AltoBarra);
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = Color.White;

            Panel barra = new Panel { Dock = DockStyle.Top, Height = AltoBarra, BackColor = SystemColors.Control };
            Label etiqueta = new Label { Text = "Sensor", AutoSize = true, Location = new Point(8, 8) };
            comboSensor = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(64, 4), Width = 60 };
            // At least one entry even when imus is 0 or negative, so SelectedIndex = 0 below has
            // an item to select.
            for (int i = 1; i <= Math.Max(1, imus); i++)
            {
                comboSensor.Items.Add(i);
            }
            comboSensor.SelectedIndex = 0;
            comboSensor.SelectedIndexChanged += delegate { sensor = comboSensor.SelectedIndex + 1; };
            barra.Controls.Add(etiqueta);
            barra.Controls.Add(comboSensor);
            Controls.Add(barra);
        }

        /// <summary>
        /// Keeps a copy of the 8 corners (boxed OpenTK.Vector3) and repaints. Anything short of 8
        /// finite vectors (a singular alignment gives NaN) leaves the last good copy.
        /// </summary>
        public void Actualizar(ArrayList vertices)
        {
            // Entries beyond the first eight are ignored.
            if (vertices == null || vertices.Count < 8)
            {
                return;
            }
            for (int i = 0; i < 8; i++)
            {
                object v = vertices[i];
                if (!(v is OpenTK.Vector3))
                {
                    return;
                }
                nuevos[i] = (OpenTK.Vector3)v;
                // One check covers all three components: any NaN or infinity makes the sum NaN or
                // infinite, and so does a sum that overflows float.
                float suma = nuevos[i].X + nuevos[i].Y + nuevos[i].Z;
                if (float.IsNaN(suma) || float.IsInfinity(suma))
                {
                    return;
                }
            }
            Array.Copy(nuevos, this.vertices, 8);
            hayDatos = true;
            if (!cerrado)
            {
                Invalidate();
            }
        }

        public int SensorSeleccionado()
        {
            return sensor;
        }

        public bool Cerrado()
        {
            return cerrado;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            cerrado = true;
            base.OnFormClosed(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // Area below the bar; its height is kept at least 1 when the window is shorter than
            // the bar.
            Rectangle area = new Rectangle(0, AltoBarra, ClientSize.Width, Math.Max(1, ClientSize.Height - AltoBarra));
            PointF centro = new PointF(area.X + area.Width / 2f, area.Y + area.Height / 2f);
            // 0.45 of the shorter side per unit: at 480 x 480, escala is 216 px.
            float escala = Math.Min(area.Width, area.Height) * 0.45f;
            PointF origen = Proyectar(new OpenTK.Vector3(0, 0, 0), centro, escala);
            // Axes are drawn before the check on hayDatos, so they show even before any data
            // arrives.
            for (int i = 0; i < 3; i++)
            {
                PointF punta = Proyectar(Ejes[i], centro, escala);
                g.DrawLine(PensEjes[i], origen, punta);
                g.DrawString(NombresEjes[i], Font, BrushesEjes[i], punta);
            }
            if (!hayDatos)
            {
                g.DrawString("No data", Font, Brushes.Gray, area.X + 8, area.Y + 8);
                return;
            }
            for (int i = 0; i < 8; i++)
            {
                puntos[i] = Proyectar(vertices[i], centro, escala);
            }
            // Corners 4-7 are filled before the edges are drawn, so every edge stays on top of the
            // translucent face.
            Array.Copy(puntos, 4, cara, 0, 4);
            g.FillPolygon(RellenoArriba, cara);
            for (int i = 0; i < 4; i++)
            {
                // j wraps 3 back to 0, closing each face; the third line joins corner i to its
                // partner on the other face.
                int j = (i + 1) % 4;
                g.DrawLine(PenAbajo, puntos[i], puntos[j]);
                g.DrawLine(PenArriba, puntos[i + 4], puntos[j + 4]);
                g.DrawLine(PenLados, puntos[i], puntos[i + 4]);
            }
        }

        private static PointF Proyectar(OpenTK.Vector3 v, PointF centro, float escala)
        {
            float cg = (float)Math.Cos(Giro), sg = (float)Math.Sin(Giro);
            float ce = (float)Math.Cos(Elevacion), se = (float)Math.Sin(Elevacion);
            float x = v.X * cg - v.Y * sg;
            float fondo = v.X * sg + v.Y * cg;
            float arriba = v.Z * ce + fondo * se;
            // Depth after the tilt is fondo·ce − Z·se. For the X tip (0.8,0,0): x≈0.655,
            // fondo≈0.459, arriba≈0.194, depth≈0.416, f≈0.906, so with escala 216 it lands about
            // 128 px right of centro and 38 px above it.
            float f = Distancia / (Distancia + fondo * ce - v.Z * se);
            // Screen Y grows downward, hence the minus on arriba.
            return new PointF(centro.X + x * escala * f, centro.Y - arriba * escala * f);
        }
    }
}
