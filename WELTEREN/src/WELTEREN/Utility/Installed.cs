/*
 * Declares an empty class that has only a parameterless constructor.
 */
using System.Data.SqlClient;
using Microsoft.SqlServer.Server;

namespace WELTEREN.Utility
{
    public class Installed
    {
        public Installed()
        {
        }
    }
}
