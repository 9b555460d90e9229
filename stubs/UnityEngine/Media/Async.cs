// Stand-in for UnityEngine.YieldInstruction and UnityEngine.AsyncOperation: type only (no coroutines run).
namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
	}
}
