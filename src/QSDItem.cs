/*
 * Defines the per-item record exchanged with AddItems, laid out in sequence so it matches the
 * native structure field by field.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace QueueDispatcherLib
{
	[StructLayout(LayoutKind.Sequential, Pack = 4)]
	public struct QSDItem
	{
		public Guid dataTypeID;

		public Guid dataSourceID;

		public int active;

		public uint clientItemID;

		public uint serverItemID;

		/// <summary>
		/// hr marshals as an HRESULT; with 4-byte packing the record is 48 bytes, two 16-byte Guids
		/// followed by four 4-byte fields.
		/// </summary>
		[MarshalAs(UnmanagedType.Error)]
		public int hr;
	}
}
