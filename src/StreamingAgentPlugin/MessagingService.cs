/*
 * Sends messages through the sidecar's messaging service and delivers incoming ones to caller
 * handlers. Both send methods build a Message with composeMessage and make one blocking call. They
 * turn an RpcException into a false return instead of throwing. Each subscribe call opens its own
 * server stream and reads it in the background. Every incoming message is flattened into six
 * strings for the handler, and each stream is kept in activeStreams until unsubscribeAll disposes
 * them together. Subscribing twice opens two independent streams.
 */
using Com.Renrinor.Agent;
using Grpc.Core;
using Grpc.Core.Utils;
using System.Collections.Generic;

namespace StreamingAgentPlugin
{
    public class MessagingService
    {
        /// <summary>
        /// All six arguments are non-null; any field missing from the incoming message arrives as
        /// an empty string.
        /// </summary>
        public delegate void MessageReceivedHandler(string agentEnvironmentId, string senderId, string timestamp, string messageId, string messageType, string messagePayload);

        public enum MessagingEventType
        {
            All,
            Private,
            Broadcast
        }

        private readonly Messaging.MessagingClient messagingClient;
        /// <summary>
        /// Collects every stream opened by subscribe so unsubscribeAll can cancel them.
        /// </summary>
        private List<AsyncServerStreamingCall<IncomingMessage>> activeStreams = new List<AsyncServerStreamingCall<IncomingMessage>>();

        internal MessagingService(Grpc.Core.Channel grpcChannel)
        {
            messagingClient = new Messaging.MessagingClient(grpcChannel);
        }

        /// <summary>
        /// Returns true once the sidecar accepts the broadcast and false on RpcException; any other
        /// exception propagates to the caller.
        /// </summary>
        public bool sendBroadcastMessage(string messageType, string messagePayload)
        {
            BroadcastMessage broadcastMessage = new BroadcastMessage();
            broadcastMessage.Message = composeMessage(messageType, messagePayload);
            try
            {
                messagingClient.SendBroadcastMessage(broadcastMessage);
                return true;
            }
            catch (RpcException)
            {
                return false;
            }

        }

        /// <summary>
        /// agentId is wrapped in an Agent and set as the Receiver; failures are reported the same
        /// way as in sendBroadcastMessage.
        /// </summary>
        public bool sendDirectMessage(string agentId, string messageType, string messagePayload)
        {
            Agent receiver = new Agent();
            receiver.Id = agentId;
            PrivateMessage privateMessage = new PrivateMessage();
            privateMessage.Message = composeMessage(messageType, messagePayload);
            privateMessage.Receiver = receiver;

            try
            {
                messagingClient.SendDirectMessage(privateMessage);
                return true;
            }
            catch (RpcException)
            {
                return false;
            }
        }

        private Message composeMessage(string messageType, string messagePayload)
        {
            Message message = new Message();
            message.Payload = messagePayload;
            message.Type = messageType;

            return message;
        }

        /// <summary>
        /// The public enum keeps callers off the protobuf type; this method only maps it and
        /// delegates to the private overload.
        /// </summary>
        public void subscribe(MessagingEventType type, MessageReceivedHandler handler)
        {
            switch (type) 
            {
                case MessagingEventType.Broadcast:
                    subscribe(MessagingSubscription.Types.SubscriptionType.Broadcast, handler);
                    break;
                case MessagingEventType.Private:
                    subscribe(MessagingSubscription.Types.SubscriptionType.Private, handler);
                    break;
                // Any value other than Broadcast or Private, including an undefined cast value,
                // subscribes to All.
                default:
                    subscribe(MessagingSubscription.Types.SubscriptionType.All, handler);
                    break;
            }
        }

        /// <summary>
        /// Disposing each stream cancels its call and ends its read loop. Clearing the list
        /// afterwards means a later subscribe starts from an empty set.
        /// </summary>
        public void unsubscribeAll()
        {
            foreach (var stream in activeStreams)
            {
                stream.Dispose();
            }

            activeStreams.Clear();
        }

        private void subscribe(MessagingSubscription.Types.SubscriptionType subscriptionType, MessageReceivedHandler handler)
        {
            MessagingSubscription subscription = new MessagingSubscription(); 
            subscription.Type = subscriptionType;

            var stream = messagingClient.Subscribe(subscription);

            // The task is discarded, so subscribe returns at once while this loop runs until the
            // stream ends or is disposed.
            _ = stream.ResponseStream.ForEachAsync((incomingMessage) =>
            {
                string agentEnvironmentId = incomingMessage?.AgentEnvironmentId ?? "";
                string senderId = incomingMessage?.Sender?.Id ?? "";
                string timestamp = incomingMessage?.Timestamp ?? "";
                string messageId = incomingMessage?.MessageId ?? "";
                string messageType = incomingMessage?.Message?.Type ?? "";
                string messagePayload = incomingMessage?.Message?.Payload ?? "";

                try
                {
                    handler(agentEnvironmentId, senderId, timestamp, messageId, messageType, messagePayload);
                }
                catch (System.Exception)
                {
                    // A handler that throws loses only this message; the read loop goes on.
                }
                return System.Threading.Tasks.Task.CompletedTask;
            });

            // The stream is added after its read loop has started, so messages can reach the
            // handler before it appears in the list.
            activeStreams.Add(stream);
        }
    }
}
