/*
 * COM-visible import service that inherits all behavior from WebPrismBase and only supplies an
 * empty Prefix.
 */
using System.Runtime.InteropServices;

namespace WELTEREN.WPServer.Standard
{
	[ComVisible(true), ClassInterface(ClassInterfaceType.None)]
	[ProgId("WELTEREN.Wpserver.WebPrismImport")]
	[Guid("1BC0847D-1553-405b-AD3C-F67657FEA508")]
	public sealed class WebPrismImport : WebPrismBase
	{
		protected override string Prefix
		{
			get { return ""; }
		}
	}
}
