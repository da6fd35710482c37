/*
 * Refreshes the shared static database, document and editor fields from the working database and
 * active document; it reads _doc.Editor directly, so an active document must exist.
 */
using AcShowCoordinates.ToolMain;
using Autodesk.AutoCAD.DatabaseServices;    // for Database
using Autodesk.AutoCAD.ApplicationServices; // for Document
using Autodesk.AutoCAD.EditorInput;         // for Editor

namespace acMain
{
    class acMain : AcShowCoordinates.ToolMain.mInitialize
    {


        internal static void _myInit()
        {
            _db = Autodesk.AutoCAD.DatabaseServices.HostApplicationServices.WorkingDatabase;
            _doc = Autodesk.AutoCAD.ApplicationServices.Core.Application.DocumentManager.MdiActiveDocument;
            _ed = _doc.Editor;

        }


    }
}
