/*
 * Declares a creatable COM class that acts as both subscriber and publisher: it implements
 * IQSDSink to receive data changes, close notices and snapshots, and IQSDPublisher so that other
 * sinks can subscribe by data type. All methods are extern, so construction creates the COM object
 * and every call runs inside it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace QueueDispatcherLib
{
	[ComImport]
	[Guid("D7976422-9D8E-11D1-950F-00805F298269")]
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	public class QSDDataObjClass : IQSDDataObj, QSDDataObj, IQSDSink, IQSDPublisher
	{
		/// <summary>
		/// These four members match IQSDSink, so an instance can itself be passed as the sink to a
		/// publisher's Subscribe.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void OnDataChange([In] uint size, [In] ref byte pData);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void OnClose([In] uint clientGID);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void OnSnapshot([In] uint tid, [In] uint size, [In] ref byte pSnap);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void OnDataChangeTID([In] uint tid, [In] uint size, [In] ref byte pData);

		/// <summary>
		/// Keep the returned cookie, because Unsubscribe, Stop and Continue identify the
		/// subscription only by it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void Subscribe([In] ref Guid dataTypeID, [In][MarshalAs(UnmanagedType.Interface)] IQSDSink pSink, out uint pCookie);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void Unsubscribe([In] uint cookie);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void Stop([In] uint cookie);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void Continue([In] uint cookie);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void GetSnapshot(out uint pTid);
	}
}
