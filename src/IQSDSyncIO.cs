/*
 * Declares the COM interface for synchronous reads and writes of data blobs.
 */
using AnalystService;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace QueueDispatcherLib
{
	[ComImport]
	[Guid("6AA99E21-9D83-11D1-950F-00805F298269")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IQSDSyncIO
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Read([In] ref Guid dataTypeID, [In] ref Guid dataSourceID, [In][Out] ref uint pSize, out byte pBlob);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Write([In] uint size, [In] ref byte pBlob);
	}
}
