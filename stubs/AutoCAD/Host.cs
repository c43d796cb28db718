// Stand-in for AutoCAD itself: loads an add-in as NETLOAD does and runs its commands typed at
// the Command: prompt. Usage: mono AutoCAD.exe <add-in dll>
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.Runtime;

namespace AutoCADStandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Assembly addIn = Assembly.LoadFrom(args[0]);
            List<IExtensionApplication> apps = addIn.GetTypes()
                .Where(t => typeof(IExtensionApplication).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => (IExtensionApplication)Activator.CreateInstance(t)).ToList();
            apps.ForEach(a => a.Initialize());
            var commands = addIn.GetTypes().SelectMany(t => t.GetMethods())
                .Select(m => new { Method = m, Attribute = m.GetCustomAttribute<CommandMethodAttribute>() })
                .Where(c => c.Attribute != null).ToList();
            while (true)
            {
                Console.Write("\nCommand: ");
                string name = Console.ReadLine();
                if (name == null)
                {
                    break;
                }
                var command = commands.FirstOrDefault(
                    c => c.Attribute.GlobalName.Equals(name.Trim(), StringComparison.OrdinalIgnoreCase));
                if (command == null)
                {
                    Console.Write("\nUnknown command \"{0}\".", name.Trim());
                    continue;
                }
                // A new object of the declaring class is made for every call, whereas AutoCAD
                // keeps one instance per document for an instance command method.
                command.Method.Invoke(Activator.CreateInstance(command.Method.DeclaringType), null);
            }
            apps.ForEach(a => a.Terminate());
            Console.WriteLine();
        }
    }
}
