/*
 * Shared setup for the tests: a started dispatcher with one group, writes of UTF-8 text to a
 * group, and decoding of callback bytes.
 */
using System;
using System.Text;
using AnalystService;
using QueueDispatcherServer;

namespace QueueDispatcherLib.Tests
{
	internal static class TestHost
	{
		/// <summary>
		/// A started dispatcher with one active group of client ID 7 and server ID 1.
		/// </summary>
		public static QSDGroupObj StartWithGroup(out QSD qsd)
		{
			qsd = new QSDServer("test");
			((IComponentMgt2)qsd).Init();
			Guid iid = typeof(IQSDGroup).GUID;
			// Asking for 50 ms yields 100, the group's lowest rate.
			qsd.AddGroup(1, 50, 7, out uint serverGID, out uint rate, ref iid, out object group);
			return (QSDGroupObj)group;
		}

		public static void Write(QSDGroupObj group, string text)
		{
			// text must not be empty, since ref bytes[0] needs an element.
			byte[] bytes = Encoding.UTF8.GetBytes(text);
			((IQSDSyncIO)group).Write((uint)bytes.Length, ref bytes[0]);
		}

		public static unsafe string Text(uint size, ref byte first)
		{
			fixed (byte* bytes = &first)
			{
				return Encoding.UTF8.GetString(bytes, (int)size);
			}
		}
	}
}
