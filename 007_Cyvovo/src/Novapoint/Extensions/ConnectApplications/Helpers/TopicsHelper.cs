/*
 * Converts cameras between the Connect client's spherical form (target, distance, pitch, yaw), the
 * QuadriCamera vector form and the WorkspaceApi camera with a quaternion, and applies converted
 * cameras to 2D and 3D windows. Incoming cameras turn pitch and yaw into a direction, place the
 * eye along it from the target, then reverse it to look back. Outgoing cameras recover pitch and
 * yaw from the view direction and build a look-at matrix for the quaternion. NaN checks guard the
 * conversions, returning a default camera or leaving the window unchanged. Small helpers convert
 * between vector types and handle quaternion and Euler-angle maths.
 */
using System;
using System.Linq;
using Cyvovo.Core.Application;
using Cyvovo.Core.Math;
using Cyvovo.Core.UI;
using Cyvovo.Novapoint.Core.UI.OSG;
using Matrix4x4 = System.Numerics.Matrix4x4;
using Quaternion = System.Numerics.Quaternion;
using Vector3 = System.Numerics.Vector3;
using Brimeto.Connect.WorkspaceApi.APIs;
using Camera = Brimeto.Connect.Client.Models.Camera;
using CameraTC = Brimeto.Connect.WorkspaceApi.APIs.Camera;
using QuaternionTC = Cyvovo.Core.Math.Quaternion;
using PointTC = Brimeto.Connect.WorkspaceApi.APIs.Vector3;


namespace Cyvovo.Novapoint.Extensions.ConnectApplications.Helpers
{
    public static class TopicsHelper
    {   


        /// <summary>
        /// Per-component tolerance used by VectorsAreEqual.
        /// </summary>
        private const double DISTANCE_EPSILON = 0.00001d;

        

        internal static PointTC ToVector3(this Vec3D vector) => new PointTC() { X = vector.X, Y = vector.Y, Z = vector.Z };
        internal static PointTC ToVector3(this Point3D vector) => new PointTC() { X = vector.X, Y = vector.Y, Z = vector.Z };
        internal static Point3D ToPoint(this Vec3D vector) => new Point3D(vector.X, vector.Y, vector.Z);
        internal static Point3D ToPoint(this PointTC vector) => new Point3D(vector.X, vector.Y, vector.Z);

        /// <summary>
        /// Places the eye at target + Distance·direction, scales it by 1/1000, then reverses
        /// direction so it looks back at the target; e.g. target (1000,2000,0), distance 500, pitch
        /// 0 gives eye (1, 2, 0.5) looking along (0,0,-1).
        /// </summary>
        internal static QuadriCamera ToQuadriCamera(this Camera camera)
        {
            var direction = GetCameraDirection(camera);
            var position = GetCameraPosition(camera, direction);
            position /= 1000;
            

            var panDirection = direction * -1;
            var right = new Vec3D(0,0,1);
            // The up vector comes from two cross products with (0,0,1): right = look × (0,0,1), up
            // = right × look, each normalised.
            var panRight = (Vec3D)panDirection.CrossProduct(right).Normalize();
            var panUp = (Vec3D)panRight.CrossProduct(panDirection).Normalize();

            return new QuadriCamera()
            {
                Direction = panDirection,
                Position = position.ToPoint(),
                FieldOfView = camera.ViewAngle,
                UpVector = panUp
            };
        }

        /// <summary>
        /// Same spherical mapping as GetCameraDirection; pitch π/2 and yaw 0 give (0, -1, 0), and
        /// pitch 0 gives (0, 0, 1) for any yaw.
        /// </summary>
        internal static Vec3D SphericalToDirection(double pitch, double yaw)
        {
            return new Vec3D(Math.Sin(pitch) * Math.Sin(yaw), -Math.Sin(pitch) * Math.Cos(yaw), Math.Cos(pitch));
        }

        private static Vec3D GetCameraDirection(Camera camera) {
            return new Vec3D(
            Math.Sin(camera.Pitch) * Math.Sin(camera.Yaw),
            -Math.Sin(camera.Pitch) * Math.Cos(camera.Yaw),
            Math.Cos(camera.Pitch));
        }
        /// <summary>
        /// Offsets the target by Distance along direction, giving the eye point before any scaling.
        /// </summary>
        private static Vec3D GetCameraPosition(Camera camera, Vec3D direction)
        {
            return new Vec3D(
            camera.TargetX + camera.Distance * direction.X,
            camera.TargetY + camera.Distance * direction.Y,
            camera.TargetZ + camera.Distance * direction.Z);
        }

