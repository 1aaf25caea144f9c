using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace CrystalAddinHost
{
    /// <summary>
    /// Plays Crystal Reports' user-function loader: loads the CRUFL_ add-in, creates its COM-visible
    /// class and calls a function of its COM interface by name with the formula's string arguments.
    /// CrystalAddinHost.exe FUNCTION ARGS...
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            Type type = Assembly.Load("CRUFL_WELTEREN_Addin").GetTypes().Single(t => t.IsClass && t.IsPublic &&
                t.GetCustomAttributes(typeof(ComVisibleAttribute), false).Cast<ComVisibleAttribute>().Any(c => c.Value));
            object addin = Activator.CreateInstance(type);
            MethodInfo function = type.GetInterfaces().Single(i => i.IsDefined(typeof(InterfaceTypeAttribute), false)).GetMethod(args[0]);
            Console.WriteLine("{0}.{1} = {2}", type.Name, args[0], function.Invoke(addin, args.Skip(1).ToArray<object>()));
        }
    }
}
