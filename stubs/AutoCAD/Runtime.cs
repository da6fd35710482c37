// Stand-in for the host's .NET API (Autodesk.AutoCAD.Runtime): the host can't run here.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>
    /// The class the host creates and initializes when it loads an assembly.
    /// </summary>
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    /// <summary>
    /// Marks a static method that Lisp calls under its global name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class LispFunctionAttribute : Attribute
    {
        public LispFunctionAttribute(string _globalName)
        {
            GlobalName = _globalName;
        }

        public string GlobalName { get; private set; }
    }

    /// <summary>
    /// Marks a method as a command of the host's command line.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public string GlobalName { get; set; }
        public string LocalizedNameId { get; set; }
        public string GroupName { get; set; }
    }

    /// <summary>
    /// Type codes of the values that Lisp hands on.
    /// </summary>
    public enum LispDataType
    {
        Text = 5005,
        Point3d = 5009,
        Nil = 5019
    }
}
