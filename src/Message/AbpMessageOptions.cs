/*
 * PublishProviders lists provider types, which callers resolve from the container one by one.
 */
using Volo.Abp.Collections;

namespace IxvoLio.Abp.Message;

public class AbpMessageOptions
{
    public ITypeList<IMessagePublishProvider> PublishProviders { get; } = new TypeList<IMessagePublishProvider>();
}
