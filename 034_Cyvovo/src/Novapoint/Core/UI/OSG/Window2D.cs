using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.UI.OSG
{
    /// <summary>
    /// The plan view: the objects of its data drawn by the OSG renderer, seen from above through an
    /// orthogonal camera at a scale.
    /// </summary>
    public class Window2D : OsgWindow
    {
        private double m_ViewToWorldScale = 1.0;

        public Window2D()
            : base(new Osg2DRenderTarget())
        {
            BackColor = OSGPlanWindowSettings.Default.BackgroundColor;
        }

        /// <summary>Gets how many units of the world one unit of the view shows.</summary>
        public double ScaleFactor
        {
            get { return m_ViewToWorldScale; }
        }

        /// <summary>
        /// Points the orthogonal camera: from the view point along the direction, the up vector
        /// upwards, one unit of the view showing the scale's units of the world.
        /// </summary>
        public void SetOrthogonalCameraViewpoint(Point3D viewPoint, Vec3D direction, Vec3D up, double viewToWorldScale)
        {
            if (viewToWorldScale > 0.0)
                m_ViewToWorldScale = viewToWorldScale;
            SetCamera(viewPoint, direction, up);
        }

        protected override double WorldPerPixel
        {
            get { return m_ViewToWorldScale; }
        }

        /// <summary>
        /// The camera looks down on the plan: the middle of the view shows the point below it, the view's up the
        /// camera's up, each pixel the scale's units of the world.
        /// </summary>
        protected override bool TryViewToWorld(System.Drawing.Point viewPoint, out Point3D world)
        {
            Vec3D up = CameraUpVector;
            double dx = (viewPoint.X - ClientSize.Width / 2.0) * m_ViewToWorldScale, dy = (ClientSize.Height / 2.0 - viewPoint.Y) * m_ViewToWorldScale;
            world = new Point3D(CameraPosition.X + dx * up.Y + dy * up.X, CameraPosition.Y - dx * up.X + dy * up.Y, 0.0);
            return true;
        }

        protected override System.Drawing.PointF WorldToView(double x, double y)
        {
            Vec3D up = CameraUpVector;
            double wx = x - CameraPosition.X, wy = y - CameraPosition.Y;
            double dx = (wx * up.Y - wy * up.X) / m_ViewToWorldScale, dy = (wx * up.X + wy * up.Y) / m_ViewToWorldScale;
            return new System.Drawing.PointF((float)(ClientSize.Width / 2.0 + dx), (float)(ClientSize.Height / 2.0 - dy));
        }

        protected override double DistanceToSee(double radius)
        {
            // The orthogonal camera sees the same at any distance: the scale makes the sphere fit the view.
            int viewSize = System.Math.Max(1, System.Math.Min(ClientSize.Width, ClientSize.Height));
            m_ViewToWorldScale = 2.0 * radius / viewSize;
            return 2.0 * radius;
        }
    }
}
