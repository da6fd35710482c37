/*
 * Acts as the AutoCAD extension entry point. When the assembly loads, Initialize records the
 * version string and collects the assembly name, folder and command names through AssemblyInfo. It
 * then registers the application for demand loading in the current user hive, prints a banner to
 * the command line and adds the assembly folder to TRUSTEDPATHS. The static fields are shared with
 * the classes derived from this one, such as acMain, Tool and RegistryUpdate: AssemblyInfo fills
 * the application and command fields, and acMain._myInit refreshes the database, document and
 * editor fields.
 */
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;    // for Database
using Autodesk.AutoCAD.EditorInput;         // for Editor

namespace AcShowCoordinates.ToolMain
{
    public class mInitialize : IExtensionApplication
    {
        protected const string _Company = "PrireVio GmbH";
        protected const string _ApplicationNameDisplayed = "AcShowCoordinates - Lisp-Erweiterung zur Koordinatenabfrage";

        public const string _ToolName = "AcShowCoordinates";
        public const bool IsFreeware = false;        
        public const string _ToolVersion = "0";
        public const bool _ShowTestLizenzDialogs = true;
        private const string _RibbonTabName = "CALVEREX-Tools";
        private const string _RibbonPanelName = "ProgrammKategorie";

        protected static string ApplicationName = "";
        protected static string ApplicationLocation = "";
        protected static string ApplicationFileBaseName = "";

        /// <summary>
        /// Filled by the AssemblyInfo constructor without duplicates; RegistryUpdate writes the
        /// Commands key only if the global and local lists end up equal in length.
        /// </summary>
        protected static List<String> CommandsGlobal = new List<string>();
        protected static List<String> CommandsLocal = new List<string>();
        protected static List<String> CommandGroups = new List<string>();
        /// <summary>
        /// Lines printed between the banner separators; each call to Initialize appends to this
        /// static list, which is never cleared.
        /// </summary>
        private static List<String> _CommandsDisplayed = new List<string>();

        protected static volatile int _ToolLizenzId = 1;
        public static volatile string _AutoCADVersion = "";
        public static volatile bool _LizenzInProgress = false;
        public static volatile bool _IsLizensiert = true;
        List<CommandInfo> _commands = new List<CommandInfo>();

        //variables for own opject
        protected static Database _db = null;
        protected static Document _doc = null;
        protected static Editor _ed = null;

        private EventHandler _Application_Idle;
        //#####################################   Intialize  ##############################################
        public void Initialize()
        {
            // Keeps any value already set and takes the version constant only while the field is
            // empty.
            if (_AutoCADVersion == "")
            {
                _AutoCADVersion = AutoCADversion.Version;
            }

            // The constructor fills ApplicationName, ApplicationLocation, ApplicationFileBaseName
            // and the command lists, so it must run before the registry call that reads them.
            AssemblyInfo.AssemblyInfo aInf = new AssemblyInfo.AssemblyInfo();
            // Registers the DLL path built from folder plus base name, e.g. folder X:\APP\ and
            // base name AcShowCoordinates give X:\APP\AcShowCoordinates.dll, with LOADCTRLS 2 in
            // the current user hive.
            RegistryUpdate.CreateDemandLoadingEntries(ApplicationName, ApplicationLocation + ApplicationFileBaseName + ".dll", CommandsGlobal, CommandsLocal, CommandGroups, 2, true);


            _commands = new List<CommandInfo>();

            foreach (CommandInfo cmd in _commands)
            {
                _CommandsDisplayed.Add(cmd.LoadMessage);
            }
            _CommandsDisplayed.Add("-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+");

            //****************************************** Tool jeweils individuell *****************************************

                Database _db = HostApplicationServices.WorkingDatabase;
                Document _doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
                // The null-conditional calls let Initialize run when no document is active;
                // nothing is printed then.
                Editor _ed = _doc?.Editor;

                _ed?.WriteMessage("\n-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+");
                _ed?.WriteMessage("\n" + _Company);
                _ed?.WriteMessage("\n" + _ApplicationNameDisplayed);
                foreach (string s in _CommandsDisplayed)
                {
                    _ed?.WriteMessage("\n" + s);
                }
                _ed?.WriteMessage("\n-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+");


                //*********************************** Lisp Pfad für Tools hinzufügen ****************************************

                try
                {
                    // If the system variable is missing, this step is skipped, and any exception
                    // in it is swallowed so loading continues.
                    if (Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("TRUSTEDPATHS") != null)
                    {
                        string _libraryLocation = ApplicationLocation;
                        _libraryLocation += _libraryLocation.EndsWith("\\") ? "" : "\\";
                        // Uppercased so the comparison below ignores case; if the folder is
                        // appended, the existing entries are written back in uppercase.
                        string _trustedPaths = Autodesk.AutoCAD.ApplicationServices.Core.Application.GetSystemVariable("TRUSTEDPATHS").ToString().ToUpper();
                        string[] _trUpper = _trustedPaths.Split(';');
                        bool _contains = false;
                        string s;
                        foreach (string upper in _trUpper)
                        {
                            // Each entry gets a trailing backslash before comparing, so X:\APP and
                            // X:\APP\ match.
                            s = upper.EndsWith("\\") ? upper : upper + "\\";
                            if (s == _libraryLocation.ToUpper())
                            {
                                _contains = true;
                                break;
                            }
                        }
                        if (!_contains)
                        {
                            // A semicolon is added only between existing entries and the new one:
                            // "X:\A" becomes "X:\A;X:\App\", while an empty value becomes just
                            // "X:\App\".
                            _trustedPaths += (_trustedPaths == "" || _trustedPaths.EndsWith(";")) ? "" : ";";
                            _trustedPaths += _libraryLocation;
                            Autodesk.AutoCAD.ApplicationServices.Core.Application.SetSystemVariable("TRUSTEDPATHS", _trustedPaths);
                        }
                    }
                }
                catch
                {
                }
            }


        /// <summary>
        /// Nothing is undone on unload; the registry entries and the trusted path remain.
        /// </summary>
        public void Terminate()
        {
        }

    }
}
