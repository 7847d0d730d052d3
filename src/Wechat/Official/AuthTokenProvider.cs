/*
 * Each call asks the client's token endpoint anew, with no caching, and returns only the token
 * string.
 */
using Volo.Abp.DependencyInjection;

namespace IxvoLio.Abp.Wechat.Official;

public class AuthTokenProvider : IAuthTokenProvider, ITransientDependency
{
    public async Task<string> GetTokenAsync(WechatApiClient client)
    {
        var response = await client.ExecuteCgibinTokenAsync().ConfigureAwait(false);
        return response.AccessToken;
    }
}
