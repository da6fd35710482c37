/*
 * Shows a live preview while the user picks a point: a green line from a fixed base point to the
 * cursor, the text a Lisp function returns for both points, and the cursor coordinates. Sampler
 * reads each cursor move and stores it, and WorldDraw draws from the stored point after each
 * changed sample. Position exposes the last stored point once the drag ends. Keywords passed in
 * are offered at the prompt, so the drag can also end with a keyword instead of a point.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.Geometry;                // Declares Point3d
using Autodesk.AutoCAD.GraphicsInterface;

namespace AcShowCoordinates
{
    public class AcShowCoordinates_Jig : DrawJig
    {
        /// <summary>
        /// Last point accepted by Sampler; before the first sample it is the default Point3d at the
        /// origin.
        /// </summary>
        Point3d _ActualPoint;
        Point3d _BasePoint;
        /// <summary>
        /// One text style shared by both labels; WorldDraw changes its size between drawing them.
        /// </summary>
        TextStyle _style;
        Editor _ed;
        List<string> _KeyWords;
        string _LispFunctionName;

        public Point3d Position
        {
            get
            {
                return _ActualPoint;
            }
        }
        public AcShowCoordinates_Jig(Editor _editor, Point3d _basePoint, List<string> _kWords, string _FunctionName)
        {
            _KeyWords = _kWords;
            _LispFunctionName = _FunctionName;
            _ed = _editor;
            _BasePoint = _basePoint;

            _style = new TextStyle();
            _style.Font = new FontDescriptor("Calibri", false, true, 0, 0);
            _style.TextSize = 10;
        }

        // prompts for location of next point
        protected override SamplerStatus Sampler(JigPrompts prompts)
        {
            // jigging with point returns the Cartesian coordinates of any point with three double values of datatype Point3d that specify the x, y, and z coordinates. 
            JigPromptPointOptions jigOpts = new JigPromptPointOptions();
            // Keywords are added again on every sample because a new options object is built each
            // time.
            foreach (string Keyword in _KeyWords)
            {
                jigOpts.Keywords.Add(Keyword);
            }
            jigOpts.UserInputControls = UserInputControls.Accept3dCoordinates;
            jigOpts.Message = "\nPunkt wählen: ";

            PromptPointResult pr = prompts.AcquirePoint(jigOpts);
            // Only Cancel ends the drag here; any other status, keyword input included, goes on to
            // the point comparison below.
            if (pr.Status == PromptStatus.Cancel)
            {
                return SamplerStatus.Cancel;
            }
            // Returning NoChange while the cursor stays put avoids a redraw, and with it another
            // call to the Lisp function.
            if (_ActualPoint == pr.Value)
            {
                return SamplerStatus.NoChange;
            }
            else
            {
                _ActualPoint = pr.Value;
                return SamplerStatus.OK;
            }
        }

        // draws a green line from the base point to the current position, together with the coordinates and the text returned by the Lisp function
        protected override bool WorldDraw(WorldDraw draw)
        {

            WorldGeometry geo = draw.Geometry;
            if (geo != null)
            {
                draw.SubEntityTraits.Color = 3;
                geo.WorldLine(_ActualPoint, _BasePoint);

                geo.PushOrientationTransform(OrientationBehavior.World);
                // The Lisp text origin sits 5 units right of and above the cursor in world X and
                // Y, with Z fixed at 0.
                geo.PushPositionTransform(PositionBehavior.World, new Point3d(_ActualPoint.X + 5, _ActualPoint.Y + 5, 0));

                ViewTableRecord vtr = _ed.GetCurrentView();
                double dViewHeight = vtr.Height;
                vtr.Dispose();
                // Scales text to about 15 screen pixels: a view 300 units high on a 1080-pixel
                // screen gives a ratio of 0.278 and a size of 4.17 drawing units.
                double MyRatio = dViewHeight / System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                _style.TextSize = MyRatio * 15;

                ResultBuffer _call = new ResultBuffer();
                _call.Add(new TypedValue((int)LispDataType.Text, _LispFunctionName)); // lispFunction
                _call.Add(new TypedValue((int)LispDataType.Point3d, _BasePoint));
                _call.Add(new TypedValue((int)LispDataType.Point3d, _ActualPoint));

                //Text Information
                string resText = "";
                // Any exception from the call or from reading its first value, such as an empty
                // result, is swallowed and leaves resText empty, so no Lisp text is drawn.
                try
                {
                    // The Lisp function runs on every redraw with the base and current point; only
                    // the first returned value is used, turned into a string.
                    ResultBuffer rb2 = Autodesk.AutoCAD.ApplicationServices.Core.Application.Invoke(_call);
                    TypedValue[] rbs = rb2.AsArray();
                    rb2.Dispose();
                    resText = rbs[0].Value.ToString();
                }
                catch
                {
                }
                _call.Dispose();

                draw.SubEntityTraits.Color = 7;

                if (resText.Trim() != "")
                {
                    geo.Text(new Point3d(0, 0, 0), new Vector3d(0, 0, 1), new Vector3d(1, 0, 0), resText, true, _style);
                }

                geo.PushPositionTransform(PositionBehavior.ScreenLocalOrigin, new Point2d(30, 30));

                draw.SubEntityTraits.Color = 1;
                _style.TextSize = 10;

                // Each axis is rounded to two decimals with the current culture and joined by ";
                // ", e.g. (12.345, 6, 0) gives "12.35; 6.00; 0.00" under a culture using a decimal
                // point.
                string _DisplayPoint = _ActualPoint.X.ToString("0.00") + "; " + _ActualPoint.Y.ToString("0.00") + "; " + _ActualPoint.Z.ToString("0.00");
                geo.Text(new Point3d(5, 5, 0), new Vector3d(0, 0, 1), new Vector3d(1, 0, 0), _DisplayPoint, true, _style);

                // Three pops match the three pushes above (orientation, world position, screen
                // position); an unbalanced stack would carry these offsets into later drawing.
                geo.PopModelTransform();
                geo.PopModelTransform();
                geo.PopModelTransform();
            }
            return true;
        }
    }
}
