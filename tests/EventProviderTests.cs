using System;
using System.Reflection;
using System.Runtime.InteropServices;
using QueueDispatcherLib;
using Xunit;

namespace QueueDispatcherLib.Tests
{
	public class EventProviderTests
	{
		[Fact]
		public void ProviderOnSourceWithoutConnectionPointsThrowsInvalidCast()
		{
			Type provider = typeof(IQSDSink_Event).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
			TargetInvocationException e = Assert.Throws<TargetInvocationException>(() => Activator.CreateInstance(provider, new object()));
			Assert.IsType<InvalidCastException>(e.InnerException);
		}
	}
}
