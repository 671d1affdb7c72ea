/*
 * Handler type for the OnClose event, called with the clientGID value.
 */
using System.Runtime.InteropServices;

namespace QueueDispatcherLib
{
	[ComVisible(false)]
	public delegate void IQSDSink_OnCloseEventHandler([In] uint clientGID);
}
