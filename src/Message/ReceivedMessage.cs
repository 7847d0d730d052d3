/*
 * One receiver, whose Receiver value the resolvers look up as a username.
 */
namespace IxvoLio.Abp.Message;

public class ReceivedMessage
{
    public string Receiver { get; set; }
}
