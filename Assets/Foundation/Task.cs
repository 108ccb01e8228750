/*
 * Declares task status and scheduling-strategy values, plus empty Task and Task<T> classes used as
 * return types by the network service contract.
 */
namespace Foundation
{
    public enum TaskStatus
    {
        Created,
        Running,
        Faulted,
        Success,
        Disposed
    }

    public enum TaskStrategy
    {
        BackgroundThread,

        MainThread,

        CurrentThread,

        Coroutine,

        Custom
    }
}

namespace Foundation
{
    public class Task { }

    public class Task<T> { }
}
