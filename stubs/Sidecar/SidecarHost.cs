// Stand-in for the agent sidecar, which can't be had here: one environment whose agents each get a
// sidecar on 127.0.0.1 serving the four services, all sharing the environment's state. Used by the
// example, the tests and by hand; not part of the library.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Grpc.Core;
using Grpc.Core.Interceptors;

namespace Sidecar;

using Com.Renrinor.Agent;

public sealed class SidecarHost
{
    readonly List<Server> servers = new List<Server>();

    public SharedEnvironment Shared { get; }
    public IReadOnlyList<string> Addresses => servers.Select(s => "127.0.0.1:" + s.Ports.Single().BoundPort).ToList();

    SidecarHost(IReadOnlyList<string> agents) => Shared = new SharedEnvironment(agents);

    /// <summary>
    /// Serves one sidecar for each agent, the first at port and the next ones after it; port 0
    /// lets each take a free port. With certificate and key (PEM text) it serves TLS; with a
    /// token every call must carry "authorization: Bearer token".
    /// </summary>
    public static SidecarHost Start(int port, IReadOnlyList<string> agents, string certificate = null, string key = null, string token = null)
    {
        var host = new SidecarHost(agents);
        var shared = host.Shared;
        var credentials = certificate == null ? ServerCredentials.Insecure
            : new SslServerCredentials(new[] { new KeyCertificatePair(certificate, key) });
        var tokenCheck = token == null ? null : new TokenCheck("Bearer " + token);
        for (int i = 0; i < agents.Count; i++)
        {
            var services = new[]
            {
                Environment.BindService(new EnvironmentStub(shared, agents[i])),
                Messaging.BindService(new MessagingStub(shared, agents[i])),
                Presence.BindService(new PresenceStub(shared, agents[i])),
                Storage.BindService(new StorageStub(shared)),
            };
            var server = new Server();
            foreach (var service in services)
                server.Services.Add(tokenCheck == null ? service : service.Intercept(tokenCheck));
            server.Ports.Add("127.0.0.1", port == 0 ? 0 : port + i, credentials);
            server.Start();
            host.servers.Add(server);
        }
        return host;
    }

    /// <summary>Ends every call in progress, as a sidecar that goes away does.</summary>
    public Task StopAsync() => Task.WhenAll(servers.Select(s => s.KillAsync()));
}

/// <summary>A subscription's own queue, so that its stream gets one write at a time.</summary>
public sealed class Subscription<T>
{
    public readonly object Key;
    public readonly int Type;
    public readonly System.Threading.Channels.Channel<T> Queue = System.Threading.Channels.Channel.CreateUnbounded<T>();

    public Subscription(object key, int type) { Key = key; Type = type; }

    /// <summary>Type 0 is ALL in each of the schema's event enums.</summary>
    public bool Wants(int type) => Type == 0 || Type == type;
}

/// <summary>The state that all the sidecars of the environment share.</summary>
public sealed class SharedEnvironment
{
    readonly object gate = new object();
    readonly Dictionary<string, int> present = new Dictionary<string, int>();
    readonly Dictionary<Key, string> store = new Dictionary<Key, string>();

    public string Id { get; } = Guid.NewGuid().ToString();
    public IReadOnlyList<string> Agents { get; }
    public readonly List<Subscription<PresenceEvent>> PresenceSubscriptions = new List<Subscription<PresenceEvent>>();
    public readonly List<Subscription<IncomingMessage>> MessageSubscriptions = new List<Subscription<IncomingMessage>>();
    public readonly List<Subscription<StorageEvent>> StorageSubscriptions = new List<Subscription<StorageEvent>>();

    public SharedEnvironment(IReadOnlyList<string> agents) => Agents = agents;

    public void Publish<T>(List<Subscription<T>> subscriptions, T item, Func<Subscription<T>, bool> to)
    {
        lock (gate)
            foreach (var subscription in subscriptions.Where(to))
                subscription.Queue.Writer.TryWrite(item);
    }

    /// <summary>Streams what reaches the subscription until the call ends.</summary>
    public async Task Serve<T>(List<Subscription<T>> subscriptions, Subscription<T> subscription, IServerStreamWriter<T> stream, ServerCallContext context)
    {
        lock (gate) subscriptions.Add(subscription);
        try
        {
            await foreach (var item in subscription.Queue.Reader.ReadAllAsync(context.CancellationToken))
                await stream.WriteAsync(item);
        }
        catch (Exception) when (context.CancellationToken.IsCancellationRequested) { }
        finally
        {
            lock (gate) subscriptions.Remove(subscription);
        }
    }

    /// <summary>An agent is present while at least one of its heartbeats lasts.</summary>
    public void SetPresent(string agent, bool arriving)
    {
        lock (gate)
        {
            present.TryGetValue(agent, out int count);
            count += arriving ? 1 : -1;
            if (count > 0) present[agent] = count; else present.Remove(agent);
            if (count == (arriving ? 1 : 0))
            {
                var type = arriving ? PresenceEvent.Types.PresenceType.Arrival : PresenceEvent.Types.PresenceType.Departure;
                var presenceEvent = new PresenceEvent { Type = type, Agent = new Agent { Id = agent } };
                Publish(PresenceSubscriptions, presenceEvent, s => !Equals(s.Key, agent) && s.Wants((int)type));
            }
        }
    }

    public List<string> PresentAgents() { lock (gate) return present.Keys.ToList(); }

    public void Store(KeyValue keyValue)
    {
        lock (gate)
        {
            store[keyValue.Key] = keyValue.Value;
            PublishStorage(StorageEvent.Types.StorageType.Write, keyValue);
        }
    }

    public string Retrieve(Key key) { lock (gate) return store.GetValueOrDefault(key, ""); }

    public bool Remove(Key key)
    {
        lock (gate)
        {
            if (!store.Remove(key)) return false;
            PublishStorage(StorageEvent.Types.StorageType.Remove, new KeyValue { Key = key });
            return true;
        }
    }

    /// <summary>The keys of one agent's store, or of the shared store when agent is null.</summary>
    public List<Key> Keys(Agent agent) { lock (gate) return store.Keys.Where(k => Equals(k.Agent, agent)).ToList(); }

    void PublishStorage(StorageEvent.Types.StorageType type, KeyValue keyValue) =>
        Publish(StorageSubscriptions, new StorageEvent { Type = type, KeyValue = keyValue }, s => Equals(s.Key, keyValue.Key) && s.Wants((int)type));
}

sealed class TokenCheck : Interceptor
{
    readonly string authorization;

    public TokenCheck(string authorization) => this.authorization = authorization;

    void Check(ServerCallContext context)
    {
        if (context.RequestHeaders.GetValue("authorization") != authorization)
            throw new RpcException(new Status(StatusCode.Unauthenticated, "a valid bearer token is required"));
    }

    public override Task<TResponse> UnaryServerHandler<TRequest, TResponse>(TRequest request, ServerCallContext context, UnaryServerMethod<TRequest, TResponse> continuation)
    {
        Check(context);
        return continuation(request, context);
    }

    public override Task ServerStreamingServerHandler<TRequest, TResponse>(TRequest request, IServerStreamWriter<TResponse> responseStream, ServerCallContext context, ServerStreamingServerMethod<TRequest, TResponse> continuation)
    {
        Check(context);
        return continuation(request, responseStream, context);
    }
}
