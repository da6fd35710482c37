/*
 * Runs the coordinate jig for a Lisp call and turns its outcome into one Lisp value: the keyword
 * text, the picked point, or nil when the drag is cancelled or ends any other way.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;                // Declares Point3d
using acMain;
using System.Collections.Generic;
using AcShowCoordinates;

namespace AcShowCoordinates
{
    class Tool : acMain.acMain
    {

        internal static Properties.Settings _Settings;

        public static TypedValue RunTool(Point3d _BasePoint, List<string> _Keywords, string _FunctionName)
        {
            _Settings = Properties.Settings.Default;

            // Refreshes the shared editor from the active document, which the jig and Drag below
            // need.
            _myInit();

            TypedValue t_ret = new TypedValue((int)LispDataType.Nil); //for return 


            AcShowCoordinates_Jig jig = new AcShowCoordinates_Jig(_ed, _BasePoint, _Keywords, _FunctionName);
            PromptResult res = _ed.Drag(jig);

            // A keyword result is returned as text, a picked point as a point; any other status
            // keeps the nil set above.
            if (res.Status == PromptStatus.OK || res.Status == PromptStatus.Keyword)
            {
                if (res.Status == PromptStatus.Keyword)
                {
                    t_ret = new TypedValue((int)LispDataType.Text, res.StringResult);
                }
                else
                {
                    t_ret = new TypedValue((int)LispDataType.Point3d, jig.Position);

                }
            }
            return t_ret;
        }
    }

}
