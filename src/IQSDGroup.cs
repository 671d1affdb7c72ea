/*
 * Declares the COM interface that reads and changes a group's state.
 */
using AnalystService;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace QueueDispatcherLib
{
	[ComImport]
	[Guid("B8091191-9D64-11D1-950F-00805F298269")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IQSDGroup
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void GetState(out uint pClientGID, out uint pServerGID, out int pActive, out uint pUpdateRate);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetState([In] int active, [In] uint reqUpdateRate, out uint pRevisedUpdateRate);
	}
}
