/*
 * Opens one gRPC channel to the sidecar address and gives it to four service wrappers:
 * environment, messaging, presence and storage. The environment service stays private and is
 * reached only through connection state, agent id, the handler setters, Start and Stop. Stop tears
 * things down in a set order: it ends each subscription service's streams, then disconnects, then
 * shuts the channel down.
 */
using System;
using Grpc.Core;
using Com.Renrinor.Agent;

namespace StreamingAgentPlugin
{
    public class SidecarClient
    {
        private Channel channel;

        /// <summary>
        /// Signature shared by the connect and disconnect callbacks, which hand their values to the
        /// environment service.
        /// </summary>
        public delegate void AgentConnectionStateChangeHandler(String agentEnvironment, String agent, Exception e);

        private EnvironmentService Environment { get; set; }
        public MessagingService Messaging { get; private set; }
        public PresenceService Presence { get; private set; }
        public StorageService Storage { get; private set; }

        public Boolean IsConnected => Environment.IsConnected;
        public String AgentId => Environment.AgentId;
        /// <summary>
        /// Write-only: the handler lives on the environment service, so nothing is kept here to
        /// read back.
        /// </summary>
        public AgentConnectionStateChangeHandler ConnectedHandler { set => Environment.ConnectedHandler = value; }
        public AgentConnectionStateChangeHandler DisconnectedHandler { set => Environment.DisconnectedHandler = value; }

        public SidecarClient(string sidecarAddress) : this(sidecarAddress, null, null) { }
        public SidecarClient(string sidecarAddress, String sslCertificate, String token)
        {
            // Without a certificate the channel is plaintext, and any token is ignored because it
            // is only used inside the certificate branch.
            var channelCredentials = ChannelCredentials.Insecure;
            if (sslCertificate != null)
            {
                CallCredentials callCredentials = null;
                // A null or empty token leaves no call credentials, so no authorization header is
                // built.
                if(!String.IsNullOrEmpty(token))
                    callCredentials = CallCredentials.FromInterceptor((context, metadata) =>
                    {
                        // Runs on every call on the channel and adds the token as a bearer header.
                        metadata.Add("authorization", $"Bearer {token}");
                        return System.Threading.Tasks.Task.CompletedTask;
                    });
                
                channelCredentials = ChannelCredentials.Create(new SslCredentials(sslCertificate), callCredentials);
            }
            
            // All four services share this channel, so shutting it down in Stop affects every one
            // of them.
            channel = new Channel(sidecarAddress, channelCredentials);
            Environment = new EnvironmentService(channel);
            Messaging = new MessagingService(channel);
            Presence = new PresenceService(channel);
            Storage = new StorageService(channel);
        }

        public void Start()
        {
            Environment.connect();
        }

        public void Stop()
        {
            // Streams are disposed while the channel is still open, before disconnect and
            // shutdown.
            Messaging.unsubscribeAll();
            Presence.unsubscribeAll();
            Storage.unsubscribeAll();
            Environment.disconnect();
            channel.ShutdownAsync();
        }
    }
}
