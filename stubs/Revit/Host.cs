// Stand-in for Revit itself: starts the add-in named in an .addin manifest, lists its ribbon, and
// presses a button whose name is typed at the prompt. Usage: mono Revit.exe <manifest.addin>
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RevitStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string manifest = Path.GetFullPath(args[0]);
            XElement addIn = XDocument.Load(manifest).Root.Element("AddIn");
            string assemblyPath = Path.Combine(Path.GetDirectoryName(manifest), (string)addIn.Element("Assembly"));
            Type appType = Assembly.LoadFrom(assemblyPath).GetType((string)addIn.Element("FullClassName"), true);
            IExternalApplication app = (IExternalApplication)Activator.CreateInstance(appType);
            UIControlledApplication uiApp = new UIControlledApplication(new AddInId(new Guid((string)addIn.Element("AddInId"))));
            Console.WriteLine("Startup of {0}: {1}", appType.FullName, app.OnStartup(uiApp));
            foreach (RibbonPanel panel in uiApp.Panels)
            {
                Console.WriteLine("Panel \"{0}\"", panel.Name);
                foreach (PushButton button in panel.Items)
                {
                    Console.WriteLine("  Button {0} \"{1}\" ({2}): {3}", button.Data.Name, button.Data.Text.Replace('\n', ' '),
                                      button.Data.ClassName, button.ToolTip.Replace('\n', ' '));
                }
            }
            Document doc = new Document();
            ExternalCommandData data = new ExternalCommandData
            {
                Application = new UIApplication { ActiveUIDocument = new UIDocument { Document = doc } }
            };
            while (true)
            {
                Console.Write("Button to press: ");
                string name = Console.ReadLine();
                if (name == null)
                {
                    break;
                }
                PushButton pressed = uiApp.Panels.SelectMany(p => p.Items).FirstOrDefault(b => b.Data.Name == name.Trim());
                if (pressed == null)
                {
                    Console.WriteLine("No button named \"{0}\".", name.Trim());
                    continue;
                }
                Type commandType = Assembly.LoadFrom(pressed.Data.AssemblyName).GetType(pressed.Data.ClassName, true);
                string message = "";
                // An exception from the command ends this host, whereas Revit catches it and
                // reports it in a dialog.
                Result result = ((IExternalCommand)Activator.CreateInstance(commandType)).Execute(data, ref message, new ElementSet());
                // The message is printed whatever the result, whereas Revit shows it only when the
                // command returns Failed.
                Console.WriteLine("Result: {0} {1}", result, message);
                foreach (ProjectLocation location in doc.ProjectLocations)
                {
                    Console.WriteLine(location.Position == null ? "Location '{0}'{1}" :
                        "Location '{0}'{1} at {2}: EastWest {3:0.###}, NorthSouth {4:0.###}, Elevation {5:0.###}, Angle {6:0.######}",
                        location.Name, location.Id == doc.ActiveProjectLocation.Id ? " (current)" : "", location.Point,
                        location.Position?.EastWest, location.Position?.NorthSouth, location.Position?.Elevation, location.Position?.Angle);
                }
            }
            app.OnShutdown(uiApp);
        }
    }
}
