// The start, a stand-in for the host: loads the plug-in and types its Lisp call at the command
// line. Example.exe X,Y,Z CALLBACK [KEYWORD ...] < cursor-input
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace Example
{
    /// <summary>
    /// Does the host's part: NETLOAD, then (AcShowCoordinates (X Y Z) "CALLBACK" "KEYWORD" ...).
    /// </summary>
    public class Program
    {
        public static void Main(string[] _args)
        {
            // As NETLOAD does: the assembly from its file, then its IExtensionApplication.
            Assembly _plugin = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AcShowCoordinates.dll"));
            foreach (Type _type in _plugin.GetExportedTypes())
            {
                if (typeof(IExtensionApplication).IsAssignableFrom(_type) && !_type.IsAbstract)
                {
                    ((IExtensionApplication)Activator.CreateInstance(_type)).Initialize();
                }
            }

            // An argument that is not x,y[,z] goes in as text, as a Lisp caller could pass it.
            ResultBuffer _call = new ResultBuffer(new TypedValue((int)LispDataType.Text, "AcShowCoordinates"));
            foreach (string _arg in _args)
            {
                string[] _parts = _arg.Split(',');
                double[] _xyz = new double[3];
                bool _isPoint = _parts.Length == 2 || _parts.Length == 3;
                for (int i = 0; i < _parts.Length && _isPoint; i++)
                {
                    _isPoint = double.TryParse(_parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out _xyz[i]);
                }
                _call.Add(_isPoint ? new TypedValue((int)LispDataType.Point3d, new Point3d(_xyz[0], _xyz[1], _xyz[2])) : new TypedValue((int)LispDataType.Text, _arg));
            }
            TypedValue _result = Application.Invoke(_call).AsArray()[0];

            // The command line echoes the result.
            if (_result.TypeCode == (int)LispDataType.Point3d)
            {
                Point3d _point = (Point3d)_result.Value;
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "\n({0:0.0###} {1:0.0###} {2:0.0###})", _point.X, _point.Y, _point.Z));
            }
            else if (_result.TypeCode == (int)LispDataType.Text)
            {
                Console.WriteLine("\n\"" + _result.Value + "\"");
            }
            else
            {
                Console.WriteLine("\nnil");
            }
        }

        /// <summary>
        /// The user's Lisp callback: (ShowDistance basept cursor) gives their distance as text
        /// with two decimals.
        /// </summary>
        [LispFunction("ShowDistance")]
        public static TypedValue ShowDistance(ResultBuffer _arg)
        {
            TypedValue[] _args = _arg.AsArray();
            double _distance = ((Point3d)_args[0].Value).DistanceTo((Point3d)_args[1].Value);
            return new TypedValue((int)LispDataType.Text, _distance.ToString("0.00", CultureInfo.InvariantCulture));
        }
    }
}
