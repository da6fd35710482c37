// Stand-in for the host's .NET API (Autodesk.AutoCAD.Geometry): the host can't run here.
using System;
using System.Globalization;

namespace Autodesk.AutoCAD.Geometry
{
    /// <summary>
    /// A point in space.
    /// </summary>
    public struct Point3d
    {
        public Point3d(double _x, double _y, double _z)
        {
            X = _x;
            Y = _y;
            Z = _z;
        }

        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        public static bool operator ==(Point3d _a, Point3d _b)
        {
            return _a.X == _b.X && _a.Y == _b.Y && _a.Z == _b.Z;
        }

        public static bool operator !=(Point3d _a, Point3d _b)
        {
            return !(_a == _b);
        }

        public override bool Equals(object _other)
        {
            return _other is Point3d && this == (Point3d)_other;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ Y.GetHashCode() ^ Z.GetHashCode();
        }

        public double DistanceTo(Point3d _point)
        {
            return Math.Sqrt((_point.X - X) * (_point.X - X) + (_point.Y - Y) * (_point.Y - Y) + (_point.Z - Z) * (_point.Z - Z));
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);
        }
    }

    /// <summary>
    /// A point in the plane.
    /// </summary>
    public struct Point2d
    {
        public Point2d(double _x, double _y)
        {
            X = _x;
            Y = _y;
        }

        public double X { get; private set; }
        public double Y { get; private set; }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0},{1})", X, Y);
        }
    }

    /// <summary>
    /// A direction in space; the renderer's stand-in prints no directions, so it keeps none.
    /// </summary>
    public struct Vector3d
    {
        public Vector3d(double _x, double _y, double _z)
        {
        }
    }
}
