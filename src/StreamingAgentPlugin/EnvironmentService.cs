/*
 * Keeps a heartbeat stream open to the sidecar and tracks whether the agent is connected.
 * connect() opens the stream and reads it in the background. The first heartbeat records the agent
 * and environment ids, sets IsConnected and calls ConnectedHandler. When the read loop ends with
 * an RpcException, IsConnected is cleared and DisconnectedHandler is called. Both handlers should
 * be set before connect(), because the first heartbeat may arrive at any time after it.
 * disconnect() disposes the stream to end the call.
 */
using Com.Renrinor.Agent;
using Grpc.Core;
using Grpc.Core.Utils;
using System.Threading.Tasks;

namespace StreamingAgentPlugin
{
    public class EnvironmentService
    {
        private readonly Environment.EnvironmentClient environmentClient;
        /// <summary>
        /// Holds the single open heartbeat call that disconnect() disposes.
        /// </summary>
        private AsyncServerStreamingCall<HeartBeatResponse> stream;
        public bool IsConnected { get; private set; }
        public string AgentId { get; private set; }
        public string AgentEnvironmentId { get; private set; }

        internal SidecarClient.AgentConnectionStateChangeHandler ConnectedHandler { get; set; }
        internal SidecarClient.AgentConnectionStateChangeHandler DisconnectedHandler { get; set; }

        /// <summary>
        /// IsConnected stays false until the first heartbeat is read.
        /// </summary>
        internal EnvironmentService(Grpc.Core.Channel grpcChannel)
        {
            environmentClient = new Environment.EnvironmentClient(grpcChannel);
            IsConnected = false;
        }

        internal void connect()
        {
            HeartBeatRequest heartBeatRequest = new HeartBeatRequest();
            try
            {
                // Starting a streaming call usually does not throw; transport failures, a sidecar
                // that goes away and Stop() end the read loop below with an RpcException instead.
                stream = environmentClient.HeartBeat(heartBeatRequest);
                // The task is discarded so connect() returns at once; the read loop and its
                // continuation report state changes on their own.
                _ = stream.ResponseStream.ForEachAsync((response) =>
                {
                    // Only the first heartbeat changes state; later ones keep the loop alive. Once
                    // true, IsConnected only goes back to false in the continuation or the catch
                    // below.
                    if (!IsConnected) 
                    {
                        // A missing Agent or Environment gives an empty string, never null.
                        AgentId = response?.Agent?.Id ?? "";
                        AgentEnvironmentId = response?.Environment?.Id ?? "";
                        IsConnected = true;
                        if (ConnectedHandler != null)
                        {
                            try
                            {
                                ConnectedHandler(AgentEnvironmentId, AgentId, null);
                            }
                            catch (System.Exception)
                            {
                                // The heartbeats are still read, so a later disconnect is seen.
                            }
                        }
                    }
                    return Task.CompletedTask;
                }).ContinueWith((readLoop) =>
                {
                    // ForEachAsync faults with an AggregateException, so the RpcException is taken
                    // from InnerException. Normal completion or other exception types leave
                    // IsConnected as it is.
                    if (readLoop.Exception?.InnerException is RpcException e)
                    {
                        IsConnected = false;
                        DisconnectedHandler?.Invoke(AgentEnvironmentId, AgentId, e);
                    }
                });
            }
            catch (RpcException e)
            {
                IsConnected = false;
                if (DisconnectedHandler != null)
                {
                    DisconnectedHandler(AgentEnvironmentId, AgentId, e);
                }
            }
        }

        /// <summary>
        /// Disposing cancels the call, so the read loop ends with an RpcException and the
        /// continuation in connect() reports the disconnect.
        /// </summary>
        public bool disconnect()
        {
            try
            {
                stream.Dispose();
                return true;
            }
            catch (RpcException)
            {
                return false;
            }
        }

    }
}
