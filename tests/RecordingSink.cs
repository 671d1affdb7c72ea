/*
 * Records each IQSDSink callback as a string, such as "data one" or "snapshot 1 two", so tests can
 * compare the whole call sequence in one assertion.
 */
using System.Collections.Generic;

namespace QueueDispatcherLib.Tests
{
	internal class RecordingSink : IQSDSink
	{
		public readonly List<string> Calls = new List<string>();

		public void OnDataChange(uint size, ref byte pData)
		{
			Calls.Add("data " + TestHost.Text(size, ref pData));
		}

		public void OnClose(uint clientGID)
		{
			Calls.Add("close " + clientGID);
		}

		public void OnSnapshot(uint tid, uint size, ref byte pSnap)
		{
			Calls.Add("snapshot " + tid + " " + TestHost.Text(size, ref pSnap));
		}

		public void OnDataChangeTID(uint tid, uint size, ref byte pData)
		{
			Calls.Add("data " + tid + " " + TestHost.Text(size, ref pData));
		}
	}
}
