using Autodesk.AutoCAD.ApplicationServices;

namespace AcRVTDWGCoordsSyncAcadClient
{
    public class TheApp : Autodesk.AutoCAD.Runtime.IExtensionApplication
    {
        /// <summary>
        /// Runs when the assembly is loaded and prints a load message to the active document's
        /// command line.
        /// </summary>
        public void Initialize()
        {
            // Any failure, such as there being no active document, is swallowed so loading goes
            // on.
            try
            {
                Document doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;

                Autodesk.AutoCAD.EditorInput.Editor ed = doc.Editor;

                ed.WriteMessage("\nLoading AcRVTDWGCoordsSyncAcadClient...");
            }
            catch
            {
                // ignored
            }
        }

        public void Terminate()
        {
        }
    }
}
