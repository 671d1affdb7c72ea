/*
 * Handler type for OnDataChange, called with a size and a data reference.
 */
using System.Runtime.InteropServices;

namespace QueueDispatcherLib
{
	[ComVisible(false)]
	public delegate void IQSDSink_OnDataChangeEventHandler([In] uint size, [In] ref byte pData);
}
