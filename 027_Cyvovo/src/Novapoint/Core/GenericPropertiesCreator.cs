using Cyvovo.Novapoint.Core.Tools;
using Cyvovo.Novapoint.Core.Tools.Controls;

namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// Gives the features a tool made the generic (user-defined) properties its options list: each by its
    /// name, with its type and value; a property of the same name is replaced.
    /// </summary>
    public static class GenericPropertiesCreator
    {
        public static void CreateGenericProperties(QuadriFeatureSet features, GenericAttributeOptions genericAttributeOptions)
        {
            if (genericAttributeOptions == null)
                return;
            for (int i = 0; i < features.Count; i++)
            {
                QuadriFeatureItem feature = features.GetItem(i);
                foreach (GenericPropertyItem item in genericAttributeOptions.GenericPropertyItems)
                    feature.SetGenericProperty(item.Name, item.Type, item.Value);
            }
        }
    }
}
