/*
 * Declares the creatable COM group class, which combines group state, batched item management,
 * synchronous blob I/O and IQSDSink events. ComSourceInterfaces names IQSDSink as its outgoing
 * interface, so its callbacks surface as the .NET events declared here. Construction creates the
 * COM object, and each extern member is implemented there.
 */
using AnalystService;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace QueueDispatcherLib
{
	[ComImport]
	[ClassInterface(ClassInterfaceType.None)]
	[ComSourceInterfaces("QueueDispatcherLib.IQSDSink\0\0")]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("B8091192-9D64-11D1-950F-00805F298269")]
	public class QSDGroupObjClass : IQSDGroup, QSDGroupObj, IQSDSink_Event, IQSDItem, IQSDSyncIO
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void GetState(out uint pClientGID, out uint pServerGID, out int pActive, out uint pUpdateRate);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void SetState([In] int active, [In] uint reqUpdateRate, out uint pRevisedUpdateRate);

		/// <summary>
		/// An item batch passes a count and a reference to the first QSDItem; [In][Out] lets the
		/// object write results back into the same entries.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void AddItems([In] uint cItems, [In][Out] ref QSDItem pQSDItem);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void RemoveItems([In] uint cItems, [In][Out] ref QSDItemHandle pQSDItemHandle);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void SetActiveState([In] uint cItems, [In] int active, [In][Out] ref QSDItemHandle pQSDItemHandle);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void Read([In] ref Guid dataTypeID, [In] ref Guid dataSourceID, [In][Out] ref uint pSize, out byte pBlob);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void Write([In] uint size, [In] ref byte pBlob);

		/// <summary>
		/// The events are extern; a subscribed handler receives the arguments of the matching
		/// IQSDSink callback, and removing the same delegate detaches it.
		/// </summary>
		public virtual extern event IQSDSink_OnDataChangeEventHandler OnDataChange;

		public virtual extern event IQSDSink_OnCloseEventHandler OnClose;

		public virtual extern event IQSDSink_OnSnapshotEventHandler OnSnapshot;

		public virtual extern event IQSDSink_OnDataChangeTIDEventHandler OnDataChangeTID;
	}
}
