// Stand-in for IComponentMgt of the AnalystService type library, which these machines don't have:
// only the members that QSDClass declares.
using System;
using System.Runtime.InteropServices;

namespace AnalystService
{
	public interface IComponentMgt
	{
		void Init();

		void Shutdown();

		void GetDependencies(out uint pcItems, [Out] IntPtr ppComp);

		void GetROTRegType(out uint pRegType);

		void IsSingleton(out uint pSFlag);
	}
}
