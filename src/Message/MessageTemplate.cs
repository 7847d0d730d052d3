/*
 * Template whose only data is its extra properties, starting as an empty dictionary.
 */
using Volo.Abp.Data;

namespace IxvoLio.Abp.Message;

public class MessageTemplate : IHasExtraProperties
{
    public Dictionary<string, object> ExtraProperties { get; set; } = new();
}
