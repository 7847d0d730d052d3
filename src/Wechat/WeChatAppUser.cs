/*
 * Links a user id to the open id that user has under one app id.
 */
namespace IxvoLio.Abp.Wechat;

public class WeChatAppUser
{
    public Guid UserId { get; set; }

    public string AppId { get; set; }

    public string OpenId { get; set; }
}
