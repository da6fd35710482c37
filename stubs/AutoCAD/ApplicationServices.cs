// Stand-in for the host's .NET API (Autodesk.AutoCAD.ApplicationServices): the host can't run here.
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

namespace Autodesk.AutoCAD.ApplicationServices
{
    /// <summary>
    /// An open drawing with its command line.
    /// </summary>
    public class Document
    {
        private Editor _Editor = new Editor();

        public Editor Editor
        {
            get
            {
                return _Editor;
            }
        }
    }

    /// <summary>
    /// The open drawings; the stand-in has one.
    /// </summary>
    public class DocumentCollection
    {
        private Document _MdiActiveDocument = new Document();

        public Document MdiActiveDocument
        {
            get
            {
                return _MdiActiveDocument;
            }
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    /// <summary>
    /// The host application: its drawings, system variables and Lisp functions.
    /// </summary>
    public static class Application
    {
        private static DocumentCollection _DocumentManager = new DocumentCollection();

        public static DocumentCollection DocumentManager
        {
            get
            {
                return _DocumentManager;
            }
        }

        /// <summary>
        /// System variables are kept under the product key, as the host keeps its profile, so a
        /// value set in one run is there in the next; an unknown one gives null.
        /// </summary>
        public static object GetSystemVariable(string _name)
        {
            using (RegistryKey _key = Registry.CurrentUser.OpenSubKey(HostApplicationServices.Current.RegistryProductRootKey))
            {
                return _key.GetValue(_name);
            }
        }

        public static void SetSystemVariable(string _name, object _value)
        {
            using (RegistryKey _key = Registry.CurrentUser.OpenSubKey(HostApplicationServices.Current.RegistryProductRootKey, true))
            {
                _key.SetValue(_name, _value);
            }
        }

        /// <summary>
        /// Calls the Lisp function named by the first value with the rest as its arguments. The
        /// host knows the [LispFunction] methods of the assemblies built against its API that are
        /// loaded into it; an unknown name throws.
        /// </summary>
        public static ResultBuffer Invoke(ResultBuffer _args)
        {
            TypedValue[] _values = _args.AsArray();
            string _name = (string)_values[0].Value;
            string _api = typeof(Application).Assembly.GetName().Name;
            foreach (Assembly _assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!_assembly.GetReferencedAssemblies().Any(_ref => _ref.Name == _api))
                {
                    continue;
                }
                foreach (Type _type in _assembly.GetTypes())
                {
                    foreach (MethodInfo _method in _type.GetMethods(BindingFlags.Public | BindingFlags.Static))
                    {
                        LispFunctionAttribute _function = (LispFunctionAttribute)Attribute.GetCustomAttribute(_method, typeof(LispFunctionAttribute));
                        if (_function != null && string.Equals(_function.GlobalName, _name, StringComparison.OrdinalIgnoreCase))
                        {
                            // A call without arguments hands on null, as the host does.
                            ResultBuffer _arguments = _values.Length > 1 ? new ResultBuffer(_values.Skip(1).ToArray()) : null;
                            return new ResultBuffer((TypedValue)_method.Invoke(null, new object[] { _arguments }));
                        }
                    }
                }
            }
            throw new InvalidOperationException("no function definition: " + _name);
        }
    }
}
