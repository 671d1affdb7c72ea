// Part of the stand-in for the queue dispatcher COM server, which these machines don't have: a
// group's connection point for IQSDSink, passing Advise and Unadvise on to the group.
using System;
using System.Runtime.InteropServices.ComTypes;

namespace QueueDispatcherServer
{
	internal class QSDGroupConnectionPoint : IConnectionPoint
	{
		private readonly QSDGroupServer m_Group;

		internal QSDGroupConnectionPoint(QSDGroupServer group)
		{
			m_Group = group;
		}

		public void Advise(object pUnkSink, out int pdwCookie)
		{
			m_Group.Advise(pUnkSink, out pdwCookie);
		}

		public void Unadvise(int dwCookie)
		{
			m_Group.Unadvise(dwCookie);
		}

		public void GetConnectionInterface(out Guid pIID)
		{
			throw new NotImplementedException();
		}

		public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC)
		{
			throw new NotImplementedException();
		}

		public void EnumConnections(out IEnumConnections ppEnum)
		{
			throw new NotImplementedException();
		}
	}
}
