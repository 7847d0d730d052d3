/*
 * Sends WeChat official-account template messages for one message. It reads the app id and
 * template id from the channel template's extra properties, fetches an access token for that app,
 * and turns the message's extra properties into template data. It then asks the receiver resolver
 * for each receiver's open ids and sends one request per open id, logging the returned error code.
 */
using Microsoft.Extensions.Logging;
using Volo.Abp.Data;
using Volo.Abp.DependencyInjection;
using IxvoLio.Abp.Wechat.Official;

namespace IxvoLio.Abp.Message.Publish.WechatTemplate;

public class WechatTemplateMessagePublishProvider : IMessagePublishProvider, ITransientDependency
{
    private readonly ILogger<WechatTemplateMessagePublishProvider> _logger;
    private readonly IAuthTokenProvider _authTokenProvider;
    private readonly IWechatOfficialApiHttpClientFactory _wechatOfficialApiHttpClientFactory;
    private readonly WechatTemplateMessageReceiverResolver _resolver;

    public WechatTemplateMessagePublishProvider(
        ILogger<WechatTemplateMessagePublishProvider> logger,
        IAuthTokenProvider authTokenProvider,
        IWechatOfficialApiHttpClientFactory wechatOfficialApiHttpClientFactory,
        WechatTemplateMessageReceiverResolver resolver)
    {
        _logger = logger;
        _authTokenProvider = authTokenProvider;
        _wechatOfficialApiHttpClientFactory = wechatOfficialApiHttpClientFactory;
        _resolver = resolver;
    }

    public string Name => "WechatTemplate";

    public async Task PublishAsync(MessageInfo message, IEnumerable<ReceivedMessage> receivers)
    {
        _logger.LogInformation("开始发送微信模板消息");

        // A missing channel, template or property gives null here, which the check below treats as
        // unconfigured, so publishing ends with an information log and no exception.
        var appId = message.Channel?.Template?.GetProperty("WechatAppId")?.ToString();
        if (appId.IsNullOrWhiteSpace())
        {
            _logger.LogInformation("发送微信模板未配置扩展属性WechatAppId");
            return;
        }

        var templateId = message.Channel?.Template?.GetProperty("WechatTemplateId")?.ToString();
        if (templateId.IsNullOrWhiteSpace())
        {
            _logger.LogInformation("发送微信模板未配置扩展属性WechatTemplateId");
            return;
        }

        // The client and token are obtained once and reused for every receiver and open id in this
        // call.
        var wechatApiClient = _wechatOfficialApiHttpClientFactory.Create(appId);
        var accessToken = await _authTokenProvider.GetTokenAsync(wechatApiClient).ConfigureAwait(false);

        // Every non-blank extra property becomes a data item under its own key, for example a
        // property "amount" with value 12 becomes item "amount" with Value "12"; null or
        // whitespace values are skipped. One dictionary is shared by all requests.
        var data = new Dictionary<string, SKIT.FlurlHttpClient.Wechat.Api.Models.CgibinMessageTemplateSendRequest.Types.DataItem>();
        foreach (var property in message.ExtraProperties)
        {
            if (property.Value != null && !property.Value.ToString().IsNullOrWhiteSpace())
            {
                data.Add(property.Key, new()
                {
                    Value = property.Value.ToString()
                });
            }
        }

        foreach (var receiver in receivers)
        {
            _logger.LogInformation($"发送微信模板消息:receiver={receiver.Receiver}");

            // Passing appId makes the resolver return only open ids bound to this app; an empty
            // result sends nothing for this receiver.
            var users = await _resolver.HandlerAsync(receiver, appId).ConfigureAwait(false);
            if (users.Any())
            {
                foreach (var openid in users)
                {
                    _logger.LogInformation($"发送微信模板消息:receiver={receiver.Receiver},openid={openid}");

                    // ClientMessageId joins the message id and receiver, so all open ids of one
                    // receiver get the same value.
                    var request = new SKIT.FlurlHttpClient.Wechat.Api.Models.CgibinMessageTemplateSendRequest
                    {
                        AccessToken = accessToken,
                        TemplateId = templateId,
                        ToUserOpenId = openid,
                        Data = data,
                        ClientMessageId = $"{message.Id}-{receiver.Receiver}"
                    };

                    // A nonzero error code is only logged; the loop continues with the next open
                    // id.
                    var response = await wechatApiClient.ExecuteCgibinMessageTemplateSendAsync(request).ConfigureAwait(false);
                    _logger.LogInformation($"发送微信模板消息，receiver={receiver.Receiver},openid={openid},ErrorCode={response.ErrorCode}");
                }
            }
        }
    }
}
