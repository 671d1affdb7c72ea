// Stand-in for IComponentMgt2 of the AnalystService type library, which these machines don't have:
// only the member that QSDClass declares.
using System.Runtime.InteropServices;

namespace AnalystService
{
	public interface IComponentMgt2 : IComponentMgt
	{
		void GetInstName([MarshalAs(UnmanagedType.BStr)] out string pInstanceName);
	}
}
