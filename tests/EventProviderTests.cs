/*
 * Checks the runtime's IQSDSink event provider on the group: it needs a source with connection
 * points, and handlers come and go one delegate at a time.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Xunit;

namespace QueueDispatcherLib.Tests
{
	public class EventProviderTests
	{
		[Fact]
		public void ProviderOnSourceWithoutConnectionPointsThrowsInvalidCast()
		{
			Type provider = typeof(IQSDSink_Event).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
			// A plain object has no connection points, so the provider's constructor fails with
			// InvalidCastException, which reflection wraps.
			TargetInvocationException e = Assert.Throws<TargetInvocationException>(() => Activator.CreateInstance(provider, new object()));
			Assert.IsType<InvalidCastException>(e.InnerException);
		}

		[Fact]
		public void HandlersFollowAddAndRemoveRulesUntilGroupIsRemoved()
		{
			QSDGroupObj group = TestHost.StartWithGroup(out QSD qsd);
			List<string> got = new List<string>();
			IQSDSink_OnDataChangeEventHandler a = (uint size, ref byte data) => got.Add("a" + TestHost.Text(size, ref data));
			IQSDSink_OnDataChangeEventHandler b = (uint size, ref byte data) => got.Add("b" + TestHost.Text(size, ref data));
			group.OnDataChange += a;
			group.OnDataChange += b;
			TestHost.Write(group, "1");
			group.OnDataChange -= a;
			TestHost.Write(group, "2");
			group.OnDataChange -= b;
			group.OnDataChange += a;
			// a now fires twice per write. One removal leaves one a, and removing b, which was not
			// added, does nothing, so "4" gives a4.
			group.OnDataChange += a;
			TestHost.Write(group, "3");
			group.OnDataChange -= a;
			group.OnDataChange -= b;
			TestHost.Write(group, "4");
			qsd.RemoveGroup(1);
			TestHost.Write(group, "5");
			Assert.Equal(new[] { "a1", "b1", "b2", "a3", "a3", "a4" }, got);
		}
	}
}
