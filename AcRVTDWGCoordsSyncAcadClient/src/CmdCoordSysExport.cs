/*
 * Runs an AutoCAD command that asks for an origin and a second point on the quasi-north axis,
 * builds a Z-up coordinate system from them and saves it to an XML file. Both picked points are
 * converted from the current UCS to WCS. The rotation is measured in the WCS XY plane and stored,
 * with the origin, in one CoordSysZup object. FrmUnits gets that same object and sets its units on
 * OK. The file is written only when both that dialog and the save dialog return OK.
 */
using System;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

namespace AcRVTDWGCoordsSyncAcadClient
{
    public class CmdCoordSysExport
    {
        /// <summary>
        /// These are set from the active document at the start of each run, so they always refer to
        /// the drawing the command was started in.
        /// </summary>
        public Document _doc = null;

        public Database _db = null;

        public Editor _ed = null;

        #region License

        /// <summary>
        /// Expiry date for the time-limited usage check below.
        /// </summary>
        private DateTime _dtBomb = new DateTime(2013, 3, 31);

        #endregion

        [CommandMethod(
            "AcRVTDWGCoordsSync", "AcCoordSysExport",
            CommandFlags.Modal | CommandFlags.UsePickSet)]
        public void CoordSysExport()
        {
            _doc = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;

            _db = _doc.Database;

            _ed = _doc.Editor;

            try
            {
                #region License

                // TimeSpan.Days truncates toward zero, so a moment 12 hours past the date still
                // gives 0 and shows the warning, not the expiry message.
                TimeSpan ts = (_dtBomb - DateTime.Now);

                if (ts.Days < 0)
                {
                    MessageBox.Show("The tool usage period has expired.", " AutoCAD Client Tool", MessageBoxButtons.OK,
                                    MessageBoxIcon.Hand);
                }
                else if (ts.Days < 31)
                {
                    // Example: 10 days and 5 hours before the date gives "will expire in 10 days".
                    MessageBox.Show(string.Format("The tool usage period will expire in {0} days.", ts.Days),
                                    " AutoCAD Client Tool", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                #endregion License

                PromptPointOptions optsOrigin = new PromptPointOptions("\nSelect ORIGIN Point:");

                optsOrigin.UseBasePoint = false;

                PromptPointResult ppOrigin = _ed.GetPoint(optsOrigin);

                if (ppOrigin.Status != PromptStatus.OK) return;

                // GetPoint returns coordinates in the current UCS, and TransformBy with the UCS
                // matrix turns them into WCS so the stored values do not depend on the user's UCS.
                Point3d origin = ppOrigin.Value.TransformBy(_ed.CurrentUserCoordinateSystem);

                _ed.WriteMessage(string.Format("\nSelected Origin in WCS: {0}", origin.ToString()));

                Point3d extentPointY = Point3d.Origin;

                optsOrigin.Message = "\nSelect a point on +Y axis ('quasi-north')";

                // The base point is the origin's raw UCS value, which is the space GetPoint
                // expects, so the rubber-band line starts at the origin. It stays fixed even
                // though ppOrigin is reused inside the loop.
                optsOrigin.BasePoint = ppOrigin.Value;

                optsOrigin.UseBasePoint = true;

                bool doLoop = true;

                while (doLoop)
                {
                    ppOrigin = _ed.GetPoint(optsOrigin);

                    if (ppOrigin.Status != PromptStatus.OK) return;

                    extentPointY = ppOrigin.Value.TransformBy(_ed.CurrentUserCoordinateSystem);

                    _ed.WriteMessage(string.Format("\nSelected +Y Point in WCS: {0}", extentPointY.ToString()));

                    // The loop asks again until the second point differs from the origin and lies
                    // at the same WCS elevation, within Tolerance.Global.EqualPoint. This keeps
                    // the direction vector non-zero and flat in XY.
                    if (extentPointY.IsEqualTo(origin))
                    {
                        _ed.WriteMessage("\nERROR: Selected Point is the same as Origin - please try again...");
                        continue;
                    }
                    else if (Math.Abs(extentPointY.Z - origin.Z) > Tolerance.Global.EqualPoint)
                    {
                        _ed.WriteMessage(
                            "\nERROR: Selected Point has different WCS Elevation to Origin - please try again...");

                        continue;
                    }

                    _ed.WriteMessage("\n");

                    doLoop = false;
                }

                // The angle is measured counter-clockwise about +Z from +Y to the picked
                // direction, in the range 0 to 2π. Example: a point straight along +X gives 3π/2
                // (270°), and one along −X gives π/2.
                double rotationInXYPlane = Vector3d.YAxis.GetAngleTo(
                    origin.GetVectorTo(extentPointY), Vector3d.ZAxis);

                AcRVTDWGDataFormats.CoordSysZup cs = new AcRVTDWGDataFormats.CoordSysZup();

                cs.OriginX = origin.X;
                cs.OriginY = origin.Y;
                cs.OriginZ = origin.Z;

                cs.RotationInXYPlane = rotationInXYPlane;

                // The dialog writes the chosen units into cs itself, so cs must be complete before
                // it opens. Cancel ends the command without saving.
                using (FrmUnits frmUnits = new FrmUnits(this, cs))
                {
                    if (Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(frmUnits) != DialogResult.OK)
                    {
                        return;
                    }
                }

                SaveFileDialog fileDialog = new SaveFileDialog();

                fileDialog.Filter =
                    "Autodesk Consulting Coordinate System XML files (*.accsxml)|*.accsxml";

                fileDialog.RestoreDirectory = true;

                fileDialog.FileName = "MyCoodSys";

                // Cancelling the save dialog ends the command without writing anything.
                if (fileDialog.ShowDialog() != DialogResult.OK)
                    return;

                cs.ToXmlFile(fileDialog.FileName);

                _ed.WriteMessage(string.Format("\nSuccessfully saved '{0}' file\n", fileDialog.FileName));
            }
            catch (System.Exception ex)
            {
                // Any exception from prompting, the dialogs or writing the file is reported on the
                // command line rather than thrown back to AutoCAD.
                _ed.WriteMessage(string.Format("\nERROR! Exception = {0}\n", ex.Message));
            }
        }
    }
}
