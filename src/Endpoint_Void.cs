/*
 * Endpoint that discards every event: SendEvent runs an empty action synchronously and returns
 * that finished task, so awaiting callers continue at once.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LANNOLIX.Telemetry;

public class Endpoint_Void : IEndpoint
{
    public Task SendEvent(string eventName, IDictionary<string, object> data)
    {
        Action createVoidTask = () => { return; };
        Task voidTask = new Task(createVoidTask);
        voidTask.RunSynchronously();
        return voidTask;
    }
}
