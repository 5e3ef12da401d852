// Does a host program's part: connects one agent to its sidecar, listens to its messages, to
// presence and to a shared key, stores and broadcasts TEXT, and stops on Enter.
//   dotnet run --project examples/AgentExample -- ADDRESS TEXT
using System;
using System.Diagnostics;
using System.Threading;
using StreamingAgentPlugin;

if (args.Length != 2)
{
    Console.Error.WriteLine("usage: AgentExample ADDRESS TEXT");
    return 2;
}
string address = args[0], text = args[1];
const string sharedKey = "example";

var client = new SidecarClient(address);
client.ConnectedHandler = (environmentId, agentId, error) => Console.WriteLine($"connected: environment {environmentId}, agent {agentId}");
client.DisconnectedHandler = (environmentId, agentId, error) => Console.WriteLine($"disconnected: environment {environmentId}, agent {agentId}: {error?.Message}");
client.Start();
var waited = Stopwatch.StartNew();
while (!client.IsConnected && waited.Elapsed < TimeSpan.FromSeconds(10))
    Thread.Sleep(100);
if (!client.IsConnected)
{
    Console.Error.WriteLine($"no heartbeat from the sidecar at {address}");
    return 1;
}
Console.WriteLine($"agent id: {client.AgentId}");

// The handlers only print: storage and messaging calls are made from this thread, never from a
// handler, which runs on the client's own threads.
client.Messaging.subscribe(MessagingService.MessagingEventType.All, (environmentId, senderId, timestamp, messageId, type, payload) =>
    Console.WriteLine($"message {messageId} from {senderId} at {timestamp}: {type} {payload}"));
client.Presence.subscribe(PresenceService.PresenceEventType.All, (type, agentId) => Console.WriteLine($"presence: {type} {agentId}"));
client.Storage.SubscribeToStorage(StorageService.StorageEventType.All, sharedKey, (agentId, key, value, type) => Console.WriteLine($"storage: {type} {key} = {value}"));

Console.WriteLine($"store {sharedKey}: {client.Storage.store(sharedKey, text)}");
Console.WriteLine($"retrieve {sharedKey}: {client.Storage.retrieve(sharedKey)}");
Console.WriteLine($"keys: {string.Join(", ", client.Storage.retrieveAllKeys())}");
Console.WriteLine($"active agents: {string.Join(", ", client.Presence.getActiveAgents())}");
Console.WriteLine($"broadcast: {client.Messaging.sendBroadcastMessage("text", text)}");

Console.WriteLine("Press Enter to stop.");
Console.ReadLine();
client.Stop();
return 0;
