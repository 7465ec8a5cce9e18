using Cyvovo.Core.Math;

namespace Cyvovo.Novapoint.Core.UI.OSG
{
    /// <summary>
    /// The 3D view: the objects of its data drawn by the OSG renderer in 3D, seen through a
    /// perspective camera.
    /// </summary>
    public class Window3D : OsgWindow
    {
        private double m_FieldOfView = 45.0;

        public Window3D()
            : base(new Osg3DRenderTarget())
        {
            BackColor = OsgWindow3DSettings.Default.BackgroundColor;
        }

        /// <summary>Gets the field of view of the camera (degrees, vertically).</summary>
        public double FieldOfView
        {
            get { return m_FieldOfView; }
        }

        /// <summary>
        /// Points the perspective camera: from the view point along the direction, the up vector
        /// upwards, seeing the field of view (degrees, vertically).
        /// </summary>
        public void SetPerspectiveCameraViewpoint(Point3D viewPoint, Vec3D direction, Vec3D up, double fieldOfView)
        {
            if (fieldOfView > 0.0 && fieldOfView < 180.0)
                m_FieldOfView = fieldOfView;
            SetCamera(viewPoint, direction, up);
        }

        protected override double DistanceToSee(double radius)
        {
            return radius / System.Math.Sin(m_FieldOfView * System.Math.PI / 360.0);
        }
    }
}
