// Stand-in for the host's .NET API (Autodesk.AutoCAD.GraphicsInterface): the renderer is not
// rebuilt; each drawing call prints what it got, a line each.
using System;
using System.Collections.Generic;
using System.Globalization;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.GraphicsInterface
{
    public enum OrientationBehavior
    {
        World
    }

    public enum PositionBehavior
    {
        World,
        ScreenLocalOrigin
    }

    public struct FontDescriptor
    {
        public FontDescriptor(string _typeface, bool _bold, bool _italic, int _characterSet, int _pitchAndFamily)
        {
        }
    }

    public class TextStyle
    {
        public FontDescriptor Font { get; set; }
        public double TextSize { get; set; }
    }

    public class SubEntityTraits
    {
        public short Color { get; set; }
    }

    /// <summary>
    /// One redraw: the geometry to draw and the traits it is drawn with.
    /// </summary>
    public class WorldDraw
    {
        private SubEntityTraits _SubEntityTraits = new SubEntityTraits();
        private WorldGeometry _Geometry;

        internal WorldDraw()
        {
            _Geometry = new WorldGeometry(_SubEntityTraits);
        }

        public WorldGeometry Geometry
        {
            get
            {
                return _Geometry;
            }
        }

        public SubEntityTraits SubEntityTraits
        {
            get
            {
                return _SubEntityTraits;
            }
        }
    }

    /// <summary>
    /// Prints each text and line with its colour and the position transform in force.
    /// </summary>
    public class WorldGeometry
    {
        private SubEntityTraits _Traits;
        // The model transforms pushed; an orientation keeps the position in force before it.
        private Stack<string> _Positions = new Stack<string>();

        internal WorldGeometry(SubEntityTraits _traits)
        {
            _Traits = _traits;
            _Positions.Push("none");
        }

        public bool PushOrientationTransform(OrientationBehavior _behavior)
        {
            _Positions.Push(_Positions.Peek());
            return true;
        }

        public bool PushPositionTransform(PositionBehavior _behavior, Point3d _offset)
        {
            _Positions.Push(_behavior + " " + _offset);
            return true;
        }

        public bool PushPositionTransform(PositionBehavior _behavior, Point2d _offset)
        {
            _Positions.Push(_behavior + " " + _offset);
            return true;
        }

        public bool PopModelTransform()
        {
            _Positions.Pop();
            return true;
        }

        public bool Text(Point3d _position, Vector3d _normal, Vector3d _direction, string _message, bool _raw, TextStyle _textStyle)
        {
            Print("Text \"" + _message + "\" at " + _position + " size " + _textStyle.TextSize.ToString(CultureInfo.InvariantCulture));
            return true;
        }

        public bool WorldLine(Point3d _startPoint, Point3d _endPoint)
        {
            Print("WorldLine " + _startPoint + " " + _endPoint);
            return true;
        }

        private void Print(string _drawn)
        {
            Console.Write("\n" + _drawn + " colour " + _Traits.Color + " position " + _Positions.Peek());
        }
    }
}
