/*
 * Base for transient resolvers that turn one receiver into a list of T, with a helper that treats
 * the receiver's name as a username.
 */
using Volo.Abp.DependencyInjection;
using IxvoLio.Abp.Identity;

namespace IxvoLio.Abp.Message;

public abstract class MessageReceiverResolverBase<T> : ITransientDependency
{
    private readonly IIdentityUserAppService _userAppService;

    protected MessageReceiverResolverBase(IIdentityUserAppService userAppService)
    {
        _userAppService = userAppService;
    }

    /// <summary>
    /// Takes one receiver plus free-form string parameters, whose meaning subclasses decide.
    /// </summary>
    public abstract Task<List<T>> HandlerAsync(ReceivedMessage receiver, params string[] param);

    /// <summary>
    /// The result is whatever the identity service returns, which in the example is null for
    /// unknown names.
    /// </summary>
    protected Task<IdentityUserDto> GetUserAsync(ReceivedMessage receiver)
    {
        return _userAppService.FindByUsernameAsync(receiver.Receiver);
    }
}
