namespace Wayfarer.BroadCast.Common
{
    /// <summary>
    /// 同一机器广播事件接口
    /// </summary>
    /// <remarks>  
    /// 发布者：发布对象。  
    /// 订阅者：将订阅者的方法添加到发布者的事件列表中。  
    /// </remarks>
    public interface IBroadCast
    {
        /// <summary>
        /// 广播事件
        /// </summary>
        event BroadCastEventHandler BroadCastEvent;

        /// <summary>
        /// 广播
        /// </summary>
        void BroadCastingInfo(string info);
    }
}
