/*
 * Handler type for OnSnapshot, called with tid, size and a snapshot data reference.
 */
using System.Runtime.InteropServices;

namespace QueueDispatcherLib
{
	[ComVisible(false)]
	public delegate void IQSDSink_OnSnapshotEventHandler([In] uint tid, [In] uint size, [In] ref byte pSnap);
}
