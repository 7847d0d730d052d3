/*
 * ABP module with no setup code; depending on it brings in its assembly's conventionally
 * registered services.
 */
using Volo.Abp.Modularity;

namespace IxvoLio.Abp.Message;

public class MessageDomainModule : AbpModule
{
}
