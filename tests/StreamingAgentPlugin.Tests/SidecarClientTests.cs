/*
 * Drives SidecarClient against an in-process SidecarHost with agents alice and bob, and xUnit
 * builds a fresh instance and host for each test. A test connects its clients, registers handlers,
 * and then waits by polling, either on the client's IsConnected or on the subscription lists in
 * host.Shared. Polling is needed because a subscription is registered on the server only after its
 * stream call arrives, and Publish reaches only subscriptions already in the list. Several
 * handlers throw on purpose, to show that a failing host handler does not stop later events.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Sidecar;
using StreamingAgentPlugin;
using Xunit;

/// <summary>
/// Drives the library as a host does, through SidecarClient, against the stub sidecar started
/// in-process with the agents alice and bob on free loopback ports.
/// </summary>
public class SidecarClientTests : IAsyncLifetime
{
    /// <summary>
    /// Port 0 gives each sidecar a free port; Addresses follows the agents array, so index 0 is
    /// alice and index 1 is bob.
    /// </summary>
    readonly SidecarHost host = SidecarHost.Start(0, new[] { "alice", "bob" });
    /// <summary>
    /// Every client a test starts is kept here, so DisposeAsync can stop it.
    /// </summary>
    readonly List<SidecarClient> started = new List<SidecarClient>();

    public Task InitializeAsync() => Task.CompletedTask;

    public async Task DisposeAsync()
    {
        // Clients that are no longer connected are skipped.
        foreach (var client in started.Where(c => c.IsConnected))
            client.Stop();
        // Kills every call still open on the host, ending any streams the tests left.
        await host.StopAsync();
    }

    /// <summary>
    /// Checks the condition before each 20 ms sleep, so a condition that already holds returns at
    /// once; after 5 seconds the test fails with "timed out waiting for" plus the given text.
    /// </summary>
    static void WaitUntil(Func<bool> condition, string what)
    {
        var waited = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(waited.Elapsed < TimeSpan.FromSeconds(5), "timed out waiting for " + what);
            Thread.Sleep(20);
        }
    }

    /// <summary>A started client of the agent at index, once its first heartbeat is in.</summary>
    SidecarClient Connect(int index)
    {
        var client = new SidecarClient(host.Addresses[index]);
        client.Start();
        started.Add(client);
        // The stub marks the agent present before it writes the first heartbeat, so once this
        // returns the agent already counts as present.
        WaitUntil(() => client.IsConnected, "the first heartbeat");
        return client;
    }

    [Fact]
    public async Task StartRaisesConnectedWithTheIdsOfTheFirstHeartbeat()
    {
        var client = new SidecarClient(host.Addresses[0]);
        var connected = new TaskCompletionSource<(string, string, Exception)>();
        // Records the ids, then throws, to check that a failing ConnectedHandler is tolerated.
        client.ConnectedHandler = (environmentId, agentId, error) =>
        {
            connected.TrySetResult((environmentId, agentId, error));
            throw new InvalidOperationException("the host's handler fails");
        };
        var disconnected = new TaskCompletionSource<Exception>();
        client.DisconnectedHandler = (environmentId, agentId, error) => disconnected.TrySetResult(error);
        client.Start();
        started.Add(client);

        // The environment id must match the shared state's Id, and the agent id must be the one
        // served at alice's address; the error is null on success.
        Assert.Equal((host.Shared.Id, "alice", (Exception)null), await connected.Task.WaitAsync(TimeSpan.FromSeconds(5)));
        Assert.True(client.IsConnected);
        Assert.Equal("alice", client.AgentId);

        // The heartbeats are still read after the handler failed, so Stop ends them with a disconnect.
        client.Stop();
        // Stop reports an RpcException as its disconnect error, not null.
        Assert.IsType<Grpc.Core.RpcException>(await disconnected.Task.WaitAsync(TimeSpan.FromSeconds(5)));
        Assert.False(client.IsConnected);
    }

    [Fact]
    public async Task ACertificateAndTokenReachATlsSidecarAndAWrongTokenIsRefused()
    {
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=localhost", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        var names = new SubjectAlternativeNameBuilder();
        names.AddDnsName("localhost");
        names.AddIpAddress(IPAddress.Loopback);
        request.CertificateExtensions.Add(names.Build());
        using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddDays(1));
        string certificatePem = certificate.ExportCertificatePem();
        // A second host with one agent, serving TLS and requiring the header "authorization:
        // Bearer s3cret".
        var secure = SidecarHost.Start(0, new[] { "alice" }, certificatePem, rsa.ExportPkcs8PrivateKeyPem(), "s3cret");
        try
        {
            var client = new SidecarClient(secure.Addresses[0], certificatePem, "s3cret");
            // Storage calls work without Start; store returns true when the call succeeds.
            Assert.True(client.Storage.store("k", "v"));
            Assert.Equal("v", client.Storage.retrieve("k"));

            // With the wrong token the interceptor refuses the call as Unauthenticated, and store
            // gives false; the retrieve that follows shows the value unchanged.
            Assert.False(new SidecarClient(secure.Addresses[0], certificatePem, "wrong").Storage.store("k", "w"));
            Assert.Equal("v", client.Storage.retrieve("k"));
        }
        finally
        {
            // DisposeAsync stops only the shared host, so this one is stopped here even when an
            // assertion fails.
            await secure.StopAsync();
        }
    }

    [Fact]
    public async Task StopAndAnUnreachableSidecarRaiseDisconnected()
    {
        var client = Connect(0);
        var errors = new ConcurrentQueue<Exception>();
        // Set after Connect, so only the disconnect that Stop causes is counted.
        client.DisconnectedHandler = (environmentId, agentId, error) => errors.Enqueue(error);
        client.Stop();
        WaitUntil(() => errors.Count == 1, "the disconnect after Stop");
        Assert.False(client.IsConnected);

        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        // Binding port 0 and then releasing it yields a port where nothing listens.
        int freePort = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        var unreachable = new SidecarClient("127.0.0.1:" + freePort);
        var disconnected = new TaskCompletionSource<Exception>();
        unreachable.DisconnectedHandler = (environmentId, agentId, error) => disconnected.TrySetResult(error);
        unreachable.Start();
        // A sidecar that cannot be reached still raises DisconnectedHandler with a non-null error,
        // and IsConnected never becomes true.
        Assert.NotNull(await disconnected.Task.WaitAsync(TimeSpan.FromSeconds(5)));
        Assert.False(unreachable.IsConnected);
    }

    [Fact]
    public void BroadcastAndDirectMessagesReachTheSubscriptionsOfTheirType()
    {
        SidecarClient alice = Connect(0), bob = Connect(1);
        var broadcasts = new ConcurrentQueue<string[]>();
        var privates = new ConcurrentQueue<string[]>();
        bob.Messaging.subscribe(MessagingService.MessagingEventType.Broadcast, (environmentId, senderId, timestamp, messageId, type, payload) =>
            broadcasts.Enqueue(new[] { environmentId, senderId, timestamp, messageId, type, payload }));
        // Records the message and throws; the second direct message still arriving shows that the
        // stream keeps being read.
        bob.Messaging.subscribe(MessagingService.MessagingEventType.Private, (environmentId, senderId, timestamp, messageId, type, payload) =>
        {
            privates.Enqueue(new[] { senderId, type, payload });
            throw new InvalidOperationException("the host's handler fails");
        });
        // Messages sent before both subscriptions are in the shared list would be lost.
        WaitUntil(() => host.Shared.MessageSubscriptions.Count == 2, "the subscriptions");

        // The broadcast skips alice's own subscriptions; bob's Private subscription does not get
        // it, because Wants checks the type.
        Assert.True(alice.Messaging.sendBroadcastMessage("greeting", "hello all"));
        Assert.True(alice.Messaging.sendDirectMessage("bob", "greeting", "hello bob"));
        Assert.True(alice.Messaging.sendDirectMessage("bob", "greeting", "hello again"));
        // An unknown receiver makes the sidecar answer NotFound, which sendDirectMessage reports
        // as false.
        Assert.False(alice.Messaging.sendDirectMessage("nobody", "greeting", "hello?"));

        // Expected: one broadcast and two private messages.
        WaitUntil(() => broadcasts.Count == 1 && privates.Count == 2, "the messages");
        var broadcast = broadcasts.Single();
        // The environment id and the sender come first, then the timestamp and the message id,
        // which are generated per message, then the type and the payload.
        Assert.Equal(new[] { host.Shared.Id, "alice" }, broadcast.Take(2));
        Assert.False(string.IsNullOrEmpty(broadcast[2]), "timestamp");
        Assert.False(string.IsNullOrEmpty(broadcast[3]), "message id");
        Assert.Equal(new[] { "greeting", "hello all" }, broadcast.Skip(4));
        // The two messages keep their sending order, because each subscription has its own queue
        // and its stream gets one write at a time.
        Assert.Equal(new[] { new[] { "alice", "greeting", "hello bob" }, new[] { "alice", "greeting", "hello again" } }, privates);
    }

    [Fact]
    public void PresenceSeesAnotherAgentArriveAndDepart()
    {
        var alice = Connect(0);
        var events = new ConcurrentQueue<(PresenceService.PresenceEventType, string)>();
        alice.Presence.subscribe(PresenceService.PresenceEventType.All, (type, agentId) =>
        {
            events.Enqueue((type, agentId));
            throw new InvalidOperationException("the host's handler fails");
        });
        // Bob's arrival would go unseen if it were published before this subscription is in the
        // list.
        WaitUntil(() => host.Shared.PresenceSubscriptions.Count == 1, "the subscription");

        var bob = Connect(1);
        // The list leaves out the caller, so only bob is there.
        Assert.Equal(new[] { "bob" }, alice.Presence.getActiveAgents());
        // Ends bob's only heartbeat; his count drops to zero, which publishes the departure.
        bob.Stop();
        WaitUntil(() => events.Count == 2, "the arrival and the departure");
        // Alice's own events never reach her subscription, because the filter excludes the
        // subscribing agent.
        Assert.Equal(new[] { (PresenceService.PresenceEventType.Arrival, "bob"), (PresenceService.PresenceEventType.Departure, "bob") }, events);
    }

    [Fact]
    public void SharedKeysAndKeysOfOneAgentAreKeptApart()
    {
        SidecarClient alice = Connect(0), bob = Connect(1);
        Assert.True(alice.Storage.store("color", "blue"));
        // The same name with agent "alice" is a separate key from the shared "color".
        Assert.True(alice.Storage.store("color", "red", "alice"));

        Assert.Equal("blue", bob.Storage.retrieve("color"));
        Assert.Equal("red", bob.Storage.retrieve("color", "alice"));
        // With no agent only shared keys are listed; with an agent only that agent's keys are
        // listed, and bob has none.
        Assert.Equal(new[] { "color" }, bob.Storage.retrieveAllKeys());
        Assert.Equal(new[] { "color" }, bob.Storage.retrieveAllKeys("alice"));
        Assert.Empty(bob.Storage.retrieveAllKeys("bob"));

        Assert.True(bob.Storage.remove("color"));
        // A missing key is retrieved as an empty string, not as an error.
        Assert.Equal("", alice.Storage.retrieve("color"));
        Assert.Equal("red", alice.Storage.retrieve("color", "alice"));
        // Removing a key that is gone returns false, from the sidecar's NotFound.
        Assert.False(alice.Storage.remove("color"));
    }

    [Fact]
    public void StorageSubscriptionsSeeTheEventsOfTheirKeyAndType()
    {
        var alice = Connect(0);
        var all = new ConcurrentQueue<(string, string, StorageService.StorageEventType)>();
        var writes = new ConcurrentQueue<(string, string, StorageService.StorageEventType)>();
        alice.Storage.SubscribeToStorage(StorageService.StorageEventType.All, "color", (agentId, key, value, type) =>
        {
            all.Enqueue((key, value, type));
            // Throws after recording; this subscription must still get all three events.
            throw new InvalidOperationException("the host's handler fails");
        });
        alice.Storage.SubscribeToStorage(StorageService.StorageEventType.Write, "color", (agentId, key, value, type) => writes.Enqueue((key, value, type)));
        WaitUntil(() => host.Shared.StorageSubscriptions.Count == 2, "the subscriptions");

        // Not delivered: storage subscriptions match their exact key.
        alice.Storage.store("size", "large");
        alice.Storage.store("color", "blue");
        alice.Storage.remove("color");
        alice.Storage.store("color", "red");

        WaitUntil(() => all.Count == 3 && writes.Count == 2, "the events");
        // The Remove event carries an empty value, because only the key is published with it.
        Assert.Equal(new[] { ("color", "blue", StorageService.StorageEventType.Write), ("color", "", StorageService.StorageEventType.Remove), ("color", "red", StorageService.StorageEventType.Write) }, all);
        Assert.Equal(new[] { ("color", "blue", StorageService.StorageEventType.Write), ("color", "red", StorageService.StorageEventType.Write) }, writes);

        alice.Stop();
        // Stop also ends alice's storage streams; the host removes each subscription when its call
        // ends.
        WaitUntil(() => host.Shared.StorageSubscriptions.Count == 0, "Stop to end the subscriptions");
    }
}
