/*
 * Owns one UDP socket per local IPv4 address and runs a blocking receive loop on each in parallel,
 * handing parsed discovery messages to the subclass's ProcessMessage. Sends go out from every
 * socket, so a broadcast leaves through each interface. SetUpUDPClients must run before
 * runMessageLoop or SendMessage, and StopMessageLoop ends the loops by clearing the flag and
 * closing the sockets.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Panther.Core.DeviceDiscovery
{
    public abstract class DeviceEndpointBase
    {
        private List<UdpClient> udpClients = new List<UdpClient>();

        /// <summary>
        /// Always replaced by the constructor argument before SetUpUDPClients runs.
        /// </summary>
        private int _udpPort = DeviceDiscoveryManager.PORT;
        protected abstract void ProcessMessage(UdpDiscoveryMessage msgReceived, IPEndPoint senderIPEndPoint);

        private bool _isRunning = true;

        protected DeviceEndpointBase(int udpPort)
        {
            _udpPort = udpPort;
            SetUpUDPClients();
        }

        public void SetUpUDPClients()
        {
            try
            {
                // A new list, so a message loop still ending keeps the (closed) sockets it had.
                udpClients = new List<UdpClient>();
                // Addresses come from resolving the machine's own host name, and only IPv4 ones
                // get a socket; any failure, such as a port already in use, stops setup and keeps
                // whatever sockets were opened so far.
                string me = Dns.GetHostName();
                IPHostEntry enteries = Dns.GetHostEntry(me);

                foreach (IPAddress address in enteries.AddressList)
                {
                    if (address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        IPEndPoint endPoint = new IPEndPoint(address, _udpPort);
                        udpClients.Add(new UdpClient(endPoint));
                    }
                }
            }
            catch { }
        }

        public void runMessageLoop()
        {
            IPEndPoint senderIPEndPoint = new IPEndPoint(IPAddress.Any, 0);
            _isRunning = true;
            // Blocks the calling thread until every per-socket loop has ended; with an empty
            // socket list it returns at once.
            Parallel.ForEach(udpClients, udpClient =>//in this way, it listens on all local addresses
            {
                while (_isRunning)
                {
                    try
                    {
                        IPEndPoint localSenderIPEndPoint;
                        UdpDiscoveryMessage msgReceived = ReceiveMessage(udpClient, out localSenderIPEndPoint);
                        // Unparseable packets come back as null and are dropped.
                        if (msgReceived != null) ProcessMessage(msgReceived, localSenderIPEndPoint);
                    }
                    catch (ObjectDisposedException)
                    {
                        // Ends this socket's loop once the socket is closed; other errors are
                        // swallowed, and the loop goes on while _isRunning stays true.
                        break;
                    }
                    catch (Exception)
                    {
                    }
                }
            });
        }

        public void StopMessageLoop()
        {
            _isRunning = false;

            foreach (UdpClient client in udpClients)
                client.Close();
        }

        private UdpDiscoveryMessage ReceiveMessage(UdpClient udpClient, out IPEndPoint senderIPEndPoint)
        {
            senderIPEndPoint = new IPEndPoint(IPAddress.Any, 0);
            // Blocks until a datagram arrives and fills in the sender's address; socket errors
            // propagate to the loop.
            byte[] message = udpClient.Receive(ref senderIPEndPoint);
            try
            {
                return UdpDiscoveryMessageFactory.Create(message);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void SendMessage(UdpDiscoveryMessage message, IPEndPoint recipient)
        {
            // Serialized once for all sockets; the flag given to ToByteArray is true only for
            // CONFIGURE.
            var sendBytes = message.ToByteArray(message.Command == UdpDiscoveryMessage.CommandCode.CONFIGURE);
            Parallel.ForEach(udpClients, udpClient =>
                {
                    try
                    {
                        // A failed send on one interface is ignored so the others still go out;
                        // the call returns after every send has been tried.
                        udpClient.Send(sendBytes, sendBytes.Length, recipient);
                    }
                    catch (Exception)
                    {
                    }
                });
        }
    }
}
