/*
 * Builds a new WeChat API client for one app id from the configured endpoint and secrets, caching
 * nothing between calls. An app id missing from Apps gets a null secret rather than an error, so
 * the failure shows up only when the token request is made.
 */
using Microsoft.Extensions.Options;
using Volo.Abp.DependencyInjection;

namespace IxvoLio.Abp.Wechat.Official;

public class WechatOfficialApiHttpClientFactory : IWechatOfficialApiHttpClientFactory, ITransientDependency
{
    private readonly AbpWechatOfficialOptions _options;

    public WechatOfficialApiHttpClientFactory(IOptions<AbpWechatOfficialOptions> options)
    {
        _options = options.Value;
    }

    public WechatApiClient Create(string appId)
    {
        return new WechatApiClient
        {
            Endpoint = _options.Endpoint,
            AppId = appId,
            AppSecret = _options.Apps.GetValueOrDefault(appId)
        };
    }
}
