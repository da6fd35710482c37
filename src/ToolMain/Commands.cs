/*
 * Exposes the Lisp function AcShowCoordinates: it checks the arguments, gathers optional keyword
 * strings and hands off to Tool.RunTool. It returns that result, or nil when the arguments do not
 * fit.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace AcShowCoordinates.ToolMain
{
    public class Commands
    {
        [LispFunction("AcShowCoordinates")]
        public static TypedValue lspAcShowCoordinates(ResultBuffer _arg)
        {
            TypedValue _ret = new TypedValue((int)LispDataType.Nil);
            // A call without arguments arrives as null; the empty buffer then fails the length
            // check below and nil is returned.
            if (_arg == null)
                _arg = new ResultBuffer();
            TypedValue[] _args = _arg.AsArray();
            //it must be a Point3d, the Lisp function name should be a string, and the possibly keywords, too
            if (_args.Length >= 2 && _args[0].TypeCode == (int)LispDataType.Point3d && _args[1].TypeCode == (int)LispDataType.Text)
            {
                Point3d _BasePoint = (Point3d)_args[0].Value;
                string _FunctionName = (string)_args[1].Value;
                List<string> _Keywords = new List<string>();
                // Extra arguments that are not strings are skipped, so (AcShowCoordinates '(0 0 0)
                // "fn" "Ende" 5) gets the keyword list ["Ende"].
                for (int i = 2; i < _args.Length; i++)
                {
                    if (_args[i].TypeCode == (int)LispDataType.Text)
                        _Keywords.Add((string)_args[i].Value);
                }
                _ret = Tool.RunTool(_BasePoint, _Keywords, _FunctionName);
            }
            return _ret;
        }
    }
}