        /// <summary>
        /// Builds a quaternion from half-angle sines and cosines; yaw π with zero pitch and roll
        /// gives W=0, X=0, Y=0, Z=1. Components are narrowed to float.
        /// </summary>
        internal static QuaternionTC AnglesToQuaternion(double yaw, double pitch, double roll)
        {
            var cy = Math.Cos(yaw * 0.5d);
            var sy = Math.Sin(yaw * 0.5d);
            var cp = Math.Cos(pitch * 0.5d);
            var sp = Math.Sin(pitch * 0.5d);
            var cr = Math.Cos(roll * 0.5d);
            var sr = Math.Sin(roll * 0.5d);

            return new QuaternionTC()
            {
                W = (float)(cy * cp * cr + sy * sp * sr),
                X = (float)(cy * cp * sr - sy * sp * cr),
                Y = (float)(sy * cp * sr + cy * sp * cr),
                Z = (float)(sy * cp * cr - cy * sp * sr)
            };
        }

        /// <summary>
        /// Roll and yaw use atan2 of the usual rotation-matrix terms.
        /// </summary>
        internal static void QuaternionToEulerAngles(QuaternionTC q, out double yaw, out double pitch, out double roll)
        {
            double ysqr = q.Y * q.Y;

            // roll (x-axis rotation)
            double t0 = +2.0 * (q.W * q.X + q.Y * q.Z);
            double t1 = +1.0 - 2.0 * (q.X * q.X + ysqr);
            roll = Math.Atan2(t0, t1);

            // pitch (y-axis rotation)
            double ro = Math.Sqrt(1 + 2 * (q.W * q.Y - q.X * q.Z));
            double n = Math.Sqrt(1 - 2 * (q.W * q.Y - q.X * q.Z));
            pitch = 2 * Math.Atan2(ro, n) - Math.PI / 2;

            // yaw (z-axis rotation)
            double t3 = +2.0 * (q.W * q.Z + q.X * q.Y);
            double t4 = +1.0 - 2.0 * (ysqr + q.Z * q.Z);
            yaw = Math.Atan2(t3, t4);
        }

        /// <summary>
        /// Quaternion product u·v; order matters, and multiplying by the identity (W=1, others 0)
        /// returns the other operand.
        /// </summary>
        internal static QuaternionTC HamiltonProduct(QuaternionTC u, QuaternionTC v)
        {
            return new QuaternionTC()
            {
                W = u.W * v.W - u.X * v.X - u.Y * v.Y - u.Z * v.Z,
                X = u.W * v.X + u.X * v.W + u.Y * v.Z - u.Z * v.Y,
                Y = u.W * v.Y - u.X * v.Z + u.Y * v.W + u.Z * v.X,
                Z = u.W * v.Z + u.X * v.Y - u.Y * v.X + u.Z * v.W
            };
        }

        internal static void TestQuaternion(QuaternionTC quat)
        {
            var rotation1 = AnglesToQuaternion(Math.PI, 0.0d, 0.0d);
            var test1 = HamiltonProduct(rotation1, quat);
        }

