/*
 * Binds the dispatcher interface IQSD to its COM class QSDClass.
 */
using System.Runtime.InteropServices;

namespace QueueDispatcherLib
{
	[ComImport]
	[CoClass(typeof(QSDClass))]
	[Guid("BF55C0EE-9CA8-11D1-950F-00805F298269")]
	public interface QSD : IQSD
	{
	}
}
