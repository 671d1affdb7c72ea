/*
 * Tests the dispatcher's group lifecycle: server IDs and granted rates from AddGroup, the start
 * guard, the instance name, and OnClose on removal or shutdown.
 */
using System;
using System.Runtime.InteropServices;
using AnalystService;
using QueueDispatcherServer;
using Xunit;

namespace QueueDispatcherLib.Tests
{
	public class DispatcherTests
	{
		[Fact]
		public void AddGroupGivesServerIdsAndGrantedRateAndRemoveGroupClosesIt()
		{
			QSDGroupObj group = TestHost.StartWithGroup(out QSD qsd);
			Guid iid = typeof(IQSDGroup).GUID;
			// The helper's group asked for 50 ms and got 100 with server ID 1; this second group
			// asks for 250 and gets it, with ID 2.
			qsd.AddGroup(1, 250, 8, out uint serverGID, out uint rate, ref iid, out object second);
			group.GetState(out uint clientGID, out uint firstGID, out int active, out uint firstRate);
			Assert.Equal(new uint[] { 1, 100, 2, 250 }, new[] { firstGID, firstRate, serverGID, rate });
			uint closed = 0;
			group.OnClose += id => closed = id;
			qsd.RemoveGroup(firstGID);
			// OnClose reports the client ID 7 that the helper gave, not server ID 1.
			Assert.Equal(7u, closed);
		}

		[Fact]
		public void LifecycleGuardsAddGroupNamesInstanceAndShutdownClosesGroups()
		{
			QSD qsd = new QSDServer("dispatcher");
			Guid iid = typeof(IQSDGroup).GUID;
			// Before Init, AddGroup fails with E_UNEXPECTED.
			COMException notStarted = Assert.Throws<COMException>(() => qsd.AddGroup(1, 50, 7, out uint serverGID, out uint rate, ref iid, out object group));
			Assert.Equal(unchecked((int)0x8000FFFF), notStarted.ErrorCode);
			IComponentMgt2 component = (IComponentMgt2)qsd;
			component.Init();
			component.GetInstName(out string name);
			Assert.Equal("dispatcher", name);
			qsd.AddGroup(1, 50, 7, out uint first, out uint firstRate, ref iid, out object opened);
			uint closed = 0;
			((QSDGroupObj)opened).OnClose += id => closed = id;
			component.Shutdown();
			Assert.Equal(7u, closed);
		}
	}
}
