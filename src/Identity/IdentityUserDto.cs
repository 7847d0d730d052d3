/*
 * User data cut down to the id that links a user to WeChat accounts.
 */
namespace IxvoLio.Abp.Identity;

public class IdentityUserDto
{
    public Guid Id { get; set; }
}