        /// <summary>
        /// An invalid camera (null or any NaN) yields a default CameraTC. Otherwise it copies
        /// position, field of view and zoom, recovers pitch and yaw from the normalised direction,
        /// and always marks the projection orthogonal.
        /// </summary>
        internal static CameraTC ConvertQuadriCameraToConnectCamera(QuadriCamera quadriCamera)
        {
            if (!CameraIsValid(quadriCamera)) {
                return new CameraTC();
            }

            var cameraTC = new CameraTC();
            var direction = (Vec3D)quadriCamera.Direction.Normalize();
            cameraTC.Position = new PointTC() {
                X = quadriCamera.Position.X,
                Y = quadriCamera.Position.Y,
                Z = quadriCamera.Position.Z,
            };
            cameraTC.FieldOfView = quadriCamera.FieldOfView;
            cameraTC.OrthoSize = quadriCamera.ZoomFactor;

            //Pitch
            double pitch = Math.Acos(-direction.Z);
            if (!double.IsNaN(pitch))
                cameraTC.Pitch = pitch;
            if (cameraTC.Pitch > 2 * Math.PI)
                cameraTC.Pitch = cameraTC.Pitch - 2 * Math.PI;

            //Yaw
            var temp = direction.Z * direction.Z;
            // Yaw is skipped for a vertical view, where 1 − dz² is zero; e.g. direction (1,0,0)
            // gives asin(−1) = −π/2, and results lie in [−π/2, π/2].
            if (temp < 1)
            {
                double yaw = Math.Asin(-direction.X / (Math.Sqrt(1 - temp)));
                if (!double.IsNaN(yaw))
                    cameraTC.Yaw = yaw;
            }

            // The look-at matrix is built from the camera position, the view direction and the
            // negated up vector; its rotation becomes the quaternion, with W negated on output.
            var targetDirection = new Vector3((float)cameraTC.Position.X, (float)cameraTC.Position.Y, (float)cameraTC.Position.Z);
            var viewDirection = new Vector3((float)direction.X, (float)direction.Y, (float)direction.Z);
            var viewUpVector = -new Vector3((float)quadriCamera.UpVector.X, (float)quadriCamera.UpVector.Y, (float)quadriCamera.UpVector.Z);
            var matrix = CreateLookAt(
                targetDirection,
                viewDirection,
                viewUpVector);
            var rotation = Quaternion.CreateFromRotationMatrix(matrix);
            
            cameraTC.Quaternion = new Brimeto.Connect.WorkspaceApi.APIs.Quaternion() {
                X = rotation.X,
                Y = rotation.Y,
                Z = rotation.Z,
                W = -rotation.W
            };
            cameraTC.ProjectionType = ProjectionType.orthogonal;
            return cameraTC;

        }

        /// <summary>
        /// Returns an all-zero matrix when any two of the three inputs match within
        /// DISTANCE_EPSILON. Otherwise it builds an orthonormal basis (right = up × dir, up = dir ×
        /// right), stores right, up and dir as the first three columns, and puts the negated dot
        /// products with the position in the last row.
        /// </summary>
        private static Matrix4x4 CreateLookAt(Vector3 cameraPosition, Vector3 cameraDirection, Vector3 cameraUpVector)
        {
            var cameraMatrix = new Matrix4x4();
            if (VectorsAreEqual(cameraPosition, cameraDirection)) {
                return cameraMatrix;
            }
            if (VectorsAreEqual(cameraDirection, cameraUpVector)) {
                return cameraMatrix;
            }
            if (VectorsAreEqual(cameraPosition, cameraUpVector)) {
                return cameraMatrix;
            }

            // Normalize the cameraDirection vector
            Vector3 normDirection = Vector3.Normalize(cameraDirection);
            // create right vector
            Vector3 right = Vector3.Normalize(Vector3.Cross(cameraUpVector, normDirection));
            // create up vector
            Vector3 up = Vector3.Cross(normDirection, right);

            cameraMatrix.M11 = right.X;
            cameraMatrix.M12 = up.X;
            cameraMatrix.M13 = normDirection.X;
            cameraMatrix.M14 = 0;

            cameraMatrix.M21 = right.Y;
            cameraMatrix.M22 = up.Y;
            cameraMatrix.M23 = normDirection.Y;
            cameraMatrix.M24 = 0;

            cameraMatrix.M31 = right.Z;
            cameraMatrix.M32 = up.Z;
            cameraMatrix.M33 = normDirection.Z;
            cameraMatrix.M34 = 0;

            cameraMatrix.M41 = -Vector3.Dot(right, cameraPosition);
            cameraMatrix.M42 = -Vector3.Dot(up, cameraPosition);
            cameraMatrix.M43 = -Vector3.Dot(normDirection, cameraPosition);
            cameraMatrix.M44 = 1;

            return cameraMatrix;
        }

        private static bool VectorsAreEqual(Vector3 vector1, Vector3 vector2)
        {
            return Math.Abs(vector1.X - vector2.X) < DISTANCE_EPSILON
                && Math.Abs(vector1.Y - vector2.Y) < DISTANCE_EPSILON
                && Math.Abs(vector1.Z - vector2.Z) < DISTANCE_EPSILON;
        }

