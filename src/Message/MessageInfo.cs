/*
 * A message with its id and channel; extra properties start empty and hold values read by name.
 */
using Volo.Abp.Data;

namespace IxvoLio.Abp.Message;

public class MessageInfo : IHasExtraProperties
{
    public Guid Id { get; set; }

    public MessageChannel Channel { get; set; }

    public Dictionary<string, object> ExtraProperties { get; set; } = new();
}
