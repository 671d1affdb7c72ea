/*
 * Declares the COM interface that adds, removes and activates items of a group in batches, each
 * call taking a count and a by-reference first entry.
 */
using AnalystService;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace QueueDispatcherLib
{
	[ComImport]
	[Guid("6AA99E20-9D83-11D1-950F-00805F298269")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IQSDItem
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void AddItems([In] uint cItems, [In][Out] ref QSDItem pQSDItem);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void RemoveItems([In] uint cItems, [In][Out] ref QSDItemHandle pQSDItemHandle);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SetActiveState([In] uint cItems, [In] int active, [In][Out] ref QSDItemHandle pQSDItemHandle);
	}
}
