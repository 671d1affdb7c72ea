// Stand-in for a group object of the queue dispatcher COM server, which these machines don't have.
// It keeps the sinks advised on its IQSDSink connection point, and serves its .NET events through
// the library's event provider as the runtime would for the COM object.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using QueueDispatcherLib;

namespace QueueDispatcherServer
{
	public class QSDGroupServer : QSDGroupObj, IQSDItem, IQSDSyncIO, IConnectionPointContainer
	{
		private readonly uint m_ClientGID;

		private readonly uint m_ServerGID;

		private int m_Active;

		private uint m_UpdateRate;

		private uint m_NextServerItemID;

		private readonly Dictionary<uint, QSDItem> m_Items = new Dictionary<uint, QSDItem>();

		private readonly Dictionary<uint, byte[]> m_Values = new Dictionary<uint, byte[]>();

		private int m_NextCookie;

		private readonly Dictionary<int, IQSDSink> m_Sinks = new Dictionary<int, IQSDSink>();

		private IQSDSink_Event m_EventProvider;

		internal QSDGroupServer(uint clientGID, uint serverGID)
		{
			m_ClientGID = clientGID;
			m_ServerGID = serverGID;
		}

		/// <summary>
		/// Called when the dispatcher removes the group or shuts down.
		/// </summary>
		internal void Close()
		{
			foreach (IQSDSink sink in new List<IQSDSink>(m_Sinks.Values))
			{
				sink.OnClose(m_ClientGID);
			}
			if (m_EventProvider != null)
			{
				((IDisposable)m_EventProvider).Dispose();
			}
		}

		public void GetState(out uint pClientGID, out uint pServerGID, out int pActive, out uint pUpdateRate)
		{
			pClientGID = m_ClientGID;
			pServerGID = m_ServerGID;
			pActive = m_Active;
			pUpdateRate = m_UpdateRate;
		}

		/// <summary>
		/// 100 ms is the stand-in's fastest rate.
		/// </summary>
		public void SetState(int active, uint reqUpdateRate, out uint pRevisedUpdateRate)
		{
			m_Active = active;
			m_UpdateRate = Math.Max(reqUpdateRate, 100);
			pRevisedUpdateRate = m_UpdateRate;
		}

		public unsafe void AddItems(uint cItems, ref QSDItem pQSDItem)
		{
			fixed (QSDItem* items = &pQSDItem)
			{
				for (uint i = 0; i < cItems; i++)
				{
					items[i].serverItemID = ++m_NextServerItemID;
					items[i].hr = 0;
					m_Items.Add(m_NextServerItemID, items[i]);
					m_Values.Add(m_NextServerItemID, new byte[0]);
				}
			}
		}

		public void RemoveItems(uint cItems, ref QSDItemHandle pQSDItemHandle)
		{
			ForEachHandle(cItems, ref pQSDItemHandle, serverItemID => m_Items.Remove(serverItemID) && m_Values.Remove(serverItemID));
		}

		public void SetActiveState(uint cItems, int active, ref QSDItemHandle pQSDItemHandle)
		{
			ForEachHandle(cItems, ref pQSDItemHandle, serverItemID =>
			{
				if (!m_Items.TryGetValue(serverItemID, out QSDItem item))
				{
					return false;
				}
				item.active = active;
				m_Items[serverItemID] = item;
				return true;
			});
		}

		/// <summary>
		/// Sets each handle's hr to S_OK where work did its part for the item, else to E_INVALIDARG.
		/// </summary>
		private unsafe void ForEachHandle(uint cItems, ref QSDItemHandle pQSDItemHandle, Predicate<uint> work)
		{
			fixed (QSDItemHandle* handles = &pQSDItemHandle)
			{
				for (uint i = 0; i < cItems; i++)
				{
					handles[i].hr = work(handles[i].serverItemID) ? 0 : HResult.E_INVALIDARG;
				}
			}
		}

		public unsafe void Read(ref Guid dataTypeID, ref Guid dataSourceID, ref uint pSize, out byte pBlob)
		{
			foreach (QSDItem item in m_Items.Values)
			{
				if (item.dataTypeID == dataTypeID && item.dataSourceID == dataSourceID)
				{
					byte[] value = m_Values[item.serverItemID];
					fixed (byte* blob = &pBlob)
					{
						Marshal.Copy(value, 0, (IntPtr)blob, (int)Math.Min(pSize, (uint)value.Length));
					}
					pSize = (uint)value.Length;
					return;
				}
			}
			throw new COMException(null, HResult.E_INVALIDARG);
		}

		public unsafe void Write(uint size, ref byte pBlob)
		{
			byte[] value = new byte[size];
			fixed (byte* blob = &pBlob)
			{
				Marshal.Copy((IntPtr)blob, value, 0, (int)size);
			}
			foreach (QSDItem item in m_Items.Values)
			{
				if (item.active != 0)
				{
					m_Values[item.serverItemID] = value;
				}
			}
			if (m_Active != 0)
			{
				foreach (IQSDSink sink in new List<IQSDSink>(m_Sinks.Values))
				{
					sink.OnDataChange(size, ref pBlob);
				}
			}
		}

		public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
		{
			if (riid != typeof(IQSDSink).GUID)
			{
				throw new COMException(null, HResult.CONNECT_E_NOCONNECTION);
			}
			// The event provider releases it with Marshal.ReleaseComObject, so it goes out as a COM
			// object, a new one each time: Mono fails an assertion at exit when two live COM objects
			// wrap one managed object.
			IntPtr unknown = Marshal.GetIUnknownForObject(new QSDGroupConnectionPoint(this));
			ppCP = (IConnectionPoint)Marshal.GetTypedObjectForIUnknown(unknown, Type.GetType("System.__ComObject"));
			Marshal.Release(unknown);
		}

		public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum)
		{
			throw new NotImplementedException();
		}

		internal void Advise(object pUnkSink, out int pdwCookie)
		{
			pdwCookie = ++m_NextCookie;
			m_Sinks.Add(pdwCookie, (IQSDSink)pUnkSink);
		}

		internal void Unadvise(int dwCookie)
		{
			m_Sinks.Remove(dwCookie);
		}

		/// <summary>
		/// Made on first use, as the runtime makes it for the COM object.
		/// </summary>
		private IQSDSink_Event EventProvider()
		{
			if (m_EventProvider == null)
			{
				Type provider = typeof(IQSDSink_Event).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
				m_EventProvider = (IQSDSink_Event)Activator.CreateInstance(provider, this);
			}
			return m_EventProvider;
		}

		public event IQSDSink_OnDataChangeEventHandler OnDataChange
		{
			add
			{
				EventProvider().OnDataChange += value;
			}
			remove
			{
				EventProvider().OnDataChange -= value;
			}
		}

		public event IQSDSink_OnCloseEventHandler OnClose
		{
			add
			{
				EventProvider().OnClose += value;
			}
			remove
			{
				EventProvider().OnClose -= value;
			}
		}

		public event IQSDSink_OnSnapshotEventHandler OnSnapshot
		{
			add
			{
				EventProvider().OnSnapshot += value;
			}
			remove
			{
				EventProvider().OnSnapshot -= value;
			}
		}

		public event IQSDSink_OnDataChangeTIDEventHandler OnDataChangeTID
		{
			add
			{
				EventProvider().OnDataChangeTID += value;
			}
			remove
			{
				EventProvider().OnDataChangeTID -= value;
			}
		}
	}
}
