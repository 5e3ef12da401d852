// Stand-in for the agent sidecar, which can't be had here: starts one environment's sidecars.
//   dotnet run --project stubs/Sidecar -- [--cert CERT.pem --key KEY.pem] [--token TOKEN] PORT AGENT [AGENT...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Sidecar;

// Parses flags, a port and agent names, starts the host, prints each agent's address, and stops
// the host on SIGINT or SIGTERM.
string certificate = null, key = null, token = null;
var positional = new List<string>();
for (int i = 0; i < args.Length; i++)
{
    switch (args[i])
    {
        case "--cert": certificate = File.ReadAllText(args[++i]); break;
        case "--key": key = File.ReadAllText(args[++i]); break;
        case "--token": token = args[++i]; break;
        default: positional.Add(args[i]); break;
    }
}
if (positional.Count < 2 || !int.TryParse(positional[0], out int port) || (certificate == null) != (key == null))
{
    Console.Error.WriteLine("usage: Sidecar [--cert CERT.pem --key KEY.pem] [--token TOKEN] PORT AGENT [AGENT...]");
    return 2;
}

var agents = positional.GetRange(1, positional.Count - 1);
var host = SidecarHost.Start(port, agents, certificate, key, token);
Console.WriteLine($"environment {host.Shared.Id}");
for (int i = 0; i < agents.Count; i++)
    Console.WriteLine($"{agents[i]} {host.Addresses[i]}");

var stopped = new TaskCompletionSource();
using var interrupt = PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; stopped.TrySetResult(); });
using var terminate = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stopped.TrySetResult(); });
await stopped.Task;
await host.StopAsync();
return 0;
