/*
 * Receives UDP datagrams on a background thread and passes each one, decoded as UTF-8, to the
 * static OnData callback with the sender's address and port. Run starts the thread, and
 * listenerThread binds the configured port and loops without end, reporting through OnState and
 * OnError. The callbacks run on the listener thread and may be left unset, since each is invoked
 * with a null check.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text.Json;
using System.Text;

using TeltaLin;
using TeltaLin.Models.Oper;

namespace TeltaLin.DAO;
public partial class UDPListener
{
    private static Thread threadListener;
    public static Action<string> OnState;
    public static Action<string, string, int> OnData;
    public static Action<string> OnError;

    public static void Run()
    {
        if (threadListener != null)
        {
            if (threadListener.ThreadState == System.Threading.ThreadState.Running)
            {
                threadListener.Interrupt();
                threadListener.Join();
                OnState?.Invoke("Stopped\n");
            }
        }

        threadListener = new Thread(listenerThread);
        threadListener.IsBackground = true;
        threadListener.Start();
    }
    private static void listenerThread()
    {
        int listenport = App.getConfig().listenPort;
        // A configured port of 0 counts as unset, so 8003 is used.
        if (listenport == 0) listenport = 8003;
        OnState?.Invoke($"Listen at {listenport}\n");
        UdpClient udpclient;

        try
        {
            udpclient = new UdpClient(listenport);

            while (true)
            {
                try
                {
                    var remoteep = new IPEndPoint(IPAddress.Any, listenport);
                    // Receive blocks until a datagram arrives, then overwrites remoteep with the
                    // sender.
                    var data = udpclient.Receive(ref remoteep);
                    var text = Encoding.UTF8.GetString(data);
                    OnData?.Invoke(text, remoteep.Address.ToString(), remoteep.Port);
                }
                catch (Exception ex)
                {
                    // A failed receive is reported and the loop waits for the next datagram, while
                    // a failed bind ends the thread.
                    OnError?.Invoke(ex.Message);
                }
            }
        }
        catch (Exception e)
        {
            OnError?.Invoke(e.Message);
            return;
        }
    }

}
