/*
 * Gets every WeChat account linked to a user id, across all apps.
 */
namespace IxvoLio.Abp.Wechat;

public interface IWeChatAppUserRepository
{
    Task<List<WeChatAppUser>> GetListByUserIdAsync(Guid userId);
}
