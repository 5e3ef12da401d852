/*
 * Lists the remote agents the sidecar reports as present and streams their arrivals and departures
 * to caller handlers. subscribe maps the public PresenceEventType to the protobuf type, opens a
 * server stream and reads it in the background. Each event is translated back to the public enum
 * before the handler is called. getActiveAgents makes one blocking call and returns the ids it
 * gets. Every stream is tracked so unsubscribeAll can cancel all of them at once.
 */
using Com.Renrinor.Agent;
using Grpc.Core;
using Grpc.Core.Utils;
using System.Collections.Generic;

namespace StreamingAgentPlugin
{
    public class PresenceService
    {
        /// <summary>
        /// The type argument is Arrival or Departure for those wire values; any other wire value
        /// reaches the handler as All.
        /// </summary>
        public delegate void PresenceEventHandler(PresenceEventType type, string agentId);

        public enum PresenceEventType {
            All,
            Arrival,
            Departure
        }

        /// <summary>
        /// Collects every stream opened by subscribeToPresence so unsubscribeAll can cancel them.
        /// </summary>
        private readonly List<AsyncServerStreamingCall<PresenceEvent>> activeStreams = new List<AsyncServerStreamingCall<PresenceEvent>>();

        private readonly Presence.PresenceClient presenceClient;


        internal PresenceService(Grpc.Core.Channel grpcChannel)
        {
            presenceClient = new Presence.PresenceClient(grpcChannel);
        }


        public void subscribe(PresenceEventType type, PresenceEventHandler handler)
        {
            PresenceEvent.Types.PresenceType presenceType;
            switch (type)
            {
                case PresenceEventType.Arrival:
                    presenceType = PresenceEvent.Types.PresenceType.Arrival;
                    break;
                case PresenceEventType.Departure:
                    presenceType = PresenceEvent.Types.PresenceType.Departure;
                    break;
                // Any value other than Arrival or Departure, including an undefined cast value,
                // subscribes to All.
                default:
                    presenceType = PresenceEvent.Types.PresenceType.All;
                    break;
            }
            subscribeToPresence(presenceType, handler);
        }

        /// <summary>
        /// Returns an empty list both when no agents are reported and when the call fails with
        /// RpcException, so callers cannot tell those cases apart.
        /// </summary>
        public List<string> getActiveAgents()
        {
            List<string> agentIds = new List<string>();
            try
            {
                var agentList = presenceClient.GetRemoteAgents(new GetRemoteAgentsRequest());
                // When agentList or Agents is null, the count is null, and comparing with null is
                // false, so the loop simply does not run.
                for (int i = 0; i < agentList?.Agents?.Count; i++)
                {
                    agentIds.Add(agentList.Agents[i].Id);
                }
            }
            catch (RpcException)
            {
            }

            return agentIds;
        }

        /// <summary>
        /// Disposing cancels each call and ends its read loop; the cleared list lets later
        /// subscriptions start fresh.
        /// </summary>
        public void unsubscribeAll()
        {
            foreach (var stream in activeStreams)
            {
                stream.Dispose();
            }

            activeStreams.Clear();
        }

        private void subscribeToPresence(PresenceEvent.Types.PresenceType type, PresenceEventHandler handler)
        {
            PresenceSubscription subscription = new PresenceSubscription();
            subscription.Type = type;
            var stream = presenceClient.Subscribe(subscription);

            // The task is discarded, so subscribe returns at once while events are read until the
            // stream ends or is disposed.
            _ = stream.ResponseStream.ForEachAsync((presenceEvent) =>
            {
                PresenceEventType eventType;
                switch (presenceEvent.Type)
                {
                    case PresenceEvent.Types.PresenceType.Arrival:
                        eventType = PresenceEventType.Arrival;
                        break;
                    case PresenceEvent.Types.PresenceType.Departure:
                        eventType = PresenceEventType.Departure;
                        break;
                    default:
                        eventType = PresenceEventType.All;
                        break;
                }

                try
                {
                    // A missing Agent gives an empty id rather than null.
                    handler(eventType, presenceEvent?.Agent?.Id ?? "");
                }
                catch (System.Exception)
                {
                    // A handler that throws loses only this event; the read loop goes on.
                }
                return System.Threading.Tasks.Task.CompletedTask;
            });

            // The stream is added after its read loop has started, so events can reach the handler
            // before it appears in the list.
            activeStreams.Add(stream);
        }
    }
}
