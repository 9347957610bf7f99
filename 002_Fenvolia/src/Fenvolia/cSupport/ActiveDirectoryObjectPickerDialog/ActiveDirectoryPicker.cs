/*
 * Declares the COM interop surface for the Windows directory object picker: the IDSObjectPicker
 * interface, the flag enums used to configure it, the dsopInitInfo structure it reads, and the OLE
 * IDataObject through which the picked objects come back. A caller fills dsopInitInfo and passes
 * it to Initialize, then calls InvokeDialog, which hands back an IDataObject. The selection is
 * read from that object with GetData, using a formatetc to describe the request and a stgMedium to
 * receive the result. The picker requires Initialize to be called before InvokeDialog.
 */
using System;
using System.Runtime.InteropServices;

namespace Fenvolia.cSupport.ActiveDirectoryObjectPickerDialog
{
		/// <summary>
		/// With InterfaceIsIUnknown, the methods follow IUnknown's three slots directly, so their
		/// declaration order must match the native vtable; reordering them calls the wrong native
		/// method.
		/// </summary>
		[ComImport, Guid("0c87e64e-3b7a-11d2-b9e0-00c04fd8dbf7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		interface IDSObjectPicker
		{
			/// <summary>
			/// The init info is passed by reference, so the structure's field layout must match the
			/// native one exactly.
			/// </summary>
			void Initialize([In] ref dsopInitInfo InitInfo);
			/// <summary>
			/// The dialog is modal and owned by hwndParent. On cancel the native call returns
			/// S_FALSE with no selection, which interop does not turn into an exception, so callers
			/// must check ppdoSelection for null.
			/// </summary>
			void InvokeDialog([In] IntPtr hwndParent, ref IDataObject ppdoSelection);
		}

		/// <summary>
		/// Defines what scope(s) to filter for strings.
		/// </summary>
		[Flags()]
		public enum adPickerScopeType
		{
			/// <summary>
			/// Each value is a distinct bit, so several scopes can be OR'd into one value.
			/// </summary>
			DSOP_SCOPE_TYPE_TARGET_COMPUTER               = 0x00000001,
			DSOP_SCOPE_TYPE_UPLEVEL_JOINED_DOMAIN         = 0x00000002,
			DSOP_SCOPE_TYPE_DOWNLEVEL_JOINED_DOMAIN       = 0x00000004,
			DSOP_SCOPE_TYPE_ENTERPRISE_DOMAIN             = 0x00000008,
			DSOP_SCOPE_TYPE_GLOBAL_CATALOG                = 0x00000010,
			DSOP_SCOPE_TYPE_EXTERNAL_UPLEVEL_DOMAIN       = 0x00000020,
			DSOP_SCOPE_TYPE_EXTERNAL_DOWNLEVEL_DOMAIN     = 0x00000040,
			DSOP_SCOPE_TYPE_WORKGROUP                     = 0x00000080,
			DSOP_SCOPE_TYPE_USER_ENTERED_UPLEVEL_SCOPE    = 0x00000100,
			DSOP_SCOPE_TYPE_USER_ENTERED_DOWNLEVEL_SCOPE  = 0x00000200
		}

		/// <summary>
		/// Defines filtering rules for scope initialization.
		/// </summary>
		[Flags()]
		public enum adPickerScopeFormat
		{
			/// <summary>
			/// Distinct bits combined with OR.
			/// </summary>
			DSOP_SCOPE_FLAG_STARTING_SCOPE                  = 0x00000001,
			DSOP_SCOPE_FLAG_WANT_PROVIDER_WINNT             = 0x00000002,
			DSOP_SCOPE_FLAG_WANT_PROVIDER_LDAP              = 0x00000004,
			DSOP_SCOPE_FLAG_WANT_PROVIDER_GC                = 0x00000008,
			DSOP_SCOPE_FLAG_WANT_SID_PATH                   = 0x00000010,
			DSOP_SCOPE_FLAG_WANT_DOWNLEVEL_BUILTIN_PATH     = 0x00000020

		}

		/// <summary>
		/// Defines downlevel filtering rules.
		/// </summary>
		[Flags()]
		public enum adPickerDownlevelFilter
		{
			/// <summary>
			/// Every value carries the high bit 0x80000000, and these literals exceed int.MaxValue,
			/// so each needs an unchecked cast. Combining values keeps that bit, for example USERS
			/// | COMPUTERS = 0x80000009.
			/// </summary>
			DSOP_DOWNLEVEL_FILTER_USERS                  = unchecked((int)0x80000001),
			DSOP_DOWNLEVEL_FILTER_LOCAL_GROUPS           = unchecked((int)0x80000002),
			DSOP_DOWNLEVEL_FILTER_GLOBAL_GROUPS          = unchecked((int)0x80000004),
			DSOP_DOWNLEVEL_FILTER_COMPUTERS              = unchecked((int)0x80000008),
			DSOP_DOWNLEVEL_FILTER_WORLD                  = unchecked((int)0x80000010),
			DSOP_DOWNLEVEL_FILTER_AUTHENTICATED_USER     = unchecked((int)0x80000020),
			DSOP_DOWNLEVEL_FILTER_ANONYMOUS              = unchecked((int)0x80000040),
			DSOP_DOWNLEVEL_FILTER_BATCH                  = unchecked((int)0x80000080),
			DSOP_DOWNLEVEL_FILTER_CREATOR_OWNER          = unchecked((int)0x80000100),
			DSOP_DOWNLEVEL_FILTER_CREATOR_GROUP          = unchecked((int)0x80000200),
			DSOP_DOWNLEVEL_FILTER_DIALUP                 = unchecked((int)0x80000400),
			DSOP_DOWNLEVEL_FILTER_INTERACTIVE            = unchecked((int)0x80000800),
			DSOP_DOWNLEVEL_FILTER_NETWORK                = unchecked((int)0x80001000),
			DSOP_DOWNLEVEL_FILTER_SERVICE                = unchecked((int)0x80002000),
			DSOP_DOWNLEVEL_FILTER_SYSTEM                 = unchecked((int)0x80004000),
			DSOP_DOWNLEVEL_FILTER_EXCLUDE_BUILTIN_GROUPS = unchecked((int)0x80008000),
			DSOP_DOWNLEVEL_FILTER_TERMINAL_SERVER        = unchecked((int)0x80010000),
			DSOP_DOWNLEVEL_FILTER_ALL_WELLKNOWN_SIDS     = unchecked((int)0x80020000),
			DSOP_DOWNLEVEL_FILTER_LOCAL_SERVICE          = unchecked((int)0x80040000),
			DSOP_DOWNLEVEL_FILTER_NETWORK_SERVICE        = unchecked((int)0x80080000),
			DSOP_DOWNLEVEL_FILTER_REMOTE_LOGON           = unchecked((int)0x80100000)
		}
	
		/// <summary>
		/// Defines misc options for the type picker dialog.
		/// </summary>
		[Flags()]
		public enum adPickerOptions
		{
			/// <summary>
			/// Distinct bits; MULTISELECT lets the dialog return more than one object.
			/// </summary>
			DSOP_FLAG_MULTISELECT                  = 0x00000001,
			DSOP_FLAG_SKIP_TARGET_COMPUTER_DC_CHECK   = 0x00000002
		}

		/// <summary>
		/// Defines return format for GetPickedList() 
		/// </summary>
		public enum adPickerReturnFormat
		{
			/// <summary>
			/// Name is 0, so it is the enum's default value.
			/// </summary>
			Name    = 0,
			ADsPath = 1,
			Class   = 2,
			Object  = 3,
			UPN     = 4
		}

		#region Structure definitions

		#region adPickerInitInfo
		/// <summary>
		/// This structure defines the complete set of information required to call InvokeDialog
		/// </summary>
		[StructLayout(LayoutKind.Sequential), ComVisible(false)]
		internal struct dsopInitInfo
		{
			/// <summary>
			/// Sequential layout sends the fields in declaration order, so that order must match
			/// the native structure, and the size field must stay first.
			/// </summary>
			private uint cbSize;
			/// <summary>
			/// The target computer's name, passed as a pointer to a null-terminated Unicode string;
			/// null stands for the local computer.
			/// </summary>
			[MarshalAs(UnmanagedType.LPWStr)]
			internal string pwzTargetComputer;
			/// <summary>
			/// The number of scope structures that aDsScopeInfos points to.
			/// </summary>
			internal int cDsScopeInfos;
			internal IntPtr aDsScopeInfos;             //Pointer to scope init info structures
			internal adPickerOptions DsopFlags;        // bitmask OR'd from DSOP_FLAG... defining misc options
			internal int cAttributesToFetch;           // count of the names that apwzAttributeNames points to
			internal IntPtr apwzAttributeNames;        // pointer to the attribute names to fetch for each object picked
		}
		#endregion

		#region formatetc
		/// <summary>
		/// Request descriptor passed to IDataObject.GetData to name the format and medium wanted.
		/// </summary>
		[StructLayout(LayoutKind.Sequential), ComVisible(false)]
		internal struct formatetc
		{
			internal Int16 cfFormat;
			internal long ptd;
			internal long dwAspect;
			internal long lindex;
			internal long tymed;
		}
		#endregion

		#region stgMedium
		/// <summary>
		/// Filled by GetData with the medium holding the selection. Under OLE rules the caller then
		/// owns that medium and must release it.
		/// </summary>
		[StructLayout(LayoutKind.Sequential), ComVisible(false)]
		internal struct stgMedium
		{
			internal long tymed;
			internal long hGlobal;
			internal long pUnkForRelease;
		}
		#endregion
		#endregion

		#region Interface definitions
		/// <summary>
		/// As with IDSObjectPicker, the declaration order of these methods must match the native
		/// IDataObject vtable.
		/// </summary>
		[ComImport, Guid("0000010e-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
		interface IDataObject
		{
			/// <summary>
			/// Fills pStg with the data described by pFormatc; this is the call used to read the
			/// picker's selection.
			/// </summary>
			void GetData(ref formatetc pFormatc, ref stgMedium pStg);
			void GetDataHere(ref formatetc pFormatc, ref stgMedium pStg);
			void QueryGetData(ref formatetc pFormatc);
			void GetCanonicalFormatEtc(ref formatetc pFormatcIn, ref formatetc pFormatcOut);
			void SetData(ref formatetc pFormatc, ref stgMedium pStg, bool fRelease);
			void EnumFormatEtc(int dwDirection, ref IntPtr ppEnumFormat);
			void DAdvise(ref formatetc pFormat, int advf, [MarshalAs(UnmanagedType.Interface)] ref IntPtr pAdvSink, ref int pdfConnection);
			void DUnadvise(int dwConnection);
			void EnumDAdvise(ref IntPtr ppEnumAdvise);
		}
		#endregion
	}
