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
    /// 示例：服务端广播，客户端订阅，各在自己的进程
    /// </summary>
    public class Program
    {
        /// <summary>
        /// 注册TCP通道：只对本机公布地址，服务端可反序列化委托
        /// </summary>
        public static TcpChannel RegisterChannel(int port)
        {
            IDictionary props = new Hashtable();
            props["port"] = port;
            props["machineName"] = "localhost";
            BinaryServerFormatterSinkProvider provider = new BinaryServerFormatterSinkProvider();
            provider.TypeFilterLevel = TypeFilterLevel.Full;
            TcpChannel channel = new TcpChannel(props, new BinaryClientFormatterSinkProvider(), provider);
            ChannelServices.RegisterChannel(channel, false);
            return channel;
        }

        /// <summary>
        /// server 端口：广播输入的每一行；client 地址：打印收到的信息，输入一行后退订
        /// </summary>
        public static void Main(string[] args)
        {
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
                RegisterChannel(0);
                IBroadCast watch = (IBroadCast)Activator.GetObject(typeof(IBroadCast), args[1]);
                EventWrapper wrapper = new EventWrapper();
                wrapper.LocalBroadCastEvent += Console.WriteLine;
                watch.BroadCastEvent += wrapper.BroadCasting;
                Console.ReadLine();
                watch.BroadCastEvent -= wrapper.BroadCasting;
            }
        }
    }
}
