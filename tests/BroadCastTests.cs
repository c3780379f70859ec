/*
 * Checks BroadCastObj over a real loopback channel: broadcasts reach each subscriber,
 * unsubscribing stops delivery, and having no subscriber is no error.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;

using Wayfarer.BroadCast.Common;
using Wayfarer.BroadCast.Example;
using Wayfarer.BroadCast.RemoteObject;
using Xunit;

namespace Wayfarer.BroadCast.Tests
{
    /// <summary>
    /// 广播、转发与退订的测试
    /// </summary>
    public class BroadCastTests
    {
        [Fact]
        public void BroadcastReachesEverySubscriberUntilItUnsubscribes()
        {
            string url = Program.RegisterChannel(0).GetUrlsForUri("BroadCastMessage")[0];
            BroadCastObj obj = new BroadCastObj();
            RemotingServices.Marshal(obj, "BroadCastMessage");
            // No object is marshaled at the Gone URI, so calling this subscriber fails; the
            // assertions below only hold if that failure does not stop delivery to the other
            // subscribers.
            obj.BroadCastEvent += ((EventWrapper)Activator.GetObject(typeof(EventWrapper), url + "Gone")).BroadCasting;
            IBroadCast proxy = (IBroadCast)Activator.GetObject(typeof(IBroadCast), url);
            List<string> first = new List<string>(), second = new List<string>();
            EventWrapper one = new EventWrapper(), two = new EventWrapper();
            one.LocalBroadCastEvent += first.Add;
            two.LocalBroadCastEvent += second.Add;
            // Both subscriptions run concurrently and both must be kept, since each list is
            // asserted to receive a.
            System.Threading.Tasks.Parallel.Invoke(() => proxy.BroadCastEvent += one.BroadCasting, () => proxy.BroadCastEvent += two.BroadCasting);
            proxy.BroadCastingInfo("a");
            proxy.BroadCastEvent -= one.BroadCasting;
            proxy.BroadCastingInfo("b");
            Assert.Equal(new[] { "a" }, first);
            Assert.Equal(new[] { "a", "b" }, second);
        }

        [Fact]
        public void NoSubscriberIsNoError()
        {
            // Neither call should throw when nothing is subscribed.
            new BroadCastObj().BroadCastingInfo("a");
            new EventWrapper().BroadCasting("a");
        }
    }
}
