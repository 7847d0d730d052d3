/*
 * Gets an access token for the app the given client is set up for.
 */
namespace IxvoLio.Abp.Wechat.Official;

public interface IAuthTokenProvider
{
    Task<string> GetTokenAsync(WechatApiClient client);
}
