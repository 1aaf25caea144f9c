/*
 * Base class for the WebPrism services that adds SaveFile, which writes bytes to a new GUID-named
 * .xml file in a directory read from SystemParameters.
 */
using System;
using System.IO;
using System.Linq;
using WELTEREN.WPServer.Common;
using SelvaNix;

namespace WELTEREN.WPServer.Standard
{
	public abstract class WebPrismBase : ServicePeriodic
	{
		protected void SaveFile(byte[] data)
		{
			try
			{
				var path = GlobalFunctions.GetSqlQueryString(Connection, "select ParamValue from SystemParameters where ParamType = 5008");
				// When no path is configured, no file is written. Write errors are logged, not
				// thrown.
				if (string.IsNullOrEmpty(path))
					return;
				using (Stream stream = File.OpenWrite(Path.Combine(path, Guid.NewGuid() + ".xml")))
				{
					stream.Write(data, 0, data.Count());
				}
			}
			catch (Exception ex)
			{
				Log.WriteLog(ex);
			}
		}
	}
}
