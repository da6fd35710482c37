using System;
using System.Collections.Generic;
using System.Text;
using Autodesk.AutoCAD.Runtime;

namespace AcShowCoordinates.AssemblyInfo
{
    class AssemblyInfo : acMain.acMain
    {
        public AssemblyInfo()
        {
            #region ProgIdentAndCommands


            System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
            ApplicationName = myAssembly.GetName().Name;

            System.IO.FileInfo _fileName = new System.IO.FileInfo(myAssembly.Location);
            ApplicationLocation = _fileName.DirectoryName;
            if (!ApplicationLocation.EndsWith("\\"))
            {
                ApplicationLocation += "\\";
            }
            ApplicationFileBaseName = _fileName.Name.Substring(0, _fileName.Name.Length - _fileName.Extension.Length);






            CommandsGlobal = new List<string>();
            CommandsLocal = new List<string>();
            CommandGroups = new List<string>();
            System.Reflection.Module[] modules = myAssembly.GetModules(true);
            foreach (System.Reflection.Module module in modules)
            {
                Type[] types = module.GetTypes();
                foreach (Type type in types)
                {
                    System.Resources.ResourceManager _manager = new System.Resources.ResourceManager(type.FullName, myAssembly);
                    _manager.IgnoreCase = true;
                    System.Reflection.MethodInfo[] methods = type.GetMethods();
                    foreach (System.Reflection.MethodInfo method in methods)
                    {
                        object[] attributes = method.GetCustomAttributes(typeof(CommandMethodAttribute), true);
                        foreach (object attribute in attributes)
                        {
                            CommandMethodAttribute cmdattr = attribute as CommandMethodAttribute;
                            if (cmdattr != null)
                            {
                                string _global = cmdattr.GlobalName;
                                string _local = _global;
                                string _localId = cmdattr.LocalizedNameId;
                                if (_localId != null)
                                {
                                    try
                                    {
                                        _local = _manager.GetString(_localId);
                                    }
                                    catch
                                    {
                                    }
                                }
                                if (!CommandsGlobal.Contains(_global))
                                {
                                    CommandsGlobal.Add(_global);
                                }
                                if (!CommandsLocal.Contains(_local))
                                {
                                    CommandsLocal.Add(_local);
                                }
                                if (cmdattr.GroupName != null)
                                {
                                    if (!CommandGroups.Contains(cmdattr.GroupName))
                                    {
                                        CommandGroups.Add(cmdattr.GroupName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            #endregion
        }
    }
}
