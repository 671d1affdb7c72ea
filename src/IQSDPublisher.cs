/*
 * Declares the COM publish-subscribe interface: Subscribe registers an IQSDSink for a data type ID
 * and returns a cookie, which Unsubscribe, Stop and Continue take to identify that subscription.
 */
using AnalystService;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace QueueDispatcherLib
{
	[ComImport]
	[Guid("186699B0-9E63-11D1-950F-00805F298269")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IQSDPublisher
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Subscribe([In] ref Guid dataTypeID, [In][MarshalAs(UnmanagedType.Interface)] IQSDSink pSink, out uint pCookie);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Unsubscribe([In] uint cookie);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Stop([In] uint cookie);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Continue([In] uint cookie);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetSnapshot(out uint pTid);
	}
}
