/*
 * Adds a Revit ribbon button that runs a command to set shared coordinates from a
 * coordinate-system XML file. At startup, AppExternal caches the UI application, the controlled
 * application, the add-in id and the assembly path in static fields. It must fill these before
 * AddRibbon reads TheAppUI and AssemblyPath. When clicked, CmdACCSXMLImport has the user pick an
 * origin and a +Y point in the view. It then reads the chosen file and, inside one transaction,
 * creates or overwrites a ProjectLocation whose position is the file's origin, converted to feet,
 * and its rotation less the angle of the picked axis.
 */
#region Using Directives
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Document = Autodesk.Revit.DB.Document;
using Excp = Autodesk.Revit.Exceptions;
using Vector = Autodesk.Revit.DB.XYZ;
using AcRVTDWGDataFormats;
#endregion

namespace AcRVTDWGCoordsSyncRevitClient
{
  #region Application
  /// <summary>
  /// Static accessors let other code reach the Revit application objects once OnStartup has run;
  /// before that they return null.
  /// </summary>
  internal class AppExternal : IExternalApplication
  {
    static UIControlledApplication _theAppUI;
    public static UIControlledApplication TheAppUI { get { return _theAppUI; } }

    static Autodesk.Revit.ApplicationServices.ControlledApplication _theApp;
    public static Autodesk.Revit.ApplicationServices.ControlledApplication TheApp { get { return _theApp; } }

    static AddInId _theAddInId;
    public static AddInId TheAddInId { get { return _theAddInId; } }

    static string _assemblyPath = null;
    public static string AssemblyPath
    {
      get
      {
        return _assemblyPath;
      }
      private set { _assemblyPath = value; }
    }

    #region iExtApplication Interface Implementation
    public Result OnStartup(UIControlledApplication application)
    {
      _theAppUI = application;
      _theApp = application.ControlledApplication;
      _theAddInId = application.ActiveAddInId;

      // The command button is later bound to this assembly file, so the path must be known before
      // the ribbon is built.
      AppExternal.AssemblyPath = Assembly.GetExecutingAssembly().Location;

      // 1. Adding a new ribbon panel
      AddRibbon();

      return Result.Succeeded;
    }

    private void AddRibbon()
    {
      RibbonPanel ribbonPanel;
      string panelName = "Shared Coords AC Tools";

      ribbonPanel = TheAppUI.CreateRibbonPanel(panelName);

      string vTitle;
      PushButtonData buttonData;
      PushButton button;


      // 2. PushButton for Dump BIM Data

      // Revit UI label text:
      vTitle = "Import\nShared Coords\nfrom\nACCSXML file";

      // The last argument must match the command's full type name, namespace included, or Revit
      // cannot find the class to run.
      buttonData
        = new PushButtonData("DumpBIMData", vTitle, AssemblyPath,
          "AcRVTDWGCoordsSyncRevitClient.CmdACCSXMLImport");

      button
        = ribbonPanel.AddItem(buttonData) as PushButton;
      button.ToolTip
        = "Imports Autodesk Consulting Coordnate System XML File\n"
        + "(typically previously exported from Civil3D or AutoCAD) and\n"
        + "automatically creates Shared Coordinates with the same name";
    }

    public Result OnShutdown(UIControlledApplication application)
    {
      return Result.Succeeded;
    }
    #endregion


  }


  #endregion

  #region AcRVTDWGCoordsSyncCommand

  [Transaction(TransactionMode.Manual)]
  class CmdACCSXMLImport : IExternalCommand
  {

    /// <summary>
    /// Used only to count the days left before the warning messages in Execute.
    /// </summary>
    DateTime _dtBomb = new DateTime(2013, 3, 31);

    // Shortcuts:

    public UIApplication _appUI;
    public Autodesk.Revit.ApplicationServices.Application _app;

    public UIDocument _docUI;
    public Document _doc;

    #region IExternalCommand Interface Implementation

