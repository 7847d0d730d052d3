// The module's start: publishes the message of the JSON file named by its argument, as a host would.
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Volo.Abp;
using Volo.Abp.Modularity;
using IxvoLio.Abp.Identity;
using IxvoLio.Abp.Message;
using IxvoLio.Abp.Message.Publish.WechatTemplate;
using IxvoLio.Abp.Wechat;
using IxvoLio.Abp.Wechat.Official;

// The file is read with default System.Text.Json options, so its property names must match case
// exactly: Wechat, Users, Accounts, Message, Receivers.
await Program.PublishAsync(JsonSerializer.Deserialize<ExampleInput>(File.ReadAllText(args[0])));

public partial class Program
{
    /// <summary>
    /// Builds an ABP application and uses the input for both user lookups. It resolves the
    /// publisher named "WechatTemplate", sends the message, then shuts down. The method is public
    /// static so the tests can call it with their own input.
    /// </summary>
    public static async Task PublishAsync(ExampleInput input)
    {
        using var application = await AbpApplicationFactory.CreateAsync<ExampleModule>(options =>
        {
            options.Services.AddLogging(builder => builder.AddConsole());
            // Options.Create makes IOptions<AbpWechatOfficialOptions> resolve to the file's
            // endpoint and app secrets, which the client factory reads.
            options.Services.AddSingleton(Options.Create(input.Wechat));
            // One input object serves both lookups: usernames resolve through Users and user ids
            // through Accounts.
            options.Services.AddSingleton<IIdentityUserAppService>(input);
            options.Services.AddSingleton<IWeChatAppUserRepository>(input);
        });
        // Starts the modules; the service lookups below come after it.
        await application.InitializeAsync();

        var serviceProvider = application.ServiceProvider;
        // Each listed provider type must be registered in the container, or GetRequiredService
        // throws. Single throws if no provider, or more than one, has the name "WechatTemplate".
        var provider = serviceProvider.GetRequiredService<IOptions<AbpMessageOptions>>().Value.PublishProviders
            .Select(type => (IMessagePublishProvider)serviceProvider.GetRequiredService(type))
            .Single(x => x.Name == "WechatTemplate");
        await provider.PublishAsync(input.Message, input.Receivers);
        await application.ShutdownAsync();
    }
}

/// <summary>
/// Depends on the template publishing module, which PublishAsync relies on to list a provider named
/// "WechatTemplate".
/// </summary>
[DependsOn(typeof(MessagePublishWechatTemplateModule))]
public class ExampleModule : AbpModule
{
}

/// <summary>
/// In-memory implementation of both lookups, filled straight from the input JSON.
/// </summary>
public class ExampleInput : IIdentityUserAppService, IWeChatAppUserRepository
{
    public AbpWechatOfficialOptions Wechat { get; set; }

    /// <summary>
    /// Maps username to user id.
    /// </summary>
    public Dictionary<string, Guid> Users { get; set; }

    /// <summary>
    /// Each entry links a user id to an open id under one app; one user may have several.
    /// </summary>
    public List<WeChatAppUser> Accounts { get; set; }

    public MessageInfo Message { get; set; }

    public List<ReceivedMessage> Receivers { get; set; }

    public Task<IdentityUserDto> FindByUsernameAsync(string userName)
    {
        // An unknown username yields a completed task holding null, not an exception.
        return Task.FromResult(Users.TryGetValue(userName, out var id) ? new IdentityUserDto { Id = id } : null);
    }

    public Task<List<WeChatAppUser>> GetListByUserIdAsync(Guid userId)
    {
        // No match gives an empty list; order follows Accounts.
        return Task.FromResult(Accounts.Where(x => x.UserId == userId).ToList());
    }
}
