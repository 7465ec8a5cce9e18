// Stand-in for Brimeto TrimBim: ProductInformationBuilder (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
using System.Collections.Generic;
using System.Globalization;

namespace Brimeto.Technology.TrimBim.Builder
{
    /// <summary>
    /// Who made the model with what product, and which entities each product made.
    /// </summary>
    public class ProductInformationBuilder
    {
        internal readonly List<Owner> Owners = new List<Owner>();
        internal readonly List<History> Histories = new List<History>();
        internal readonly List<string[]> Products = new List<string[]>();
        internal readonly List<KeyValuePair<EntityHandle, ProductHandle>> Bindings = new List<KeyValuePair<EntityHandle, ProductHandle>>();

        public OwnerHandle AddOwner(Owner owner)
        {
            Owners.Add(owner);
            return new OwnerHandle((uint)(Owners.Count - 1));
        }

        public HistoryHandle AddHistory(History history)
        {
            Histories.Add(history);
            return new HistoryHandle((uint)(Histories.Count - 1));
        }

        public ProductHandle AddProduct(OwnerHandle owner, HistoryHandle history, string name, string version, string description)
        {
            Products.Add(new[] { owner.Index.ToString(CultureInfo.InvariantCulture), history.Index.ToString(CultureInfo.InvariantCulture), name, version, description });
            return new ProductHandle((uint)(Products.Count - 1));
        }

        public void AddBinding(EntityHandle entity, ProductHandle product)
        {
            Bindings.Add(new KeyValuePair<EntityHandle, ProductHandle>(entity, product));
        }
    }
}
