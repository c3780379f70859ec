/*
 * Runs a loopback remoting demo. In server mode, one BroadCastObj is published under the URI
 * BroadCastMessage and each console line is broadcast. In client mode, an EventWrapper is
 * subscribed to a proxy for that URI until Enter is pressed. Both modes first call
 * RegisterChannel, which the tests also reuse.
 */
using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;

using Wayfarer.BroadCast.Common;
using Wayfarer.BroadCast.RemoteObject;

namespace Wayfarer.BroadCast.Example
{
    /// <summary>
    /// 示例：服务端广播，客户端订阅
    /// </summary>
    public class Program
    {
        /// <summary>
        /// 注册TCP通道：只用本机地址，服务端可反序列化委托
        /// </summary>
        public static IChannelReceiver RegisterChannel(int port)
        {
            IDictionary props = new Hashtable { { "port", port }, { "bindTo", "127.0.0.1" }, { "machineName", "localhost" } };
            // TypeFilterLevel.Full lets incoming calls carry delegates, which subscribing to the
            // remote event needs.
            TcpChannel channel = new TcpChannel(props, null, new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full });
            ChannelServices.RegisterChannel(channel, false);
            return channel;
        }

        /// <summary>
        /// server 端口：广播每一行输入；client 地址：打印广播，回车后退订
        /// </summary>
        public static void Main(string[] args)
        {
            // With no arguments args[0] throws; any first argument other than server runs the
            // client branch.
            if (args[0] == "server")
            {
                RegisterChannel(int.Parse(args[1]));
                BroadCastObj obj = new BroadCastObj();
                RemotingServices.Marshal(obj, "BroadCastMessage");
                string line;
                while ((line = Console.ReadLine()) != null)
                    obj.BroadCastingInfo(line);
            }
            else
            {
                // Port 0 lets the OS pick a free port; the client still needs a listening channel
                // so the server can call back into it.
                RegisterChannel(0);
                IBroadCast proxy = (IBroadCast)Activator.GetObject(typeof(IBroadCast), args[1]);
                EventWrapper wrapper = new EventWrapper();
                wrapper.LocalBroadCastEvent += Console.WriteLine;
                proxy.BroadCastEvent += wrapper.BroadCasting;
                Console.ReadLine();
                proxy.BroadCastEvent -= wrapper.BroadCasting;
            }
        }
    }
}
