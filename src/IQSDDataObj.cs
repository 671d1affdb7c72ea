using System.Runtime.InteropServices;

namespace QueueDispatcherLib
{
	/// <summary>
	/// Default interface of QSDDataObjClass. It has no members of its own; the object's work is
	/// done through IQSDSink and IQSDPublisher.
	/// </summary>
	[ComImport]
	[Guid("D7976421-9D8E-11D1-950F-00805F298269")]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface IQSDDataObj
	{
	}
}
