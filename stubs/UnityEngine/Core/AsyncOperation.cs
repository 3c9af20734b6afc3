// Stand-in for UnityEngine's YieldInstruction and AsyncOperation: what a coroutine yields while it waits.
namespace UnityEngine
{
    /// <summary>
    /// Base of the objects a coroutine can yield to wait.
    /// </summary>
    public class YieldInstruction
    {
    }

    /// <summary>
    /// A background operation a coroutine waits on until isDone.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        /// <summary>True once the operation has finished.</summary>
        public bool isDone { get; internal set; }
    }
}
