// Stand-in for the dispatcher object of the queue dispatcher COM server, which these machines don't
// have. A Windows caller gets it from COM as QSDClass; here the host makes it with an instance name.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using AnalystService;
using QueueDispatcherLib;

namespace QueueDispatcherServer
{
	public class QSDServer : QSD, IComponentMgt2
	{
		private readonly string m_InstName;

		private readonly Dictionary<uint, QSDGroupServer> m_Groups = new Dictionary<uint, QSDGroupServer>();

		private bool m_Started;

		private uint m_NextServerGID;

		public QSDServer(string instName)
		{
			m_InstName = instName;
		}

		public void AddGroup(int active, uint reqUpdateRate, uint clientGID, out uint pServerGID, out uint pRevisedUpdateRate, ref Guid riid, out object ppUnk)
		{
			if (!m_Started)
			{
				throw new COMException(null, HResult.E_UNEXPECTED);
			}
			Guid iid = riid;
			if (!Array.Exists(typeof(QSDGroupServer).GetInterfaces(), type => type.GUID == iid))
			{
				throw new COMException(null, HResult.E_NOINTERFACE);
			}
			pServerGID = ++m_NextServerGID;
			QSDGroupServer group = new QSDGroupServer(clientGID, pServerGID);
			group.SetState(active, reqUpdateRate, out pRevisedUpdateRate);
			m_Groups.Add(pServerGID, group);
			ppUnk = group;
		}

		public void RemoveGroup(uint serverGID)
		{
			if (!m_Groups.TryGetValue(serverGID, out QSDGroupServer group))
			{
				throw new COMException(null, HResult.E_INVALIDARG);
			}
			m_Groups.Remove(serverGID);
			group.Close();
		}

		public void Init()
		{
			m_Started = true;
		}

		public void Shutdown()
		{
			foreach (QSDGroupServer group in m_Groups.Values)
			{
				group.Close();
			}
			m_Groups.Clear();
			m_Started = false;
		}

		public void GetDependencies(out uint pcItems, IntPtr ppComp)
		{
			pcItems = 0;
		}

		public void GetROTRegType(out uint pRegType)
		{
			pRegType = 0;
		}

		public void IsSingleton(out uint pSFlag)
		{
			pSFlag = 0;
		}

		public void GetInstName(out string pInstanceName)
		{
			pInstanceName = m_InstName;
		}
	}
}
