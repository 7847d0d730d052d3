/*
 * Turns a message receiver into the open ids that user has for one WeChat app. The first param is
 * the app id, the base class's GetUserAsync finds the user, and the user's WeChat bindings are
 * filtered by that app id.
 */
using Volo.Abp.DependencyInjection;
using IxvoLio.Abp.Identity;
using IxvoLio.Abp.Wechat;

namespace IxvoLio.Abp.Message.Publish.WechatTemplate;

public class WechatTemplateMessageReceiverResolver: MessageReceiverResolverBase<string>
{
    private readonly IIdentityUserAppService _userAppService;
    private readonly IWeChatAppUserRepository _weChatAppUserRepository;

    public WechatTemplateMessageReceiverResolver(IIdentityUserAppService userAppService, IWeChatAppUserRepository weChatAppUserRepository) : base(userAppService)
    {
        _userAppService = userAppService;
        _weChatAppUserRepository = weChatAppUserRepository;
    }

    public override async Task<List<string>> HandlerAsync(ReceivedMessage receiver, params string[] param)
    {
        List<string> users=new();
        // With no params, or when no user is found, the empty list is returned.
        if (param.Any())
        {
            var appId = param.FirstOrDefault();
            var user = await GetUserAsync(receiver).ConfigureAwait(false);
            if (user!=null)
            {
                // AppId.Equals is an exact, case-sensitive match; blank open ids are dropped
                // below.
                var wxUsers = (await _weChatAppUserRepository.GetListByUserIdAsync(user.Id).ConfigureAwait(false)).Where(x => x.AppId.Equals(appId));
                foreach (var wxUser in wxUsers)
                {
                    if (!wxUser.OpenId.IsNullOrWhiteSpace())
                    {
                        users.Add(wxUser.OpenId);
                    }
                }
            }
        }

        return users;
    }
}
