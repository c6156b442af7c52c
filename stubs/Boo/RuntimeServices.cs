// Stand-in for the Boo language runtime (Boo.Lang.dll), which no registry serves: only the string
// joining that the converted UnityScript in CrowLevel calls.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;
	}
}
