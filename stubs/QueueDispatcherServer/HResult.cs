// Part of the stand-in for the queue dispatcher COM server: the HRESULTs it throws as COMException.
namespace QueueDispatcherServer
{
	internal static class HResult
	{
		public const int E_UNEXPECTED = unchecked((int)0x8000FFFF);

		public const int E_NOINTERFACE = unchecked((int)0x80004002);

		public const int E_INVALIDARG = unchecked((int)0x80070057);

		public const int CONNECT_E_NOCONNECTION = unchecked((int)0x80040200);
	}
}
