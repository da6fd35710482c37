// Stand-in for the host's .NET API (Autodesk.AutoCAD.DatabaseServices): the host can't run here.
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// One value with its type code, as Lisp hands it on.
    /// </summary>
    public struct TypedValue
    {
        public TypedValue(int _typeCode, object _value = null)
        {
            TypeCode = (short)_typeCode;
            Value = _value;
        }

        public short TypeCode { get; private set; }
        public object Value { get; private set; }
    }

    /// <summary>
    /// A list of typed values: the arguments and results of Lisp functions. The host's holds
    /// native memory until it is disposed; the stand-in's holds none.
    /// </summary>
    public class ResultBuffer : IDisposable
    {
        private List<TypedValue> _Values;

        public ResultBuffer(params TypedValue[] _values)
        {
            _Values = new List<TypedValue>(_values);
        }

        public void Add(TypedValue _value)
        {
            _Values.Add(_value);
        }

        public TypedValue[] AsArray()
        {
            return _Values.ToArray();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A drawing; the stand-in holds no objects.
    /// </summary>
    public class Database
    {
    }

    /// <summary>
    /// A view of the drawing. The host's wraps a native object until it is disposed; the
    /// stand-in's wraps none.
    /// </summary>
    public class ViewTableRecord : IDisposable
    {
        public double Height { get; set; }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The host's services: its working drawing and its product key in the registry.
    /// </summary>
    public class HostApplicationServices
    {
        private static HostApplicationServices _Current = new HostApplicationServices();
        private static Database _WorkingDatabase = new Database();

        /// <summary>
        /// Installing the host creates its product key with TRUSTEDPATHS empty; the stand-in
        /// does so when it starts, and keeps what an earlier run left there.
        /// </summary>
        static HostApplicationServices()
        {
            using (RegistryKey _key = Registry.CurrentUser.CreateSubKey(_Current.RegistryProductRootKey))
            {
                if (_key.GetValue("TRUSTEDPATHS") == null)
                {
                    _key.SetValue("TRUSTEDPATHS", "");
                }
            }
        }

        public static HostApplicationServices Current
        {
            get
            {
                return _Current;
            }
        }

        public static Database WorkingDatabase
        {
            get
            {
                return _WorkingDatabase;
            }
        }

        /// <summary>
        /// The product's key under the current user's hive (release R19.1).
        /// </summary>
        public string RegistryProductRootKey
        {
            get
            {
                return "Software\\Autodesk\\AutoCAD\\R19.1\\ACAD-D001:409";
            }
        }
    }
}
