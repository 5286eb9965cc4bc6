using System;
using System.Collections.Generic;

namespace AlvoNo.Common.Excecutors.AppDomainBasedStatic;

/// <summary>
/// Runs tasks of modeless windows: a window's manager registers, under the window's domain
/// name, how its tasks are queued (to run later in a valid API context); a task for a domain
/// with no registered executor runs at once.
/// </summary>
public static class TaskExecutor
{
    private static readonly Dictionary<string, Action<Action>> Executors = new Dictionary<string, Action<Action>>();

    public static void SetModellesTaskExecutor(Action<Action> enqueueTask, string domainName)
    {
        lock (Executors)
        {
            Executors[domainName] = enqueueTask;
        }
    }

    public static void ExecuteTaskModalOrModless(Action task, string domainName)
    {
        Action<Action> enqueue;
        lock (Executors)
        {
            Executors.TryGetValue(domainName ?? "", out enqueue);
        }
        if (enqueue != null)
        {
            enqueue(task);
        }
        else
        {
            task();
        }
    }

    /// <summary>
    /// As ExecuteTaskModalOrModless; the registered executor is the one that raises the external event.
    /// </summary>
    public static void ExecuteTaskModalOrModlessWithExternalEvent(Action task, string domainName)
    {
        ExecuteTaskModalOrModless(task, domainName);
    }
}
