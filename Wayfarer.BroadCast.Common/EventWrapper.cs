/*
 * Wraps a single string event so a message passed to BroadCasting reaches every handler subscribed
 * to LocalBroadCastEvent, and disables lease expiry so the remote instance stays reachable.
 */
using System;

namespace Wayfarer.BroadCast.Common
{
    /// <summary>  
    /// 委托：对事件扩充  
    /// </summary>  
    public delegate void BroadCastEventHandler(string info);

    /// <summary>  
    /// 修饰委托，方便跨进程访问  
    /// </summary>  
    /// <remarks>为什么不直接使用委托，委托不能跨AppDomain访问。  
    /// MarshalByRefObject:通过引用传递对象  
    /// </remarks>  
    public class EventWrapper : MarshalByRefObject
    {
        /// <summary>  
        /// 定义一个事件并设为共有  
        /// </summary>  
        public event BroadCastEventHandler LocalBroadCastEvent;

        /// <summary>  
        /// 该对象接受信息，并传递给所有订阅者  
        /// </summary>  
        public void BroadCasting(String message)
        {
            // Copying to a local keeps the null check and the call on the same list, even if a
            // handler unsubscribes in between.
            BroadCastEventHandler handler = LocalBroadCastEvent;
            // With no subscribers the message is silently dropped.
            if (handler != null)
            {
                handler(message);
            }
        }

        /// <summary>  
        /// 初始化生命周期服务  
        /// </summary>  
        public override object InitializeLifetimeService()
        {
            // A null lease means remoting never expires this object.
            return null;
        }
    }
}
