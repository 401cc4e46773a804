namespace Jalrano.AdminApplication.Extensions;

public static class RedisMessageQueueKey
{
    /// <summary>
    /// 微信支付回调通知
    /// </summary>
    public const string WeChatPayNotice = "WeChatPayNoticeQueue";
    /// <summary>
    /// 发送小程序微信订单消息通知
    /// </summary>
    public const string SendWxTemplateMessage = "SendWxTemplateMessage";
    /// <summary>
    /// 代理成为分销商已经购买商品
    /// </summary>
    public const string OrderAgentOrDistribution = "OrderAgentOrDistributionQueue";
    /// <summary>
    /// 订单完成后消息队列
    /// </summary>
    public const string OrderFinishCommand = "OrderFinishCommandQueue";
    /// <summary>
    /// 自动发货订单消息队列
    /// </summary>
    public const string OrderAutomaticDelivery = "OrderAutomaticDeliveryQueue";
    /// <summary>
    /// 订单打印
    /// </summary>
    public const string OrderPrint = "OrderPrintQueue";
    /// <summary>
    /// 售后成功给用户好评购物券
    /// </summary>
    public const string AfterSalesReview = "AfterSalesReview";
    /// <summary>
    /// 记录日志
    /// </summary>
    public const string LogingQueue = "LogingQueue";
    /// <summary>
    /// 发送短信验证码
    /// </summary>
    public const string SmsQueue = "SmsQueue";
    
    /// <summary>
    /// 升级会员
    /// </summary>
    public const string UserUpGrade = "UserUpGradeQueue";
}
