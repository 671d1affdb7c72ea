/*
 * Bridges .NET event handlers to a COM object's connection point for IQSDSink callbacks. The
 * constructor keeps the source as a connection point container, and the first add call finds the
 * connection point. Each add creates one IQSDSink_SinkHelper, advises it, stores the handler on it
 * and records it in the list. Each remove unadvises the first helper whose matching delegate
 * equals the handler, and once the last helper goes the connection point is released, so a later
 * add looks it up again. All access to the shared connection point and list runs under a lock on
 * the instance.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;

namespace QueueDispatcherLib
{
	internal sealed partial class IQSDSink_EventProvider : IQSDSink_Event, IDisposable
	{
		/// <summary>
		/// Source object from the constructor; kept so the connection point can be looked up again
		/// after a release.
		/// </summary>
		private IConnectionPointContainer m_ConnectionPointContainer;

		/// <summary>
		/// Every helper currently advised, whatever event it serves; null whenever
		/// m_ConnectionPoint is null.
		/// </summary>
		private ArrayList m_aEventSinkHelpers;

		private IConnectionPoint m_ConnectionPoint;

		private void Init()
		{
			// Interface ID of the connection point to find, given as 16 raw bytes.
			Guid riid = new Guid(new byte[16]
			{
				34,
				158,
				169,
				106,
				131,
				157,
				209,
				17,
				149,
				15,
				0,
				128,
				95,
				41,
				130,
				105
			});
			// Init runs only when no connection point is held, and the list is recreated each
			// time, so it never carries helpers across a release.
			m_ConnectionPointContainer.FindConnectionPoint(ref riid, out m_ConnectionPoint);
			m_aEventSinkHelpers = new ArrayList();
		}

		public void add_OnDataChange(IQSDSink_OnDataChangeEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IQSDSink_SinkHelper sinkHelper = new IQSDSink_SinkHelper();
				// Advise fills the helper's cookie before the handler is stored; a callback
				// arriving in between reaches a helper whose delegate is still null, and its null
				// check drops it.
				m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				sinkHelper.m_OnDataChangeDelegate = handler;
				// If Advise throws, the helper is never added and the finally block still releases
				// the lock.
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void remove_OnDataChange(IQSDSink_OnDataChangeEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				int index = 0;
				// count is taken before any removal; an empty list leaves nothing to do.
				if (0 >= count)
				{
					return;
				}
				while (true)
				{
					IQSDSink_SinkHelper sinkHelper = (IQSDSink_SinkHelper)m_aEventSinkHelpers[index];
					// Only the first matching helper is removed, so a handler added twice needs
					// two remove calls.
					if (sinkHelper.m_OnDataChangeDelegate != null && sinkHelper.m_OnDataChangeDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						// count is the size before RemoveAt, so 1 means the list is now empty:
						// with two helpers, the first removal keeps the connection point and the
						// second releases it.
						if (count <= 1)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
					index++;
					// No helper held this handler, so the call returns without changing anything.
					if (index >= count)
					{
						return;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void add_OnClose(IQSDSink_OnCloseEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IQSDSink_SinkHelper sinkHelper = new IQSDSink_SinkHelper();
				m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				sinkHelper.m_OnCloseDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Same steps as remove_OnDataChange, matching on the close delegate instead.
		/// </summary>
		public void remove_OnClose(IQSDSink_OnCloseEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				int index = 0;
				if (0 >= count)
				{
					return;
				}
				while (true)
				{
					IQSDSink_SinkHelper sinkHelper = (IQSDSink_SinkHelper)m_aEventSinkHelpers[index];
					if (sinkHelper.m_OnCloseDelegate != null && sinkHelper.m_OnCloseDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
					index++;
					if (index >= count)
					{
						return;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void add_OnSnapshot(IQSDSink_OnSnapshotEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IQSDSink_SinkHelper sinkHelper = new IQSDSink_SinkHelper();
				m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				sinkHelper.m_OnSnapshotDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Same steps as remove_OnDataChange, matching on the snapshot delegate.
		/// </summary>
		public void remove_OnSnapshot(IQSDSink_OnSnapshotEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				int index = 0;
				if (0 >= count)
				{
					return;
				}
				while (true)
				{
					IQSDSink_SinkHelper sinkHelper = (IQSDSink_SinkHelper)m_aEventSinkHelpers[index];
					if (sinkHelper.m_OnSnapshotDelegate != null && sinkHelper.m_OnSnapshotDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
					index++;
					if (index >= count)
					{
						return;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		public void add_OnDataChangeTID(IQSDSink_OnDataChangeTIDEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_ConnectionPoint == null)
				{
					Init();
				}
				IQSDSink_SinkHelper sinkHelper = new IQSDSink_SinkHelper();
				m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
				sinkHelper.m_OnDataChangeTIDDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// Same steps as remove_OnDataChange, matching on the TID data delegate.
		/// </summary>
		public void remove_OnDataChangeTID(IQSDSink_OnDataChangeTIDEventHandler handler)
		{
			Monitor.Enter(this);
			try
			{
				if (m_aEventSinkHelpers == null)
				{
					return;
				}
				int count = m_aEventSinkHelpers.Count;
				int index = 0;
				if (0 >= count)
				{
					return;
				}
				while (true)
				{
					IQSDSink_SinkHelper sinkHelper = (IQSDSink_SinkHelper)m_aEventSinkHelpers[index];
					if (sinkHelper.m_OnDataChangeTIDDelegate != null && sinkHelper.m_OnDataChangeTIDDelegate.Equals(handler))
					{
						m_aEventSinkHelpers.RemoveAt(index);
						m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						if (count <= 1)
						{
							Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
					index++;
					if (index >= count)
					{
						return;
					}
				}
			}
			finally
			{
				Monitor.Exit(this);
			}
		}

		/// <summary>
		/// The explicit interface events forward to the public add_ and remove_ methods, so both
		/// paths share the same locking and bookkeeping.
		/// </summary>
		event IQSDSink_OnDataChangeEventHandler IQSDSink_Event.OnDataChange
		{
			add
			{
				add_OnDataChange(value);
			}
			remove
			{
				remove_OnDataChange(value);
			}
		}

		event IQSDSink_OnCloseEventHandler IQSDSink_Event.OnClose
		{
			add
			{
				add_OnClose(value);
			}
			remove
			{
				remove_OnClose(value);
			}
		}

		event IQSDSink_OnSnapshotEventHandler IQSDSink_Event.OnSnapshot
		{
			add
			{
				add_OnSnapshot(value);
			}
			remove
			{
				remove_OnSnapshot(value);
			}
		}

		event IQSDSink_OnDataChangeTIDEventHandler IQSDSink_Event.OnDataChangeTID
		{
			add
			{
				add_OnDataChangeTID(value);
			}
			remove
			{
				remove_OnDataChangeTID(value);
			}
		}

		public IQSDSink_EventProvider(object eventSource)
		{
			m_ConnectionPointContainer = (IConnectionPointContainer)eventSource;
		}

		/// <summary>
		/// Runs the same cleanup as Finalize, then tells the garbage collector not to finalize this
		/// instance.
		/// </summary>
		public void Dispose()
		{
			Finalize();
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Unadvises every helper still attached and releases the connection point.
		/// </summary>
		public void Finalize()
		{
			Monitor.Enter(this);
			try
			{
				// Nothing is advised while no connection point is held, so cleanup ends here.
				if (m_ConnectionPoint == null)
				{
					return;
				}
				// Unadvises every stored cookie before releasing the connection point, then clears
				// both fields so the provider returns to its unconnected state.
				foreach (IQSDSink_SinkHelper sinkHelper in m_aEventSinkHelpers)
				{
					m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
				}
				Marshal.ReleaseComObject(m_ConnectionPoint);
				m_ConnectionPoint = null;
				m_aEventSinkHelpers = null;
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
	}
}
