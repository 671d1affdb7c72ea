/*
 * Checks group state, item IDs with per-handle results, and synchronous reads that return only
 * what was written while an item was active.
 */
using System;
using Xunit;

namespace QueueDispatcherLib.Tests
{
	public class GroupTests
	{
		private const int E_INVALIDARG = unchecked((int)0x80070057);

		[Fact]
		public void SetStateGrantsRateThatGetStateReturns()
		{
			QSDGroupObj group = TestHost.StartWithGroup(out QSD qsd);
			group.SetState(0, 500, out uint revised);
			group.GetState(out uint clientGID, out uint serverGID, out int active, out uint rate);
			// 500 ms is above the 100 ms floor, so the revised and stored rates are both 500.
			Assert.Equal(new uint[] { 7, 1, 0, 500, 500 }, new[] { clientGID, serverGID, (uint)active, revised, rate });
		}

		[Fact]
		public void AddItemsGivesIdsAndRemoveItemsRejectsOnlyUnknownIds()
		{
			IQSDItem items = (IQSDItem)TestHost.StartWithGroup(out QSD qsd);
			QSDItem[] added = { new QSDItem { active = 1 }, new QSDItem { active = 1 } };
			items.AddItems(2, ref added[0]);
			Assert.Equal(new[] { 1u, 0u, 2u, 0u }, new[] { added[0].serverItemID, (uint)added[0].hr, added[1].serverItemID, (uint)added[1].hr });
			QSDItemHandle[] handles = { new QSDItemHandle { serverItemID = 9 }, new QSDItemHandle { serverItemID = 1 } };
			// Each handle gets its own hr: unknown ID 9 gets E_INVALIDARG, and ID 1 is removed
			// with 0.
			items.RemoveItems(2, ref handles[0]);
			Assert.Equal(new[] { E_INVALIDARG, 0 }, new[] { handles[0].hr, handles[1].hr });
			// The array is reused: ID 1 is already gone, so its second removal fails while ID 2
			// succeeds.
			handles[0].serverItemID = 2;
			items.RemoveItems(2, ref handles[0]);
			Assert.Equal(new[] { 0, E_INVALIDARG }, new[] { handles[0].hr, handles[1].hr });
		}

		[Fact]
		public void ReadGivesWrittenBytesOfActiveItemsOnly()
		{
			QSDGroupObj group = TestHost.StartWithGroup(out QSD qsd);
			Guid type = Guid.NewGuid();
			QSDItem[] added = { new QSDItem { dataTypeID = type, dataSourceID = Guid.NewGuid(), active = 1 }, new QSDItem { dataTypeID = type, dataSourceID = Guid.NewGuid(), active = 1 } };
			((IQSDItem)group).AddItems(2, ref added[0]);
			TestHost.Write(group, "old");
			QSDItemHandle[] second = { new QSDItemHandle { serverItemID = added[1].serverItemID } };
			((IQSDItem)group).SetActiveState(1, 0, ref second[0]);
			// Only the still-active first item takes "newer"; the second keeps "old".
			TestHost.Write(group, "newer");
			Assert.Equal("newer", Read(group, added[0]));
			Assert.Equal("old", Read(group, added[1]));
		}

		private static string Read(QSDGroupObj group, QSDItem item)
		{
			// 16 bytes hold either value; Read reports the stored length, which Text uses to
			// decode only that many bytes.
			byte[] buffer = new byte[16];
			uint size = (uint)buffer.Length;
			((IQSDSyncIO)group).Read(ref item.dataTypeID, ref item.dataSourceID, ref size, out buffer[0]);
			return TestHost.Text(size, ref buffer[0]);
		}
	}
}
