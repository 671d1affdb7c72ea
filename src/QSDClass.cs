/*
 * Declares the creatable COM class that handles group management through IQSD, together with QSD,
 * IComponentMgt and IComponentMgt2. Constructing it with new creates the COM object from its class
 * Guid. Every method is extern, so each call runs in that object's own implementation.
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
	[ComConversionLoss]
	[TypeLibType(TypeLibTypeFlags.FCanCreate)]
	[Guid("BF55C0EF-9CA8-11D1-950F-00805F298269")]
	public class QSDClass : IQSD, QSD, IComponentMgt, IComponentMgt2
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void AddGroup([In] int active, [In] uint reqUpdateRate, [In] uint clientGID, out uint pServerGID, out uint pRevisedUpdateRate, [In] ref Guid riid, [Out][MarshalAs(UnmanagedType.IUnknown)] out object ppUnk);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void RemoveGroup([In] uint serverGID);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void Init();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void Shutdown();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void GetDependencies(out uint pcItems, [Out] IntPtr ppComp);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void GetROTRegType(out uint pRegType);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void IsSingleton(out uint pSFlag);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		public virtual extern void GetInstName([MarshalAs(UnmanagedType.BStr)] out string pInstanceName);
	}
}
