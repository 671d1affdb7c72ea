/*
 * Handler type for OnDataChangeTID, called with tid, size and a data reference.
 */
using System.Runtime.InteropServices;

namespace QueueDispatcherLib
{
	[ComVisible(false)]
	public delegate void IQSDSink_OnDataChangeTIDEventHandler([In] uint tid, [In] uint size, [In] ref byte pData);
}
