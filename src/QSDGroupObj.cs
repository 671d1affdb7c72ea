/*
 * Joins IQSDGroup with IQSDSink's .NET events and binds both to QSDGroupObjClass.
 */
using System.Runtime.InteropServices;

namespace QueueDispatcherLib
{
	[ComImport]
	[CoClass(typeof(QSDGroupObjClass))]
	[Guid("B8091191-9D64-11D1-950F-00805F298269")]
	public interface QSDGroupObj : IQSDGroup, IQSDSink_Event
	{
	}
}
