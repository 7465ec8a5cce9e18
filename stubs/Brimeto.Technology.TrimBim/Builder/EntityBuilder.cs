// Stand-in for Brimeto TrimBim: EntityBuilder (Brimeto.Technology.TrimBim.Builder), written from what our callers use.
using System.Collections.Generic;

namespace Brimeto.Technology.TrimBim.Builder
{
    public class EntityBuilder
    {
        internal readonly List<EntityInformation> Entities = new List<EntityInformation>();

        public EntityHandle Add(EntityInformation entity)
        {
            Entities.Add(entity);
            return new EntityHandle((uint)(Entities.Count - 1));
        }
    }
}
