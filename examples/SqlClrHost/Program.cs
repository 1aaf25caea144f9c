using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Microsoft.SqlServer.Server;

namespace SqlClrHost
{
    /// <summary>
    /// Plays SQL Server's CLR host: finds the [SqlProcedure] or [SqlFunction] of the WELTEREN
    /// assembly by name, binds the arguments to its parameters (NULL for null, 1/0 for bit; output
    /// parameters are returned) and prints what the caller would get back.
    /// SqlClrHost.exe NAME ARGS...
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            MethodInfo routine = Assembly.Load("WELTEREN").GetTypes()
                .SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static))
                .Single(m => m.Name == args[0] && (m.IsDefined(typeof(SqlProcedureAttribute)) || m.IsDefined(typeof(SqlFunctionAttribute))));
            ParameterInfo[] parameters = routine.GetParameters();
            object[] values = new object[parameters.Length];
            for (int i = 0, a = 1; i < parameters.Length; i++)
            {
                Type type = parameters[i].ParameterType;
                if (type.IsByRef || a >= args.Length || args[a] == "NULL")
                    a += type.IsByRef ? 0 : 1;
                else if (type == typeof(bool))
                    values[i] = args[a++] == "1";
                else
                    values[i] = Convert.ChangeType(args[a++], type, CultureInfo.InvariantCulture);
            }
            try
            {
                object result = routine.Invoke(null, values);
                if (routine.ReturnType != typeof(void))
                    Console.WriteLine("{0} = {1}", routine.IsDefined(typeof(SqlFunctionAttribute)) ? "result" : "return status", result);
                for (int i = 0; i < parameters.Length; i++)
                    if (parameters[i].ParameterType.IsByRef)
                        Console.WriteLine("@{0} = {1}", parameters[i].Name, values[i]);
            }
            catch (TargetInvocationException e)
            {
                // what SQL Server reports when a CLR routine throws
                Console.WriteLine("Msg 6522: A .NET Framework error occurred during execution of user-defined routine or aggregate \"{0}\": {1}: {2}",
                    args[0], e.InnerException.GetType().FullName, e.InnerException.Message);
            }
        }
    }
}
