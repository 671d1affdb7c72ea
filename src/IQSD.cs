/*
 * Declares the COM interface for creating and removing groups: AddGroup returns pServerGID and a
 * revised update rate, plus an object for the requested interface ID in riid, and RemoveGroup
 * takes that server GID back.
 */
using AnalystService;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace QueueDispatcherLib
{
	[ComImport]
	[Guid("BF55C0EE-9CA8-11D1-950F-00805F298269")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IQSD
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AddGroup([In] int active, [In] uint reqUpdateRate, [In] uint clientGID, out uint pServerGID, out uint pRevisedUpdateRate, [In] ref Guid riid, [Out][MarshalAs(UnmanagedType.IUnknown)] out object ppUnk);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void RemoveGroup([In] uint serverGID);
	}
}
