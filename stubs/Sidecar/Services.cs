// Stand-in for the agent sidecar, which can't be had here: the four services of one agent's
// sidecar, over the state that the environment's sidecars share (SidecarHost.cs).
using System;
using System.Linq;
using System.Threading.Tasks;
using Grpc.Core;

namespace Sidecar;

using Com.Renrinor.Agent;

sealed class EnvironmentStub : Environment.EnvironmentBase
{
    readonly SharedEnvironment shared;
    readonly string agent;

    public EnvironmentStub(SharedEnvironment shared, string agent) { this.shared = shared; this.agent = agent; }

    /// <summary>The agent is present while the call lasts, and hears from it once a second.</summary>
    public override async Task HeartBeat(HeartBeatRequest request, IServerStreamWriter<HeartBeatResponse> responseStream, ServerCallContext context)
    {
        var beat = new HeartBeatResponse { Agent = new Agent { Id = agent }, Environment = new AgentEnvironment { Id = shared.Id } };
        shared.SetPresent(agent, true);
        try
        {
            while (true)
            {
                await responseStream.WriteAsync(beat);
                await Task.Delay(1000, context.CancellationToken);
            }
        }
        catch (Exception) when (context.CancellationToken.IsCancellationRequested) { }
        finally
        {
            shared.SetPresent(agent, false);
        }
    }
}

sealed class MessagingStub : Messaging.MessagingBase
{
    readonly SharedEnvironment shared;
    readonly string agent;

    public MessagingStub(SharedEnvironment shared, string agent) { this.shared = shared; this.agent = agent; }

    public override Task<SendMessageResponse> SendBroadcastMessage(BroadcastMessage request, ServerCallContext context)
    {
        shared.Publish(shared.MessageSubscriptions, Incoming(request.Message),
            s => !Equals(s.Key, agent) && s.Wants((int)MessagingSubscription.Types.SubscriptionType.Broadcast));
        return Task.FromResult(new SendMessageResponse());
    }

    public override Task<SendMessageResponse> SendDirectMessage(PrivateMessage request, ServerCallContext context)
    {
        var receiver = request.Receiver?.Id;
        if (!shared.Agents.Contains(receiver))
            throw new RpcException(new Status(StatusCode.NotFound, $"no agent '{receiver}' in this environment"));
        shared.Publish(shared.MessageSubscriptions, Incoming(request.Message),
            s => Equals(s.Key, receiver) && s.Wants((int)MessagingSubscription.Types.SubscriptionType.Private));
        return Task.FromResult(new SendMessageResponse());
    }

    public override Task Subscribe(MessagingSubscription request, IServerStreamWriter<IncomingMessage> responseStream, ServerCallContext context) =>
        shared.Serve(shared.MessageSubscriptions, new Subscription<IncomingMessage>(agent, (int)request.Type), responseStream, context);

    IncomingMessage Incoming(Message message) => new IncomingMessage
    {
        AgentEnvironmentId = shared.Id,
        Sender = new Agent { Id = agent },
        Timestamp = DateTime.UtcNow.ToString("o"),
        MessageId = Guid.NewGuid().ToString(),
        Message = message,
    };
}

sealed class PresenceStub : Presence.PresenceBase
{
    readonly SharedEnvironment shared;
    readonly string agent;

    public PresenceStub(SharedEnvironment shared, string agent) { this.shared = shared; this.agent = agent; }

    public override Task<AgentList> GetRemoteAgents(GetRemoteAgentsRequest request, ServerCallContext context) =>
        Task.FromResult(new AgentList { Agents = { shared.PresentAgents().Where(a => a != agent).Select(a => new Agent { Id = a }) } });

    public override Task Subscribe(PresenceSubscription request, IServerStreamWriter<PresenceEvent> responseStream, ServerCallContext context) =>
        shared.Serve(shared.PresenceSubscriptions, new Subscription<PresenceEvent>(agent, (int)request.Type), responseStream, context);
}

sealed class StorageStub : Storage.StorageBase
{
    readonly SharedEnvironment shared;

    public StorageStub(SharedEnvironment shared) => this.shared = shared;

    public override Task<StoreKeyResponse> Store(KeyValue request, ServerCallContext context)
    {
        shared.Store(request);
        return Task.FromResult(new StoreKeyResponse());
    }

    public override Task<KeyValue> Retrieve(Key request, ServerCallContext context) =>
        Task.FromResult(new KeyValue { Key = request, Value = shared.Retrieve(request) });

    public override Task<RemoveKeyResponse> Remove(Key request, ServerCallContext context)
    {
        if (!shared.Remove(request))
            throw new RpcException(new Status(StatusCode.NotFound, $"no key '{request.Name}'"));
        return Task.FromResult(new RemoveKeyResponse());
    }

    public override Task<KeyList> RetrieveAllKeys(RetrieveAllKeysRequest request, ServerCallContext context) =>
        Task.FromResult(new KeyList { Keys = { shared.Keys(request.Agent) } });

    public override Task Subscribe(StorageSubscription request, IServerStreamWriter<StorageEvent> responseStream, ServerCallContext context) =>
        shared.Serve(shared.StorageSubscriptions, new Subscription<StorageEvent>(request.Key, (int)request.Type), responseStream, context);
}