        /// <summary>
        /// Rejects a null camera or NaN in any position, direction or up component, zoom or field
        /// of view; infinities still pass.
        /// </summary>
        private static bool CameraIsValid(QuadriCamera camera)
        {
            if (camera == null) {
                return false;
            }
            if (!VectorIsValid(camera.Position)) {
                return false;
            }
            if (!VectorIsValid(camera.Direction)) {
                return false;
            }
            if (!VectorIsValid(camera.UpVector)) {
                return false;
            }
            if (double.IsNaN(camera.ZoomFactor) || double.IsNaN(camera.FieldOfView)) {
                return false;
            }
            return true;
        }

        private static bool VectorIsValid(PointTC value)
        {
            if (double.IsNaN(value.X) ||
               double.IsNaN(value.Y) ||
                double.IsNaN(value.Z)) {
                return false;
            }
            return true;
        }

        private static bool VectorIsValid(Point3D value)
        {
            if (double.IsNaN(value.X) ||
               double.IsNaN(value.Y) ||
                double.IsNaN(value.Z)) {
                return false;
            }
            return true;
        }

        private static bool VectorIsValid(Vec3D value)
        {
            if (double.IsNaN(value.X) ||
              double.IsNaN(value.Y) ||
               double.IsNaN(value.Z)) {
                return false;
            }
            return true;
        }

        
        /// <summary>
        /// Matches by reference equality against the window manager's open windows.
        /// </summary>
        internal static bool WindowExists(GraphicalWindow window)
        {
            if (ApplicationBase.Instance.UI.WindowManager.Windows.Any(uiWindowBase => uiWindowBase == window))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Leaves the window unchanged if the converted camera has NaN X components. Otherwise it
        /// drops the eye to Z = 0, passes the old height as the last argument and fixes up to
        /// (0,1,0).
        /// </summary>
        internal static void Zoom2D(Camera camera, Window2D window)
        {
            var selectedPosition = camera.ToQuadriCamera();

            if (double.IsNaN(selectedPosition.Position.X) ||
                double.IsNaN(selectedPosition.Direction.X) ||
                double.IsNaN(selectedPosition.UpVector.X))
            {
                return;
            }

            var z = selectedPosition.Position.Z;
            selectedPosition.Position = new Point3D(selectedPosition.Position.X, selectedPosition.Position.Y, 0);
            window?.SetOrthogonalCameraViewpoint(selectedPosition.Position, selectedPosition.Direction,
                new Vec3D(0, 1, 0), z);
        }

        /// <summary>
        /// Replaces NaN pitch or yaw on the caller's camera object with 0, then applies the
        /// converted eye, direction, up and field of view as a perspective view unless the NaN
        /// check on X components fails.
        /// </summary>
        internal static void Zoom3D(Camera camera, Window3D window)
        {
            var selectedPosition = camera.ToQuadriCamera();

            if (double.IsNaN(camera.Pitch))
            {
                camera.Pitch = 0;
            }

            if (double.IsNaN(camera.Yaw))
            {
                camera.Yaw = 0;
            }

            if (double.IsNaN(selectedPosition.Position.X) ||
                double.IsNaN(selectedPosition.Direction.X) ||
                double.IsNaN(selectedPosition.UpVector.X))
            {
                return;
            }

            window?.SetPerspectiveCameraViewpoint(selectedPosition.Position, selectedPosition.Direction,
                selectedPosition.UpVector, selectedPosition.FieldOfView);
        }





    }

    /// <summary>
    /// Mutable camera in vector form; ZoomFactor defaults to 1, and the parameterless constructor
    /// leaves the other fields at their default values.
    /// </summary>
    internal class QuadriCamera
    {
        private Point3D _cameraPosition;
        private Vec3D _cameraDirection;
        private Vec3D _cameraUpVector;
        private double _fieldOfView;
        private double _zoomFactor = 1;
        public QuadriCamera() { }

        public QuadriCamera(Point3D cameraPosition, Vec3D cameraDirection, Vec3D cameraUpVector, double fieldOfView) {
            _cameraPosition = cameraPosition;
            _cameraDirection = cameraDirection;
            _cameraUpVector = cameraUpVector;
            _fieldOfView = fieldOfView;
        }

        public Point3D Position { get { return _cameraPosition; } set { _cameraPosition = value; } }
        public Vec3D Direction { get { return _cameraDirection; } set { _cameraDirection = value; } }
        public Vec3D UpVector { get { return _cameraUpVector; } set { _cameraUpVector = value; } }
        public double FieldOfView { get { return _fieldOfView; } set { _fieldOfView = value; } }
        public double ZoomFactor { get { return _zoomFactor; } set { _zoomFactor = value; } }
    }

}
