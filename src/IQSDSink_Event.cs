using System.Runtime.InteropServices;

namespace QueueDispatcherLib
{
	/// <summary>
	/// IQSDSink's callbacks as .NET events. The runtime makes one IQSDSink_EventProvider per COM
	/// object, on that object, to serve them.
	/// </summary>
	[ComEventInterface(typeof(IQSDSink), typeof(IQSDSink_EventProvider))]
	[ComVisible(false)]
	public interface IQSDSink_Event
	{
		event IQSDSink_OnDataChangeEventHandler OnDataChange;

		event IQSDSink_OnCloseEventHandler OnClose;

		event IQSDSink_OnSnapshotEventHandler OnSnapshot;

		event IQSDSink_OnDataChangeTIDEventHandler OnDataChangeTID;
	}
}