    Result Autodesk.Revit.UI.IExternalCommand.Execute(
      ExternalCommandData commandData,
      ref string message, ElementSet elements)
    {

      // Application Version Initializations:
      _appUI = commandData.Application;
      _app = _appUI.Application;

      _docUI = commandData.Application.ActiveUIDocument;
      _doc = _docUI.Document;
 
      try
      {

        // Code Expiration - Check for expired dates:
        int iDaysToExpire = (_dtBomb - DateTime.Now).Days;
        if (iDaysToExpire < 0)
        {
          System.Windows.Forms.MessageBox.Show("The tool usage period has expired.", " Revit Client Tool", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }
        else if (iDaysToExpire < 31)
        {
          System.Windows.Forms.MessageBox.Show(string.Format("The tool usage period will expire in {0} days.", iDaysToExpire), " Revit Client Tool", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
        }

        // Get active Project Location coordinate system
        ProjectLocation projLoc0 = _doc.ActiveProjectLocation;
        ProjectLocationSet projLocs = _doc.ProjectLocations;
        Vector dxyzOrigin = null, dxyzPtOnYAxis = null, dxyzYAxisDirection;
        double dYAngleOnWP;

        // Pick Origin point:
        try
        {
          // PickPoint throws OperationCanceledException when the user presses Escape, which is
          // mapped to a Cancelled result rather than a failure.
          dxyzOrigin = _docUI.Selection.PickPoint("Select ORIGIN Point to align to");
        }
        catch (Excp.OperationCanceledException)
        {
          return Result.Cancelled;
        }

        // Pick Up Y Direction (North)
        try
        {
          dxyzPtOnYAxis = _docUI.Selection.PickPoint("Select a Point on +Y (Up) Direction to align to");
        }
        catch (Excp.OperationCanceledException)
        {
          return Result.Cancelled;
        }

        // Check they are not the same:
        if (dxyzPtOnYAxis.IsAlmostEqualTo(dxyzOrigin))
        {
          MessageBox.Show("ERROR: Same point as Origin selected - aborting command!");
          return Result.Failed;
        }

        // Check they are on the same Workplane:
        if (Math.Abs(dxyzPtOnYAxis.Z - dxyzOrigin.Z) > 0.0000001)
        {
          MessageBox.Show("ERROR: Points have different Elevations - probably a non-horizontal Workplane active!");
          return Result.Failed;
        }

        // Calculate angle between line between the two points in Dev Space, with respect to line due North (with respect Z Revit positive Up)

        // Get Direction on XY between the two previous points:
        dxyzYAxisDirection = dxyzPtOnYAxis - dxyzOrigin;

        // Calculate angle Up, backwards with respect from Basis +Y (Z Up in Dev Space) to the XY line with Z vertical in Z: 
        dYAngleOnWP = Vector.BasisY.AngleOnPlaneTo(dxyzYAxisDirection, Vector.BasisZ);


        // Open File Dialog:
        OpenFileDialog fileDlg = new OpenFileDialog();
        fileDlg.Filter = "Autodesk Consulting Coordinate System XML files (*.accsxml)|*.accsxml";
        fileDlg.RestoreDirectory = true;
        if (fileDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
        {
          return Result.Cancelled;
        }

        // Load ACCS XML Data:
        CoordSysZup wcsZup = CoordSysZup.FromXmlFile(fileDlg.FileName);

        // Set new shared coordinate system name:
        string vStCSName = Path.GetFileNameWithoutExtension(fileDlg.FileName);

        // Get active document and now we have to check if the name already exists... and update otherwise...

        ElementId eidExisting = ElementId.InvalidElementId;

        // Defaults to the create wording and is replaced only if a location with the same name is
        // found.
        string vStMsgConfirm = string.Format("Are you sure to create the NEW Shared Coordinates '{0}'?", vStCSName);

        foreach (ProjectLocation projLoc in projLocs)
        {
          // Matching ignores case under the current culture, and the loop stops at the first
          // match, so eidExisting holds at most one id.
          if (projLoc.Name.Equals(vStCSName, StringComparison.CurrentCultureIgnoreCase))
          {
            eidExisting = projLoc.Id;
            if (eidExisting == projLoc0.Id)
            {
              vStMsgConfirm = string.Format("Are you sure to overwrite the EXISTING (also CURRENT) Shared Coordinates '{0}'?", vStCSName);
            }
            else
            {
              vStMsgConfirm = string.Format("Are you sure to overwrite the EXISTING Shared Coordinates '{0}'?", vStCSName);
            }
            break;
          }
        }

        if (MessageBox.Show(vStMsgConfirm, "User Confirmation", MessageBoxButtons.YesNo) == DialogResult.No)
        {
          // User sais NO, exit command:
          return Result.Cancelled;
        }

        using (Transaction tx = new Transaction(_doc, "Import Shared Coordinates"))
        {
          tx.Start();

          ProjectLocation projLocNew = null;

          // Duplicate copies the active location under the new name. Because it changes the
          // document, it has to run inside the started transaction.
          if (eidExisting == ElementId.InvalidElementId)
          {
            projLocNew = projLoc0.Duplicate(vStCSName);
          }
          else
          {
            projLocNew = _doc.GetElement(eidExisting) as ProjectLocation;
          }

          // Converts the file's units to Revit's internal feet. For example, an origin X of 100 m
          // gives 100 / 0.3048 ≈ 328.08 ft, and 1200 mm gives 1200 / 304.8 ≈ 3.94 ft.
          double dFac = 1; //In-unit Normalization to feet

          // Try a swith to convert units if requested - known values are: 1 ft = 12 in, 1 ft = 0.3048 m...
          switch (wcsZup.Units)
          {
            case CoordSysUnits.FT:
              dFac = 1;
              break;
            case CoordSysUnits.IN:
              dFac = 1 / 12.000;
              break;
            case CoordSysUnits.M:
              dFac = 1 / 0.3048;
              break;
            case CoordSysUnits.CM:
              dFac = 1/30.48;
              break;
            case CoordSysUnits.MM:
              dFac = 1/304.8;
              break;
            default:
              // Gotta be feet...
              break;
          }


          // Apply the Project Position:
          ProjectPosition projPositionNew
            = _app.Create.NewProjectPosition((dFac * wcsZup.OriginX),
                                               (dFac * wcsZup.OriginY),
                                               (dFac * wcsZup.OriginZ),
                                               (wcsZup.RotationInXYPlane - dYAngleOnWP ));


          // The position is applied at the picked origin, so that model point takes on the file's
          // shared coordinates.
          projLocNew.set_ProjectPosition(dxyzOrigin, projPositionNew);

          // Without Commit, leaving the using block disposes the transaction and the new or
          // changed location is not kept.
          tx.Commit();
        }

        MessageBox.Show(string.Format("Successfully set Shared Coordinates '{0}'", vStCSName));


      }
      catch (Exception eX)
      {
        MessageBox.Show(string.Format("ERROR! Exception = {0}", eX.Message));
        return Result.Failed;
      }

      return Result.Succeeded;
    }


    #endregion


  }



  #endregion

}
