// Stand-in for the host's .NET API (Autodesk.AutoCAD.EditorInput): the host can't run here. The
// cursor and the keyboard are read from standard input, a line at a time.
using System;
using System.Collections.Generic;
using System.Globalization;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.GraphicsInterface;

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus
    {
        OK,
        Keyword,
        Cancel,
        Error
    }

    public enum SamplerStatus
    {
        OK,
        NoChange,
        Cancel
    }

    public enum UserInputControls
    {
        Accept3dCoordinates = 128
    }

    public class PromptResult
    {
        internal PromptResult(PromptStatus _status, string _stringResult)
        {
            Status = _status;
            StringResult = _stringResult;
        }

        public PromptStatus Status { get; private set; }
        public string StringResult { get; private set; }
    }

    public class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus _status, Point3d _value, string _stringResult = null) : base(_status, _stringResult)
        {
            Value = _value;
        }

        public Point3d Value { get; private set; }
    }

    /// <summary>
    /// What a jig asks for a point: its keywords and its prompt.
    /// </summary>
    public class JigPromptPointOptions
    {
        private List<string> _Keywords = new List<string>();

        public List<string> Keywords
        {
            get
            {
                return _Keywords;
            }
        }

        public string Message { get; set; }
        public UserInputControls UserInputControls { get; set; }
    }

    /// <summary>
    /// Hands the jig the line that was read: a keyword of its options, a point (after "move" or
    /// alone), or else an error; anything but a point leaves the cursor where it was.
    /// </summary>
    public class JigPrompts
    {
        private string _Line;
        private Point3d _Cursor;

        internal JigPrompts(string _line, Point3d _cursor)
        {
            _Line = _line;
            _Cursor = _cursor;
        }

        internal PromptPointResult Result { get; private set; }

        public PromptPointResult AcquirePoint(JigPromptPointOptions _options)
        {
            string _keyword = _options.Keywords.Find(_k => string.Equals(_k, _Line, StringComparison.OrdinalIgnoreCase));
            string[] _parts = (_Line.StartsWith("move ") ? _Line.Substring(5) : _Line).Split(',');
            double[] _xyz = new double[3];
            bool _isPoint = _parts.Length == 2 || _parts.Length == 3;
            for (int i = 0; i < _parts.Length && _isPoint; i++)
            {
                _isPoint = double.TryParse(_parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out _xyz[i]);
            }
            if (_keyword != null)
            {
                Result = new PromptPointResult(PromptStatus.Keyword, _Cursor, _keyword);
            }
            else if (_isPoint)
            {
                Result = new PromptPointResult(PromptStatus.OK, new Point3d(_xyz[0], _xyz[1], _xyz[2]));
            }
            else
            {
                Result = new PromptPointResult(PromptStatus.Error, _Cursor);
            }
            return Result;
        }
    }

    public abstract class Jig
    {
        protected internal abstract SamplerStatus Sampler(JigPrompts prompts);
    }

    public abstract class DrawJig : Jig
    {
        protected internal abstract bool WorldDraw(WorldDraw draw);
    }

    /// <summary>
    /// The command line of a drawing.
    /// </summary>
    public class Editor
    {
        public void WriteMessage(string _message)
        {
            Console.Write(_message);
        }

        /// <summary>
        /// The stand-in's view is 1000 drawing units high.
        /// </summary>
        public ViewTableRecord GetCurrentView()
        {
            return new ViewTableRecord { Height = 1000 };
        }

        /// <summary>
        /// Runs the jig on the lines of standard input: "move x,y[,z]" moves the cursor and draws
        /// the jig where its sampler reports a change, "x,y[,z]" picks a point, a keyword of the
        /// prompt returns it, the end of input cancels as Esc does, and anything else is refused.
        /// Each redraw goes to the same view, so a transform it leaves pushed stays in force.
        /// </summary>
        public PromptResult Drag(Jig _jig)
        {
            Point3d _cursor = new Point3d(0, 0, 0);
            WorldDraw _view = new WorldDraw();
            string _line;
            while ((_line = Console.In.ReadLine()) != null)
            {
                string _input = _line.Trim();
                JigPrompts _prompts = new JigPrompts(_input, _cursor);
                SamplerStatus _status = _jig.Sampler(_prompts);
                PromptPointResult _result = _prompts.Result;
                if (_result.Status == PromptStatus.Keyword)
                {
                    return _result;
                }
                if (_result.Status == PromptStatus.Error)
                {
                    Console.Write("\nInvalid point.");
                    continue;
                }
                _cursor = _result.Value;
                if (!_input.StartsWith("move "))
                {
                    return _result;
                }
                if (_status == SamplerStatus.OK && _jig is DrawJig)
                {
                    ((DrawJig)_jig).WorldDraw(_view);
                }
            }
            return new PromptResult(PromptStatus.Cancel, null);
        }
    }
}
