/*
 * Carries the object items produced by the create-and-locate interaction; the constructor starts
 * Items as an empty list, so it is non-null unless a caller assigns null.
 */
using System.Collections.Generic;
using Cyvovo.Core.Interaction;
using Cyvovo.Core.Model;

namespace Cyvovo.Novapoint.Core.Network.Interactions
{
    public class CreateAndLocateObjectOnNetworkInteractionResult : InteractionResult
    {
        private List<IObjectItem> items;

        public CreateAndLocateObjectOnNetworkInteractionResult()
        {
            Items = new List<IObjectItem>();
        }

        public List<IObjectItem> Items
        {
            get { return items; }
            set { items = value; }
        }
    }
}
