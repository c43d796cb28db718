// Stand-in for AutoCAD's .NET API: only the members that the add-in calls. The UCS is the WCS,
// and points are typed on the console as AutoCAD's command line takes typed coordinates.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        public static DialogResult ShowModalDialog(Form form)
        {
            // The form gets no owner here; AutoCAD's ShowModalDialog shows it with AutoCAD's main
            // window as its owner.
            return form.ShowDialog();
        }
    }

    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; } = new Document();
    }

    public class Document
    {
        public DatabaseServices.Database Database { get; } = new DatabaseServices.Database();
        public EditorInput.Editor Editor { get; } = new EditorInput.Editor();
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class Database
    {
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    using Autodesk.AutoCAD.Geometry;

    public enum PromptStatus
    {
        Cancel,
        OK
    }

    public class PromptPointOptions
    {
        public PromptPointOptions(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
        /// <summary>
        /// GetPoint ignores UseBasePoint and BasePoint, whereas AutoCAD draws a rubber-band line
        /// from the base point while the user picks.
        /// </summary>
        public bool UseBasePoint { get; set; }
        public Point3d BasePoint { get; set; }
    }

    public class PromptPointResult
    {
        public PromptStatus Status { get; set; }
        public Point3d Value { get; set; }
    }

    public class Editor
    {
        public Matrix3d CurrentUserCoordinateSystem
        {
            get { return Matrix3d.Identity; }
        }

        public void WriteMessage(string message)
        {
            Console.Write(message);
        }

        /// <summary>
        /// Reads "x,y,z" from the console. An empty line or the end of input cancels, as Escape does.
        /// </summary>
        public PromptPointResult GetPoint(PromptPointOptions options)
        {
            while (true)
            {
                WriteMessage(options.Message + " ");
                string line = Console.ReadLine();
                if (string.IsNullOrWhiteSpace(line))
                {
                    return new PromptPointResult { Status = PromptStatus.Cancel };
                }
                string[] parts = line.Split(',');
                double x, y, z;
                if (parts.Length == 3 && Parse(parts[0], out x) && Parse(parts[1], out y) && Parse(parts[2], out z))
                {
                    return new PromptPointResult { Status = PromptStatus.OK, Value = new Point3d(x, y, z) };
                }
                WriteMessage("\nInvalid point.");
            }
        }

        private static bool Parse(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }
    }
}

namespace Autodesk.AutoCAD.Geometry
{
    public class Tolerance
    {
        public static Tolerance Global { get; } = new Tolerance();
        public double EqualPoint { get; } = 1e-10;
    }

    /// <summary>A 4x4 transformation matrix, row by row.</summary>
    public struct Matrix3d
    {
        private readonly double[] _m;

        public Matrix3d(double[] elements)
        {
            _m = elements;
        }

        public static Matrix3d Identity
        {
            get { return new Matrix3d(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 }); }
        }

        public double this[int row, int column]
        {
            get { return _m[row * 4 + column]; }
        }
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static Vector3d YAxis { get { return new Vector3d(0, 1, 0); } }
        public static Vector3d ZAxis { get { return new Vector3d(0, 0, 1); } }

        /// <summary>
        /// The angle from this vector to v, counterclockwise about reference, from 0 to 2π.
        /// </summary>
        public double GetAngleTo(Vector3d v, Vector3d reference)
        {
            double crossX = Y * v.Z - Z * v.Y, crossY = Z * v.X - X * v.Z, crossZ = X * v.Y - Y * v.X;
            double sine = (crossX * reference.X + crossY * reference.Y + crossZ * reference.Z)
                          / Math.Sqrt(reference.X * reference.X + reference.Y * reference.Y + reference.Z * reference.Z);
            double angle = Math.Atan2(sine, X * v.X + Y * v.Y + Z * v.Z);
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public static Point3d Origin { get { return new Point3d(0, 0, 0); } }

        public Point3d TransformBy(Matrix3d m)
        {
            return new Point3d(
                m[0, 0] * X + m[0, 1] * Y + m[0, 2] * Z + m[0, 3],
                m[1, 0] * X + m[1, 1] * Y + m[1, 2] * Z + m[1, 3],
                m[2, 0] * X + m[2, 1] * Y + m[2, 2] * Z + m[2, 3]);
        }

        public Vector3d GetVectorTo(Point3d p)
        {
            return new Vector3d(p.X - X, p.Y - Y, p.Z - Z);
        }

        public bool IsEqualTo(Point3d p)
        {
            Vector3d d = GetVectorTo(p);
            return Math.Sqrt(d.X * d.X + d.Y * d.Y + d.Z * d.Z) <= Tolerance.Global.EqualPoint;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0},{1},{2})", X, Y, Z);
        }
    }
}

namespace Autodesk.AutoCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
        UsePickSet = 2
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string groupName, string globalName, CommandFlags flags)
        {
            // The group name and flags are dropped, whereas AutoCAD registers the command under
            // its group and honors flags such as UsePickSet.
            GlobalName = globalName;
        }

        public string GlobalName { get; }
    }
}
