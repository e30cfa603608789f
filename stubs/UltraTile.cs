// Stand-in for Infragistics.Win.Misc's UltraTilePanel and UltraTile, a commercial control suite
// that no package registry serves. Only what Form1 and its designer part use: a panel that lays
// its visible tiles out in a grid, and tiles that show a Caption above the control they hold.
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraTilePanel : Panel
    {
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            var visibles = new System.Collections.Generic.List<Control>();
            foreach (Control tile in Controls)
            {
                if (tile.Visible)
                {
                    visibles.Add(tile);
                }
            }
            int columnas = visibles.Count > 1 ? 2 : 1;
            int filas = (visibles.Count + columnas - 1) / columnas;
            if (filas == 0)
            {
                return;
            }
            Rectangle area = DisplayRectangle;
            int ancho = area.Width / columnas;
            int alto = area.Height / filas;
            for (int i = 0; i < visibles.Count; i++)
            {
                visibles[i].SetBounds(area.X + (i % columnas) * ancho, area.Y + (i / columnas) * alto, ancho, alto);
            }
        }
    }

    public class UltraTile : GroupBox
    {
        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Parent != null)
            {
                Parent.PerformLayout();
            }
        }
    }
}
