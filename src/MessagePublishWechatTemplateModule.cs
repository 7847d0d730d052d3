/*
 * Registers the WeChat template publish provider in the message options' publish-provider list,
 * and depends on the message domain, WeChat official-account and WeChat domain modules so the
 * services it uses are available.
 */
using Volo.Abp.Modularity;
using IxvoLio.Abp.Message;
using IxvoLio.Abp.Wechat;
using IxvoLio.Abp.Wechat.Official;

namespace IxvoLio.Abp.Message.Publish.WechatTemplate;

[DependsOn(typeof(MessageDomainModule))]
[DependsOn(typeof(AbpWechatOfficialModule))]
[DependsOn(typeof(WechatDomainModule))]
public class MessagePublishWechatTemplateModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpMessageOptions>(options =>
        {
            options.PublishProviders.Add<WechatTemplateMessagePublishProvider>();
        });
    }
}
