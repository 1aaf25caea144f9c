/*
 * Loads a COM type library from a file and returns the CLSID and ProgID of every coclass it
 * describes. LoadTypeLib yields an ITypeLib, and each type info's TYPEATTR is copied from
 * unmanaged memory. Only entries of kind TKIND_COCLASS are kept, with their GUID upper-cased. Any
 * failure is written to the Windows event log and rethrown, so callers get either the full list or
 * an exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Collections.Generic;

namespace WELTEREN.WPServerUtil
    {
    public class ReadFileGuid
        {
        [DllImport ( "oleaut32.dll", CharSet = CharSet.Auto, SetLastError = true )]
        static extern int LoadTypeLib ( 
                string filename, 
                [In, Out, MarshalAs ( UnmanagedType.IUnknown )] 
                ref object pTypeLib 
            );

        public static List<GuidData> GetGuid ( string strFileName )
            {
            List<GuidData> guidCollection = new List<GuidData> ();

            String strReturn = "The File Does not Contain a GUID.";
            try
                {
                Object pTypeLib = new object ();
                Int32 i = LoadTypeLib ( strFileName, ref pTypeLib );

                // A nonzero HRESULT or a null object means the file could not be loaded as a type
                // library. The catch below logs this and rethrows it.
                if ( i != 0 || pTypeLib == null )
                    throw new Exception ( "The File Does not Contain a GUID." );

                System.Runtime.InteropServices.ComTypes.ITypeLib typeLib = ( System.Runtime.InteropServices.ComTypes.ITypeLib ) pTypeLib;

                int count = typeLib.GetTypeInfoCount ();

                for ( int j = 0; j < count; j++ )
                    {
                    ITypeInfo typeInfo;
                    typeLib.GetTypeInfo ( j, out typeInfo );
                    IntPtr typePtr;

                    typeInfo.GetTypeAttr ( out typePtr );
                    // GetTypeAttr hands back a pointer to unmanaged memory, which is copied into a
                    // managed TYPEATTR struct so its kind and GUID can be read.
                    System.Runtime.InteropServices.ComTypes.TYPEATTR typeAttr = ( System.Runtime.InteropServices.ComTypes.TYPEATTR ) Marshal.PtrToStructure ( typePtr, typeof ( System.Runtime.InteropServices.ComTypes.TYPEATTR ) );

                    if ( typeAttr.typekind == System.Runtime.InteropServices.ComTypes.TYPEKIND.TKIND_COCLASS )
                        {
                        string strProgID;
                        ProgIDFromCLSID ( ref typeAttr.guid, out strProgID );
                        // The default Guid format is used, so the result looks like 8-4-4-4-12 hex
                        // digits, upper-cased.
                        strReturn = typeAttr.guid.ToString ().ToUpper ();

                        guidCollection.Add ( new GuidData () { Guid = strReturn, ProgId = strProgID } );
                        }
                    }
                }
            catch ( Exception ex )
                {
                WriteEventLog.Write ( ex.Message );
                throw;
                }

            return guidCollection;
            }

        public class GuidData
            {
            public string Guid { get; set; }
            public string ProgId { get; set; }
            }

        [DllImport ( "Ole32.dll" )]
        private static extern Int32 ProgIDFromCLSID ( [In] ref Guid clsid,
       [MarshalAs ( UnmanagedType.LPWStr )] out string lplpszProgId );
        }
    }
