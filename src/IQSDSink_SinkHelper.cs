/*
 * Implements IQSDSink as the object advised on a connection point, forwarding each callback to the
 * delegate stored for it and ignoring callbacks whose delegate is null.
 */
using System.Runtime.InteropServices;

namespace QueueDispatcherLib
{
	[ClassInterface(ClassInterfaceType.None)]
	[TypeLibType(TypeLibTypeFlags.FHidden)]
	public sealed class IQSDSink_SinkHelper : IQSDSink
	{
		public IQSDSink_OnDataChangeEventHandler m_OnDataChangeDelegate;

		public IQSDSink_OnCloseEventHandler m_OnCloseDelegate;

		public IQSDSink_OnSnapshotEventHandler m_OnSnapshotDelegate;

		public IQSDSink_OnDataChangeTIDEventHandler m_OnDataChangeTIDDelegate;

		/// <summary>
		/// Cookie filled in by Advise; Unadvise needs it later to detach this helper.
		/// </summary>
		public int m_dwCookie;

		public void OnDataChange(uint size, ref byte pData)
		{
			if (m_OnDataChangeDelegate != null)
			{
				m_OnDataChangeDelegate(size, ref pData);
			}
		}

		public void OnClose(uint clientGID)
		{
			if (m_OnCloseDelegate != null)
			{
				m_OnCloseDelegate(clientGID);
			}
		}

		public void OnSnapshot(uint tid, uint size, ref byte pSnap)
		{
			if (m_OnSnapshotDelegate != null)
			{
				m_OnSnapshotDelegate(tid, size, ref pSnap);
			}
		}

		public void OnDataChangeTID(uint tid, uint size, ref byte pData)
		{
			if (m_OnDataChangeTIDDelegate != null)
			{
				m_OnDataChangeTIDDelegate(tid, size, ref pData);
			}
		}

		/// <summary>
		/// Starts with no cookie and no delegates; the event provider sets a single delegate after
		/// advising.
		/// </summary>
		internal IQSDSink_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnDataChangeDelegate = null;
			m_OnCloseDelegate = null;
			m_OnSnapshotDelegate = null;
			m_OnDataChangeTIDDelegate = null;
		}
	}
}
