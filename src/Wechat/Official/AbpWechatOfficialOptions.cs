/*
 * Endpoint defaults to the public WeChat API host; Apps maps each app id to its secret.
 */
namespace IxvoLio.Abp.Wechat.Official;

public class AbpWechatOfficialOptions
{
    public string Endpoint { get; set; } = "https://api.weixin.qq.com";

    public Dictionary<string, string> Apps { get; set; } = new();
}
