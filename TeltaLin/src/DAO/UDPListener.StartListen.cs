/*
 * Receives UDP datagrams on a port and passes each one, decoded as ASCII, to DataReceived
 * subscribers along with the sender's address and port. Status and failures go out through
 * StateEvent and ErrorEvent. StartListen binds and then blocks in a receive loop on the calling
 * thread. Disconnect, called from elsewhere, closes the client, which ends that blocking receive.
 */
using System;
using System.Net.Sockets;
using System.Net;
using System.Text;
using System.Linq;

namespace TeltaLin.DAO
{
    partial class UDPListener
    {
        private const int BYTES_TO_READ = 255;

        private UdpClient client = new UdpClient();
        private int _port;
        private bool _stopped = false;
        private byte[] byReadBuffer = new byte[BYTES_TO_READ];
        public event DataReceivedDelegate DataReceived;
        public event StateEventDelegate StateEvent;
        public event ErrorEventDelegate ErrorEvent;

        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public bool Stopped
        {
            get { return _stopped; }
            set { _stopped = value; }
        }

        public delegate void DataReceivedDelegate(string data, string remotehost, int remoteport);
        public delegate void StateEventDelegate(string msg);
        public delegate void ErrorEventDelegate(string msg);
        public void StartListen(int port)
        {
            _port = port;
            string returndata = "";
            // IPAddress.Any binds every local interface; the same variable is later passed by ref
            // to Receive, which overwrites it with each sender's endpoint.
            IPEndPoint RemoteIpEndPoint = new IPEndPoint(IPAddress.Any, _port);

            try
            {
                // If the port is already taken, binding throws and the method returns before
                // entering the loop.
                client.Client.Bind(RemoteIpEndPoint);
            }
            catch (Exception ex)
            {
                _stopped = true;
                ErrorEvent(String.Format("Listening stopped because of error: {0}", ex.Message));
                return;
            }
            StateEvent(String.Format("Listening at {0}", RemoteIpEndPoint.ToString()));

            // The flag is only checked between datagrams, so setting Stopped alone does not
            // interrupt a Receive that is already waiting.
            while (!_stopped)
            {
                try
                {//接受到的数据在走数据循环
                    byte[] received = client.Receive(ref RemoteIpEndPoint);

                    // ASCII decoding turns any byte above 127 into '?'.
                    returndata = System.Text.Encoding.ASCII.GetString(received);

                } //end of try	

                catch (Exception ex)
                {
                    // Closing the client in Disconnect also lands here, so a normal shutdown is
                    // reported through ErrorEvent.
                    _stopped = true;
                    ErrorEvent(String.Format("Listening stopped because of error: {0}", ex.Message));
                    return;
                }

                // A zero-length datagram decodes to an empty string and raises no event.
                if (returndata != "")
                {
                    DataReceived(returndata, RemoteIpEndPoint.Address.ToString(), RemoteIpEndPoint.Port);
                }

            }//end of while

        }//end of start function receive data

        public void Disconnect()
        {

            StateEvent(String.Format("trying to disconnect udpclient"));

            // Connected is true only after a Connect call, which StartListen never makes.
            if (client.Client.Connected)
            {
                try
                {
                    client.Client.Disconnect(true);
                    client.Close();
                    StateEvent(String.Format("udpclient disconnected"));
                }
                catch (Exception)
                {
                }

            }
            else
                // A listener is bound but never connected; closing it frees the port and ends the
                // Receive that blocks StartListen.
                client.Close();

        }

    }
}
