using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PriveLiaClassLibrary.Controls
{
    /// <summary>
    /// Edits a polyline given as its points' coordinates x, y, x, y... (the list itself is edited):
    /// a grid with a row a point (lettered from A) and a drawing of the line fitted into the
    /// display panel. A click on the drawing picks the nearest point; its menu adds a point before
    /// the picked one (half way from the one before) or removes it.
    /// </summary>
    public class PolyLineControl : UserControl
    {
        protected IContainer components;
        protected Panel m_PolyLinePanel;
        protected DataGridView m_lineGrid;
        protected Panel m_pnlDisplay;
        protected ContextMenu m_PointMenu;
        protected MenuItem m_AddNewPointMenuItem;
        protected MenuItem m_RemovePointMenuItem;

        /// <summary>
        /// The point picked in the drawing (its index); -1 before one is picked.
        /// </summary>
        protected int m_CurrentPointIndex = -1;

        private readonly ArrayList m_coordinates;
        private Matrix m_toDisplay = new Matrix();
        private bool m_filling;

        public PolyLineControl() : this(new ArrayList())
        {
        }

        public PolyLineControl(ArrayList coordinates)
        {
            m_coordinates = coordinates ?? new ArrayList();
            components = new Container();
            m_PolyLinePanel = new Panel { Size = new Size(320, 240) };
            m_lineGrid = new DataGridView { Dock = DockStyle.Left, Width = 150, RowHeadersVisible = false, AllowUserToAddRows = false };
            m_lineGrid.Columns.Add("Point", "");
            m_lineGrid.Columns.Add("X", "X");
            m_lineGrid.Columns.Add("Y", "Y");
            m_lineGrid.Columns[0].ReadOnly = true;
            m_lineGrid.CellValueChanged += m_lineGrid_CellValueChanged;
            m_pnlDisplay = new Panel { Dock = DockStyle.Fill, BackColor = Color.White };
            m_pnlDisplay.Paint += (sender, e) => RedrawDisplay(e.Graphics);
            m_pnlDisplay.MouseDown += m_pnlDisplay_MouseDown;
            m_AddNewPointMenuItem = new MenuItem("Add point", (sender, e) => m_AddNewPointMenuItem_Click(sender, e));
            m_RemovePointMenuItem = new MenuItem("Remove point", (sender, e) => m_RemovePointMenuItem_Click(sender, e));
            m_PointMenu = new ContextMenu(new[] { m_AddNewPointMenuItem, m_RemovePointMenuItem });
            m_PolyLinePanel.Controls.Add(m_pnlDisplay);
            m_PolyLinePanel.Controls.Add(m_lineGrid);
            Controls.Add(m_PolyLinePanel);
            RedrawBoxes();
        }

        /// <summary>
        /// The panel holding the point grid and the drawing.
        /// </summary>
        public Panel PolyLinePanel
        {
            get { return m_PolyLinePanel; }
        }

        /// <summary>
        /// The polyline in its own coordinates.
        /// </summary>
        protected GraphicsPath Path
        {
            get
            {
                GraphicsPath path = new GraphicsPath();
                PointF[] points = Points();
                if (points.Length > 1)
                    path.AddLines(points);
                else if (points.Length == 1)
                    path.AddLine(points[0], points[0]);
                return path;
            }
        }

        /// <summary>
        /// The polyline as drawn: fitted into the display panel, y upwards.
        /// </summary>
        protected GraphicsPath TranslatedPath
        {
            get
            {
                GraphicsPath path = Path;
                if (path.PointCount > 0)
                    path.Transform(m_toDisplay);
                return path;
            }
        }

        /// <summary>
        /// Shows the points in the grid again.
        /// </summary>
        protected virtual void RedrawBoxes()
        {
            m_filling = true;
            try
            {
                m_lineGrid.Rows.Clear();
                PointF[] points = Points();
                for (int i = 0; i < points.Length; i++)
                    m_lineGrid.Rows.Add(Convert.ToChar('A' + i).ToString(), points[i].X, points[i].Y);
            }
            finally
            {
                m_filling = false;
            }
            m_pnlDisplay.Invalidate();
        }

        /// <summary>
        /// Draws the polyline fitted into the display panel, its points lettered and the picked one
        /// marked.
        /// </summary>
        public virtual void RedrawDisplay(Graphics g)
        {
            g.Clear(m_pnlDisplay.BackColor);
            PointF[] points = Points();
            if (points.Length == 0)
                return;
            FitToDisplay(points);
            PointF[] drawn = TranslatedPath.PathPoints;
            if (drawn.Length > 1)
                g.DrawLines(Pens.Black, drawn);
            for (int i = 0; i < drawn.Length && i < points.Length; i++)
            {
                g.FillEllipse(i == m_CurrentPointIndex ? Brushes.Red : Brushes.Blue, drawn[i].X - 3, drawn[i].Y - 3, 6, 6);
                g.DrawString(Convert.ToChar('A' + i).ToString(), Font, Brushes.Black, drawn[i].X + 4, drawn[i].Y + 4);
            }
        }

        /// <summary>
        /// Adds a point before the picked one, half way from the point before it (after the last
        /// point when none is picked).
        /// </summary>
        protected virtual void m_AddNewPointMenuItem_Click(object sender, EventArgs e)
        {
            int count = m_coordinates.Count / 2;
            int index = m_CurrentPointIndex < 0 ? count : Math.Min(m_CurrentPointIndex, count);
            int from = Math.Max(index - 1, 0), to = Math.Min(index, count - 1);
            double x = count == 0 ? 0 : (Convert.ToDouble(m_coordinates[2 * from]) + Convert.ToDouble(m_coordinates[2 * to])) / 2;
            double y = count == 0 ? 0 : (Convert.ToDouble(m_coordinates[2 * from + 1]) + Convert.ToDouble(m_coordinates[2 * to + 1])) / 2;
            m_coordinates.InsertRange(2 * index, new object[] { x, y });
            RedrawBoxes();
        }

        /// <summary>
        /// Removes the picked point.
        /// </summary>
        protected virtual void m_RemovePointMenuItem_Click(object sender, EventArgs e)
        {
            if (m_CurrentPointIndex < 0 || m_CurrentPointIndex >= m_coordinates.Count / 2)
                return;
            m_coordinates.RemoveRange(2 * m_CurrentPointIndex, 2);
            m_CurrentPointIndex = -1;
            RedrawBoxes();
        }

        private void m_lineGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (m_filling || e.RowIndex < 0 || e.ColumnIndex < 1)
                return;
            double value;
            if (double.TryParse(Convert.ToString(m_lineGrid[e.ColumnIndex, e.RowIndex].Value), out value))
                m_coordinates[2 * e.RowIndex + e.ColumnIndex - 1] = value;
            m_pnlDisplay.Invalidate();
        }

        private void m_pnlDisplay_MouseDown(object sender, MouseEventArgs e)
        {
            PointF[] drawn = TranslatedPath.PathPoints;
            m_CurrentPointIndex = -1;
            double nearest = double.MaxValue;
            for (int i = 0; i < drawn.Length && i < m_coordinates.Count / 2; i++)
            {
                double distance = Math.Pow(drawn[i].X - e.X, 2) + Math.Pow(drawn[i].Y - e.Y, 2);
                if (distance < nearest && distance <= 100)
                {
                    nearest = distance;
                    m_CurrentPointIndex = i;
                }
            }
            m_pnlDisplay.Invalidate();
            if (e.Button == MouseButtons.Right)
            {
                m_RemovePointMenuItem.Enabled = m_CurrentPointIndex >= 0;
                m_PointMenu.Show(m_pnlDisplay, e.Location);
            }
        }

        private PointF[] Points()
        {
            PointF[] points = new PointF[m_coordinates.Count / 2];
            for (int i = 0; i < points.Length; i++)
                points[i] = new PointF(Convert.ToSingle(m_coordinates[2 * i]), Convert.ToSingle(m_coordinates[2 * i + 1]));
            return points;
        }

        /// <summary>
        /// Scales the points' extent into the display panel (with a margin), keeping the proportions.
        /// </summary>
        private void FitToDisplay(PointF[] points)
        {
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            foreach (PointF point in points)
            {
                minX = Math.Min(minX, point.X);
                maxX = Math.Max(maxX, point.X);
                minY = Math.Min(minY, point.Y);
                maxY = Math.Max(maxY, point.Y);
            }
            const float margin = 20;
            float width = Math.Max(maxX - minX, 1e-6f), height = Math.Max(maxY - minY, 1e-6f);
            float scale = Math.Min((m_pnlDisplay.Width - 2 * margin) / width, (m_pnlDisplay.Height - 2 * margin) / height);
            if (scale <= 0 || float.IsInfinity(scale))
                scale = 1;
            m_toDisplay = new Matrix(scale, 0, 0, -scale, margin - minX * scale, m_pnlDisplay.Height - margin + minY * scale);
        }
    }
}
