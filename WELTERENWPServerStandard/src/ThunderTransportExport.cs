/*
 * Writes POS export data to disk as XML and defines related export steps that share one base
 * class. ThunderTransportExport.Execute first builds a new ThunderExportTemplate, then serializes
 * it to a uniquely named ImportPos file in Config.ExportDirectory. The write runs only if building
 * succeeded. The Dcc and special-item steps have typed GetData methods that catch and log
 * exceptions.
 */
namespace WELTEREN.WPServer.Standard
{
   using System;
   using System.Collections.Generic;
   using System.IO;
   using System.Text;
   using System.Xml;
   using System.Xml.Serialization;

   /// <summary>
   /// Holds the shared Config; Execute reports success by default and Dispose releases nothing.
   /// </summary>
   internal class ThunderTransportExportBase : IDisposable
   {
      protected ThunderConfigPos Config;

      public ThunderTransportExportBase(ThunderConfigPos config)
      {
         this.Config = config;
      }

      public virtual bool Execute()
      {
         return true;
      }

      public void Dispose() { }
   }

   internal class ThunderTransportExport : ThunderTransportExportBase
   {
      private ThunderExportTemplate _template;
      private int _error;

      public ThunderTransportExport(ThunderConfigPos config)
         : base(config) { }

      /// <summary>
      /// &amp;&amp; short-circuits, so when GetData returns false WriteFile is never called and no
      /// file is created.
      /// </summary>
      public override bool Execute()
      {
          return this.GetData() && this.WriteFile();
      }

      /// <summary>
      /// Replaces any earlier template and resets _error to 0, so repeated Execute calls start
      /// fresh; an exception during construction is logged and yields false.
      /// </summary>
      private bool GetData()
      {
         try
         {
             _template = new ThunderExportTemplate();
             _error = 0;
             return this._error == 0;
         }
         catch (Exception e)
         {
            Config.Log.LogError(e);
            return false;
         }
      }

      private bool WriteFile()
      {
         // A new Guid in each name keeps successive exports from overwriting one another, since
         // FileMode.Create truncates an existing file.
         string exportFile = Path.Combine(Config.ExportDirectory, string.Format("ImportPos{0}.xml", Guid.NewGuid()));
         Stream stream = new FileStream(exportFile, FileMode.Create);
         try
         {
            // Output is UTF-16, indented, with each attribute on its own line.
            XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings
                                             {
                                                     Indent = true,
                                                     NewLineOnAttributes = true,
                                                     Encoding = Encoding.Unicode
                                             });
            XmlSerializer serializer = new XmlSerializer(typeof(ThunderExportTemplate));

            serializer.Serialize(writer, _template);

            stream.Close();

            return true;
         }
         catch (Exception e)
         {
            // On failure the partial file is closed and deleted, so no half-written export stays
            // in the directory; a marker message and the exception are both logged.
            stream.Close();
            File.Delete(exportFile);
            Config.Log.LogError("ThunderTransportExport Exception in WriteFile()");
            Config.Log.LogError(e);
            return false;
         }
      }
   }

   internal class ThunderTransportExportDcc : ThunderTransportExportBase
   {
      public ThunderTransportExportDcc(ThunderConfigPos config)
         : base(config) { }

      public List<ExportDccDepartment> GetData()
      {
         try
         {
            return null;
         }
         catch (Exception e)
         {
            Config.Log.LogError(e);
            return null;
         }
      }
   }

   internal class ThunderTransportExportSpecialItems : ThunderTransportExportBase
   {
      public ThunderTransportExportSpecialItems(ThunderConfigPos config)
         : base(config) { }

      public List<ExportSpecialItemProfile> GetData()
      {
        try
        {
            return null;
        }
      catch (Exception e)
        {
            Config.Log.LogError(e);
            return null;
        }
      }
   }
}
