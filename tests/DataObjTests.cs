/*
 * Checks that a data object advised on a group forwards group writes to a running subscriber and
 * drops them while that subscriber is stopped. It still keeps those writes for the next snapshot.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using QueueDispatcherServer;
using Xunit;

namespace QueueDispatcherLib.Tests
{
	public class DataObjTests
	{
		[Fact]
		public void SubscriberGetsGroupDataAndSnapshotsWhileRunning()
		{
			QSDGroupObj group = TestHost.StartWithGroup(out QSD qsd);
			QSDDataObj dataObj = new QSDDataObjServer();
			Guid sinkIID = typeof(IQSDSink).GUID;
			((IConnectionPointContainer)group).FindConnectionPoint(ref sinkIID, out IConnectionPoint connectionPoint);
			connectionPoint.Advise(dataObj, out int adviseCookie);
			IQSDPublisher publisher = (IQSDPublisher)dataObj;
			RecordingSink sink = new RecordingSink();
			Guid dataTypeID = Guid.Empty;
			publisher.Subscribe(ref dataTypeID, sink, out uint cookie);
			TestHost.Write(group, "one");
			publisher.Stop(cookie);
			TestHost.Write(group, "two");
			publisher.Continue(cookie);
			publisher.GetSnapshot(out uint tid);
			// "two" was written while the subscriber was stopped, so it is missing as data but
			// arrives in snapshot 1.
			Assert.Equal(new[] { "data one", "snapshot 1 two" }, sink.Calls);
		}
	}
}
