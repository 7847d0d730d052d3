/*
 * Finds a user by username; the example returns null when the name is unknown.
 */
namespace IxvoLio.Abp.Identity;

public interface IIdentityUserAppService
{
    Task<IdentityUserDto> FindByUsernameAsync(string userName);
}
