// Stand-in for a data object of the queue dispatcher COM server, which these machines don't have.
// A Windows caller gets it from COM as QSDDataObjClass; here the host makes it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using QueueDispatcherLib;

namespace QueueDispatcherServer
{
	public class QSDDataObjServer : QSDDataObj, IQSDSink, IQSDPublisher
	{
		private readonly Dictionary<uint, IQSDSink> m_Subscribers = new Dictionary<uint, IQSDSink>();

		private readonly HashSet<uint> m_Stopped = new HashSet<uint>();

		private uint m_NextCookie;

		private uint m_NextTid;

		private byte[] m_LastData = new byte[0];

		private List<IQSDSink> Running()
		{
			List<IQSDSink> running = new List<IQSDSink>();
			foreach (KeyValuePair<uint, IQSDSink> subscriber in m_Subscribers)
			{
				if (!m_Stopped.Contains(subscriber.Key))
				{
					running.Add(subscriber.Value);
				}
			}
			return running;
		}

		private unsafe void Keep(uint size, ref byte pData)
		{
			m_LastData = new byte[size];
			fixed (byte* data = &pData)
			{
				Marshal.Copy((IntPtr)data, m_LastData, 0, (int)size);
			}
		}

		public void OnDataChange(uint size, ref byte pData)
		{
			Keep(size, ref pData);
			foreach (IQSDSink sink in Running())
			{
				sink.OnDataChange(size, ref pData);
			}
		}

		public void OnClose(uint clientGID)
		{
			foreach (IQSDSink sink in Running())
			{
				sink.OnClose(clientGID);
			}
		}

		public void OnSnapshot(uint tid, uint size, ref byte pSnap)
		{
			foreach (IQSDSink sink in Running())
			{
				sink.OnSnapshot(tid, size, ref pSnap);
			}
		}

		public void OnDataChangeTID(uint tid, uint size, ref byte pData)
		{
			Keep(size, ref pData);
			foreach (IQSDSink sink in Running())
			{
				sink.OnDataChangeTID(tid, size, ref pData);
			}
		}

		public void Subscribe(ref Guid dataTypeID, IQSDSink pSink, out uint pCookie)
		{
			pCookie = ++m_NextCookie;
			m_Subscribers.Add(pCookie, pSink);
		}

		public void Unsubscribe(uint cookie)
		{
			Known(cookie);
			m_Subscribers.Remove(cookie);
			m_Stopped.Remove(cookie);
		}

		public void Stop(uint cookie)
		{
			Known(cookie);
			m_Stopped.Add(cookie);
		}

		public void Continue(uint cookie)
		{
			Known(cookie);
			m_Stopped.Remove(cookie);
		}

		private void Known(uint cookie)
		{
			if (!m_Subscribers.ContainsKey(cookie))
			{
				throw new COMException(null, HResult.CONNECT_E_NOCONNECTION);
			}
		}

		public void GetSnapshot(out uint pTid)
		{
			pTid = ++m_NextTid;
			// The callback needs a first byte to refer to, even when no data has come yet.
			byte[] snapshot = m_LastData.Length > 0 ? m_LastData : new byte[1];
			foreach (IQSDSink sink in Running())
			{
				sink.OnSnapshot(pTid, (uint)m_LastData.Length, ref snapshot[0]);
			}
		}
	}
}
