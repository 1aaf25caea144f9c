/*
 * Exposes a SQL Server scalar function that passes its SKU inputs straight to
 * WELTEREN.Utility.GenerateWelterenSku.Generate and wraps the returned text as a SqlString.
 */
using Microsoft.SqlServer.Server;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using WELTEREN.Utility;
using SelvaNix;

public partial class UserDefinedFunctions
{
    [SqlFunction]
    public static SqlString GenerateWelterenSku(
        int subsystem, 
        string isbn, 
        int sku, 
        short division, 
        bool isSupplemental,
        bool isMagicNonStyle,
        bool isNew,
        bool isDigital,
        bool isComplimentary
        ){

        // In the default unchecked context, the casts reinterpret the bits of sku and division, so
        // a negative sku of -1 arrives as 4294967295 and a division of -1 as 65535.
        return new SqlString(WELTEREN.Utility.GenerateWelterenSku.Generate(
            subsystem,
            isbn,
            (uint)sku,
            (ushort)division,
            isSupplemental,
            isMagicNonStyle,
            isNew,
            isDigital,
            isComplimentary));

    }
};
