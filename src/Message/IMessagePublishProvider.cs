/*
 * A publisher, picked by Name, that sends one message to the given receivers.
 */
namespace IxvoLio.Abp.Message;

public interface IMessagePublishProvider
{
    string Name { get; }

    Task PublishAsync(MessageInfo message, IEnumerable<ReceivedMessage> receivers);
}
