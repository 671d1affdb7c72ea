/*
 * Runs the dispatcher through its life in the order it needs: Init before AddGroup, then group
 * state, group event handlers, items, a data object advised on the group's IQSDSink connection
 * point with a subscriber on it, writes, reads and teardown. Each write lands in the group's
 * active items and, because the group is active, goes to every advised sink. So one write reaches
 * both the group's own handler and, through the data object, PrintingSink.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using AnalystService;
using QueueDispatcherServer;

namespace QueueDispatcherLib.Example
{
	/// <summary>
	/// Shows every job of the library on the stand-in server: dispatcher, group, items, sync IO,
	/// group events and a data object with a subscriber.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// The subscriber: prints each callback it gets.
		/// </summary>
		private class PrintingSink : IQSDSink
		{
			public static unsafe string Text(uint size, ref byte first)
			{
				fixed (byte* bytes = &first)
				{
					return Encoding.UTF8.GetString(bytes, (int)size);
				}
			}

			public void OnDataChange(uint size, ref byte pData)
			{
				Console.WriteLine($"subscriber OnDataChange: \"{Text(size, ref pData)}\"");
			}

			public void OnClose(uint clientGID)
			{
				Console.WriteLine($"subscriber OnClose: client group ID {clientGID}");
			}

			public void OnSnapshot(uint tid, uint size, ref byte pSnap)
			{
				Console.WriteLine($"subscriber OnSnapshot: tid {tid}, \"{Text(size, ref pSnap)}\"");
			}

			public void OnDataChangeTID(uint tid, uint size, ref byte pData)
			{
				Console.WriteLine($"subscriber OnDataChangeTID: tid {tid}, \"{Text(size, ref pData)}\"");
			}
		}

		public static int Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.WriteLine("usage: dotnet run --project example -- <text> [<text>...]");
				return 1;
			}
			// The host's part: a Windows caller gets the COM object here instead.
			QSD qsd = new QSDServer("example");
			IComponentMgt2 component = (IComponentMgt2)qsd;
			// AddGroup throws E_UNEXPECTED until Init has run.
			component.Init();
			component.GetInstName(out string name);
			component.GetDependencies(out uint dependencies, IntPtr.Zero);
			component.IsSingleton(out uint singleton);
			component.GetROTRegType(out uint regType);
			Console.WriteLine($"instance {name}: {dependencies} dependencies, singleton {singleton}, ROT registration type {regType}");

			Guid groupIID = typeof(IQSDGroup).GUID;
			// This asks for client ID 10 at 50 ms; rates below 100 ms are raised to 100, and the
			// first group gets server ID 1.
			qsd.AddGroup(1, 50, 10, out uint serverGID, out uint rate, ref groupIID, out object unknown);
			Console.WriteLine($"AddGroup: server group ID {serverGID}, granted rate {rate} ms");
			QSDGroupObj group = (QSDGroupObj)unknown;
			// 250 ms is granted as asked, so GetState reports client 10, server 1, active 1, rate
			// 250.
			group.SetState(1, 250, out rate);
			group.GetState(out uint clientGID, out serverGID, out int active, out rate);
			Console.WriteLine($"GetState: client group ID {clientGID}, server group ID {serverGID}, active {active}, rate {rate} ms");

			// Kept in a variable so the same delegate can be removed before the group closes.
			IQSDSink_OnDataChangeEventHandler onDataChange = (uint size, ref byte data) => Console.WriteLine($"group OnDataChange: \"{PrintingSink.Text(size, ref data)}\"");
			group.OnDataChange += onDataChange;
			group.OnClose += id => Console.WriteLine($"group OnClose: client group ID {id}");

			Guid dataTypeID = Guid.NewGuid();
			QSDItem[] items =
			{
				new QSDItem { dataTypeID = dataTypeID, dataSourceID = Guid.NewGuid(), active = 1, clientItemID = 1 },
				new QSDItem { dataTypeID = dataTypeID, dataSourceID = Guid.NewGuid(), active = 1, clientItemID = 2 }
			};
			IQSDItem itemMgt = (IQSDItem)group;
			// Passing ref items[0] lets AddItems fill serverItemID and hr in place for both
			// elements: server IDs 1 and 2, hr 0.
			itemMgt.AddItems(2, ref items[0]);
			foreach (QSDItem item in items)
			{
				Console.WriteLine($"AddItems: client item {item.clientItemID} -> server item {item.serverItemID}, hr 0x{item.hr:X8}");
			}
			// ID 99 matches no item and comes back as 0x80070057, while server item 2 is
			// deactivated, so later writes reach only item 1.
			QSDItemHandle[] handles = { new QSDItemHandle { serverItemID = items[1].serverItemID }, new QSDItemHandle { serverItemID = 99 } };
			itemMgt.SetActiveState(2, 0, ref handles[0]);
			foreach (QSDItemHandle handle in handles)
			{
				Console.WriteLine($"SetActiveState inactive: server item {handle.serverItemID}, hr 0x{handle.hr:X8}");
			}

			QSDDataObj dataObj = new QSDDataObjServer();
			Guid sinkIID = typeof(IQSDSink).GUID;
			((IConnectionPointContainer)group).FindConnectionPoint(ref sinkIID, out IConnectionPoint connectionPoint);
			connectionPoint.Advise(dataObj, out int adviseCookie);
			IQSDPublisher publisher = (IQSDPublisher)dataObj;
			publisher.Subscribe(ref dataTypeID, new PrintingSink(), out uint cookie);
			Console.WriteLine($"data object advised on the group (cookie {adviseCookie}), subscriber cookie {cookie}");

			IQSDSyncIO io = (IQSDSyncIO)group;
			foreach (string text in args)
			{
				Console.WriteLine($"Write: \"{text}\"");
				byte[] bytes = Encoding.UTF8.GetBytes(text);
				// An empty argument still needs an element for ref blob[0]; the length passed
				// stays 0.
				byte[] blob = bytes.Length > 0 ? bytes : new byte[1];
				io.Write((uint)bytes.Length, ref blob[0]);
			}
			foreach (QSDItem item in items)
			{
				Guid type = item.dataTypeID;
				Guid source = item.dataSourceID;
				byte[] buffer = new byte[4096];
				uint size = (uint)buffer.Length;
				// size goes in as the buffer's capacity and comes back as the full stored length,
				// which can exceed the buffer, hence Math.Min; item 2 reads empty because it was
				// deactivated before any write.
				io.Read(ref type, ref source, ref size, out buffer[0]);
				Console.WriteLine($"Read server item {item.serverItemID}: \"{Encoding.UTF8.GetString(buffer, 0, (int)Math.Min(size, buffer.Length))}\", size {size}");
			}

			publisher.Stop(cookie);
			byte[] stopped = Encoding.UTF8.GetBytes("written while stopped");
			Console.WriteLine("Stop, then Write: \"written while stopped\"");
			// The data object keeps these bytes but skips the stopped subscriber.
			io.Write((uint)stopped.Length, ref stopped[0]);
			publisher.Continue(cookie);
			Console.WriteLine("Continue");
			// The snapshot carries the bytes kept while stopped, so the subscriber prints tid 1
			// and "written while stopped".
			publisher.GetSnapshot(out uint tid);
			Console.WriteLine($"GetSnapshot: tid {tid}");
			publisher.Unsubscribe(cookie);
			Console.WriteLine("Unsubscribe");

			group.OnDataChange -= onDataChange;
			Console.WriteLine($"RemoveGroup {serverGID}");
			// Closing sends OnClose(10) to each advised sink; the data object has no subscriber
			// left to pass it on to.
			qsd.RemoveGroup(serverGID);
			component.Shutdown();
			Console.WriteLine("Shutdown");
			return 0;
		}
	}
}
