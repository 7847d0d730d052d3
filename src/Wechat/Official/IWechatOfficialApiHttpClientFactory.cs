/*
 * Creates an API client set up for one app id.
 */
namespace IxvoLio.Abp.Wechat.Official;

public interface IWechatOfficialApiHttpClientFactory
{
    WechatApiClient Create(string appId);
}
