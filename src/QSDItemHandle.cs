/*
 * Defines the 8-byte record of serverItemID and hr passed to RemoveItems and SetActiveState.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace QueueDispatcherLib
{
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct QSDItemHandle
	{
		public uint serverItemID;

		[MarshalAs(UnmanagedType.Error)]
		public int hr;
	}
}
