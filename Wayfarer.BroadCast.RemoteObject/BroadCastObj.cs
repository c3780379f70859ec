/*
 * Remote broadcaster: clients subscribe handlers to its event, and BroadCastingInfo calls each
 * handler in turn with the message. A handler that throws is unsubscribed so the rest still
 * receive it.
 */
using System;

using Wayfarer.BroadCast.Common;

namespace Wayfarer.BroadCast.RemoteObject
{
    /// <summary>
    /// 【服务端的远程对象,即广播者】
    /// </summary>
    public class BroadCastObj : MarshalByRefObject,IBroadCast
    {
        /// <summary>
        /// 广播事件
        /// </summary>
        private BroadCastEventHandler broadCastEvent;
        public event BroadCastEventHandler BroadCastEvent
        {
            add
            {
                // Locking serializes add and remove so concurrent subscriptions don't lose
                // delegate updates.
                lock (this)
                {
                    broadCastEvent += value;
                }
            }
            remove
            {
                lock (this)
                {
                    broadCastEvent -= value;
                }
            }
        }

        /// <summary>
        /// 发出广播
        /// </summary>
        public void BroadCastingInfo(string info)
        {
            // Looping over the invocation list lets each handler fail on its own.
            if (broadCastEvent != null)
                foreach (BroadCastEventHandler handler in broadCastEvent.GetInvocationList())
                    try
                    {
                        handler(info);
                    }
                    catch
                    {
                        // The loop is unaffected, since GetInvocationList returned a separate
                        // array.
                        BroadCastEvent -= handler;
                    }
        }

        /// <summary>
        /// 对象不会被释放,被激活 
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // A null lease means the remoting runtime never expires this object.
            return null;
        }
    }
}
