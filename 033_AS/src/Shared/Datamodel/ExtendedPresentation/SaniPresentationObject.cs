/*
 * Wraps a presentation object of the Sani type and exposes its Sani item as a typed field. One
 * constructor converts a generic presentation object by passing its data to the base; the other
 * builds one from an id, bindings and a single item.
 */
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

using AS.Datamodel;
using AS.Datamodel.Item;
using AS.Datamodel.Presentation;

namespace AS.Shared.Datamodel.ExtendedPresentation
{
    /// <summary>
    /// A <see cref="PresentationObject"/> that contains one <see cref="SaniItem"/>.
    /// </summary>
    public class SaniPresentationObject : PresentationObject
    {
        /// <summary>
        /// Excluded from JSON because the same item is already serialized as part of Items.
        /// </summary>
        [JsonIgnore]
        public readonly SaniItem SaniItem;

        public SaniPresentationObject(PresentationObject presentationObject)
            : base(
                presentationObject.Id,
                presentationObject.Type,
                presentationObject.DirectoryBindings,
                presentationObject.Items,
                presentationObject.CustomProperties)
        {
            // The base constructor has already run by this point, but a wrong type still throws,
            // so no object is returned.
            if (presentationObject.Type != PresentationObjectType.Sani)
                throw new System.InvalidOperationException("PresentationObject is not of Sani type");

            IEnumerable<AbstractItem> items = presentationObject.Items;
            // Null when no item is a SaniItem; when several are, the first one wins.
            SaniItem = items.FirstOrDefault(x => x is SaniItem) as SaniItem;
        }

        public SaniPresentationObject(string id, IEnumerable<ItemDirectoryBinding> directoryBindings, SaniItem saniItem)
        : base(id, PresentationObjectType.Sani, directoryBindings, new AbstractItem[] { saniItem }, new CustomProperty[] { })
        {
            SaniItem = saniItem;
        }
    }
}
