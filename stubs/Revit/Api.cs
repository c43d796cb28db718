// Stand-in for Revit's API: only the members that the add-in calls. The document lives in memory,
// and points are typed on the console in feet, Revit's internal unit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Autodesk.Revit.UI
{
    using Autodesk.Revit.DB;

    public enum Result
    {
        Failed = -1,
        Succeeded = 0,
        Cancelled = 1
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public class UIControlledApplication
    {
        public UIControlledApplication(AddInId addInId)
        {
            ActiveAddInId = addInId;
        }

        public ApplicationServices.ControlledApplication ControlledApplication { get; } = new ApplicationServices.ControlledApplication();
        public AddInId ActiveAddInId { get; }
        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();

        public RibbonPanel CreateRibbonPanel(string panelName)
        {
            RibbonPanel panel = new RibbonPanel { Name = panelName };
            Panels.Add(panel);
            return panel;
        }
    }

    public class RibbonPanel
    {
        public string Name { get; set; }
        public List<PushButton> Items { get; } = new List<PushButton>();

        public RibbonItem AddItem(PushButtonData data)
        {
            PushButton button = new PushButton { Data = data };
            Items.Add(button);
            return button;
        }
    }

    public class RibbonItem
    {
        public string ToolTip { get; set; }
    }

    public class PushButton : RibbonItem
    {
        public PushButtonData Data { get; set; }
    }

    public class PushButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className)
        {
            Name = name;
            Text = text;
            AssemblyName = assemblyName;
            ClassName = className;
        }

        public string Name { get; }
        public string Text { get; }
        public string AssemblyName { get; }
        public string ClassName { get; }
    }

    public class UIApplication
    {
        public ApplicationServices.Application Application { get; } = new ApplicationServices.Application();
        public UIDocument ActiveUIDocument { get; set; }
    }

    public class UIDocument
    {
        public Document Document { get; set; }
        public Selection.Selection Selection { get; } = new Selection.Selection();
    }

    public class ExternalCommandData
    {
        public UIApplication Application { get; set; }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    using Autodesk.Revit.DB;

    public class Selection
    {
        /// <summary>
        /// Reads "x,y,z" in feet from the console. An empty line or the end of input throws
        /// OperationCanceledException, as Escape does.
        /// </summary>
        public XYZ PickPoint(string statusPrompt)
        {
            while (true)
            {
                Console.Write(statusPrompt + ": ");
                string line = Console.ReadLine();
                if (string.IsNullOrWhiteSpace(line))
                {
                    throw new Exceptions.OperationCanceledException();
                }
                string[] parts = line.Split(',');
                double x, y, z;
                if (parts.Length == 3 && Parse(parts[0], out x) && Parse(parts[1], out y) && Parse(parts[2], out z))
                {
                    return new XYZ(x, y, z);
                }
                Console.WriteLine("Invalid point.");
            }
        }

        private static bool Parse(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode
    {
        Manual
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode)
        {
        }
    }
}

namespace Autodesk.Revit.Exceptions
{
    public class OperationCanceledException : Exception
    {
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public class Application
    {
        public ProjectPosition NewProjectPosition(double eastWest, double northSouth, double elevation, double angle)
        {
            return new ProjectPosition { EastWest = eastWest, NorthSouth = northSouth, Elevation = elevation, Angle = angle };
        }
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    public class ControlledApplication
    {
    }

    public class Application
    {
        public Creation.Application Create { get; } = new Creation.Application();
    }
}

namespace Autodesk.Revit.DB
{
    public class AddInId
    {
        /// <summary>
        /// The GUID is dropped, whereas Revit's AddInId keeps it and returns it from GetGUID.
        /// </summary>
        public AddInId(Guid guid)
        {
        }
    }

    public class ElementId
    {
        public ElementId(int value)
        {
            IntegerValue = value;
        }

        public static ElementId InvalidElementId { get; } = new ElementId(-1);

        public int IntegerValue { get; }

        public static bool operator ==(ElementId a, ElementId b)
        {
            return ReferenceEquals(a, b) || (!ReferenceEquals(a, null) && !ReferenceEquals(b, null) && a.IntegerValue == b.IntegerValue);
        }

        public static bool operator !=(ElementId a, ElementId b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj as ElementId;
        }

        public override int GetHashCode()
        {
            return IntegerValue;
        }
    }

    public class Element
    {
        public ElementId Id { get; internal set; }
        public string Name { get; set; }
        public Document Document { get; internal set; }
    }

    public class ElementSet
    {
    }

    public class ProjectPosition
    {
        public double EastWest { get; set; }
        public double NorthSouth { get; set; }
        public double Elevation { get; set; }
        public double Angle { get; set; }
    }

    public class ProjectLocation : Element
    {
        /// <summary>The point and the position last set on this location.</summary>
        public XYZ Point { get; private set; }
        public ProjectPosition Position { get; private set; }

        public ProjectLocation Duplicate(string name)
        {
            return Document.AddLocation(name);
        }

        public void set_ProjectPosition(XYZ point, ProjectPosition position)
        {
            // This stub does not check for an open transaction, whereas Revit throws when a
            // document is modified outside one.
            Point = point;
            Position = position;
        }
    }

    public class ProjectLocationSet : List<ProjectLocation>
    {
    }

    public class Document
    {
        private readonly List<Element> _elements = new List<Element>();

        public Document()
        {
            ActiveProjectLocation = AddLocation("Internal");
        }

        public ProjectLocation ActiveProjectLocation { get; private set; }

        public ProjectLocationSet ProjectLocations
        {
            get
            {
                ProjectLocationSet set = new ProjectLocationSet();
                set.AddRange(_elements.OfType<ProjectLocation>());
                return set;
            }
        }

        public Element GetElement(ElementId id)
        {
            return _elements.Find(e => e.Id == id);
        }

        internal ProjectLocation AddLocation(string name)
        {
            ProjectLocation location = new ProjectLocation { Id = new ElementId(_elements.Count + 1), Name = name, Document = this };
            _elements.Add(location);
            return location;
        }
    }

    /// <summary>
    /// Start, Commit and Dispose do nothing here, so changes apply at once and are never rolled
    /// back; in Revit, Start and Commit return a TransactionStatus, and disposing a started but
    /// uncommitted transaction rolls it back.
    /// </summary>
    public class Transaction : IDisposable
    {
        public Transaction(Document document, string name)
        {
        }

        public void Start()
        {
        }

        public void Commit()
        {
        }

        public void Dispose()
        {
        }
    }

    public class XYZ
    {
        public XYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static XYZ BasisY { get; } = new XYZ(0, 1, 0);
        public static XYZ BasisZ { get; } = new XYZ(0, 0, 1);

        public static XYZ operator -(XYZ a, XYZ b)
        {
            return new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public bool IsAlmostEqualTo(XYZ other)
        {
            XYZ d = this - other;
            return Math.Sqrt(d.X * d.X + d.Y * d.Y + d.Z * d.Z) < 1e-9;
        }

        /// <summary>
        /// The angle from this vector to right, counterclockwise about normal, from 0 to 2π.
        /// </summary>
        public double AngleOnPlaneTo(XYZ right, XYZ normal)
        {
            double crossX = Y * right.Z - Z * right.Y, crossY = Z * right.X - X * right.Z, crossZ = X * right.Y - Y * right.X;
            double sine = (crossX * normal.X + crossY * normal.Y + crossZ * normal.Z)
                          / Math.Sqrt(normal.X * normal.X + normal.Y * normal.Y + normal.Z * normal.Z);
            double angle = Math.Atan2(sine, X * right.X + Y * right.Y + Z * right.Z);
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", X, Y, Z);
        }
    }
}
