/*
 * A message's channel; its template's extra properties hold settings such as the tests'
 * WechatAppId.
 */
namespace IxvoLio.Abp.Message;

public class MessageChannel
{
    public MessageTemplate Template { get; set; }
}
