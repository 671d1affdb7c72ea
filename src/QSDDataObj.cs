/*
 * Lets new QSDDataObj() create QSDDataObjClass, sharing IQSDDataObj's GUID.
 */
using System.Runtime.InteropServices;

namespace QueueDispatcherLib
{
	[ComImport]
	[CoClass(typeof(QSDDataObjClass))]
	[Guid("D7976421-9D8E-11D1-950F-00805F298269")]
	public interface QSDDataObj : IQSDDataObj
	{
	}
}
