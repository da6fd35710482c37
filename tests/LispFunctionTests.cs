using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;
using AcShowCoordinates.ToolMain;
using Xunit;

namespace AcShowCoordinates.Tests
{
    /// <summary>
    /// (AcShowCoordinates basept "callback" ["kw" ...]) as the host calls it.
    /// </summary>
    public class LispFunctionTests
    {
        /// <summary>
        /// The base point as Lisp passes a point; one test also passes it where text is expected.
        /// </summary>
        private static readonly TypedValue _Origin = new TypedValue((int)LispDataType.Point3d, new Point3d(0, 0, 0));

        /// <summary>
        /// The host has loaded the plug-in's assembly before Lisp calls it.
        /// </summary>
        public LispFunctionTests()
        {
            // Invoke searches only assemblies already loaded that reference the API assembly, so
            // loading the plug-in here lets it find AcShowCoordinates.
            Assembly.Load(typeof(Commands).Assembly.GetName());
        }

        private static TypedValue Text(string _text)
        {
            return new TypedValue((int)LispDataType.Text, _text);
        }

        /// <summary>
        /// Calls the Lisp function with the cursor lines as standard input; returns its result
        /// and what was drawn.
        /// </summary>
        private static TypedValue Call(string _cursor, out string _drawn, params TypedValue[] _args)
        {
            // Drag reads this reader a line at a time and cancels at its end; every print lands in
            // _out. Both are process-wide, which is why tests run one after another.
            Console.SetIn(new StringReader(_cursor));
            StringWriter _out = new StringWriter();
            Console.SetOut(_out);
            ResultBuffer _call = new ResultBuffer(Text("AcShowCoordinates"));
            foreach (TypedValue _arg in _args)
            {
                _call.Add(_arg);
            }
            // Invoke wraps the single returned value in a buffer, so element 0 is the result.
            TypedValue _result = Application.Invoke(_call).AsArray()[0];
            _drawn = _out.ToString();
            return _result;
        }

        /// <summary>
        /// The user's callback: the distance from the base point to the cursor.
        /// </summary>
        [LispFunction("TestDistance")]
        public static TypedValue TestDistance(ResultBuffer _arg)
        {
            TypedValue[] _args = _arg.AsArray();
            // From (0,0,0) to (3,4,0) this gives "5.00"; to (6,8,2) it gives sqrt(104), about
            // 10.198, so "10.20".
            return Text(((Point3d)_args[0].Value).DistanceTo((Point3d)_args[1].Value).ToString("0.00", CultureInfo.InvariantCulture));
        }

        [Fact]
        public void MovesDrawCallbackTextLineAndLabelThenPickReturnsPoint()
        {
            string _drawn;
            // Two "move" lines each redraw; the third line has no "move", so it picks (6,8,2) and
            // ends the drag.
            TypedValue _result = Call("move 3,4\nmove 6,8,2\n6,8,2\n", out _drawn, _Origin, Text("TestDistance"));

            Assert.Equal((short)LispDataType.Point3d, _result.TypeCode);
            Assert.Equal(new Point3d(6, 8, 2), _result.Value);
            // The stand-in's view is 1000 units high; the size scales with it, unrounded.
            Assert.Contains("\nText \"5.00\" at (0,0,0) size " + (1000.0 / System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height * 15).ToString(CultureInfo.InvariantCulture), _drawn);
            Assert.Contains(" colour 7 position World (8,9,0)", _drawn);
            // The line joins base point and cursor, with no transform left from a redraw before.
            Assert.Contains("\nWorldLine (3,4,0) (0,0,0) colour 3 position none", _drawn);
            Assert.Contains("\nWorldLine (6,8,2) (0,0,0) colour 3 position none", _drawn);
            Assert.Contains("\nText \"3.00; 4.00; 0.00\" at (5,5,0) size 10 colour 1 ", _drawn);
            Assert.Contains("\nText \"10.20\"", _drawn);
            Assert.Contains("\nText \"6.00; 8.00; 2.00\" at (5,5,0) size 10 colour 1 ", _drawn);
        }

        [Fact]
        public void WrongArgumentsGiveNil()
        {
            string _drawn;
            // No arguments: Invoke hands the function null instead of a buffer.
            Assert.Equal((short)LispDataType.Nil, Call("", out _drawn).TypeCode);
            // The base point comes as text and not as a point.
            Assert.Equal((short)LispDataType.Nil, Call("", out _drawn, Text("0,0,0"), Text("TestDistance")).TypeCode);
            // The callback comes as a point and not as text.
            Assert.Equal((short)LispDataType.Nil, Call("", out _drawn, _Origin, _Origin).TypeCode);
            // Holds only the last call's output: nothing should be drawn.
            Assert.Equal("", _drawn);
        }

        [Fact]
        public void KeywordComesBackAsStringAndNonStringArgumentsAreSkipped()
        {
            string _drawn;
            // Drag matches "exit" to the keyword "Exit" ignoring case and returns the keyword as
            // the options list it.
            TypedValue _result = Call("exit\n", out _drawn, _Origin, Text("TestDistance"), _Origin, Text("Exit"));

            // TypedValue is a struct, so equality compares its type code and value.
            Assert.Equal(Text("Exit"), _result);
        }

        [Fact]
        public void UndefinedCallbackLeavesOnlyItsTextOutRepeatedMoveDrawsNothingAndEndOfInputGivesNil()
        {
            string _drawn;
            // The second move leaves the cursor unchanged, so it is expected to draw nothing; the
            // end of input then cancels.
            TypedValue _result = Call("move 3,4\nmove 3,4\n", out _drawn, _Origin, Text("NotDefined"));

            Assert.Equal((short)LispDataType.Nil, _result.TypeCode);
            // An exact match: only one line and one coordinate label are expected, and no callback
            // text.
            Assert.Equal("\nWorldLine (3,4,0) (0,0,0) colour 3 position none"
                + "\nText \"3.00; 4.00; 0.00\" at (5,5,0) size 10 colour 1 position ScreenLocalOrigin (30,30)", _drawn);
        }
    }
}
