// Stand-in for the extra properties of Volo.Abp.ObjectExtending, which no registry serves here.
namespace Volo.Abp.Data;

public interface IHasExtraProperties
{
    Dictionary<string, object> ExtraProperties { get; }
}

public static class HasExtraPropertiesExtensions
{
    public static object GetProperty(this IHasExtraProperties source, string name)
    {
        return source.ExtraProperties.GetValueOrDefault(name);
    }
}
