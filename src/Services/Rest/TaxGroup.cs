using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.Rest
{
    internal class TaxGroup
    {
        public List<Objects.LexOffice.LineItem> Items { get; private set; }
        public bool HasIMEIRelevantItems { get; private set; }

        /// <summary>
        /// The flag passed in is not stored; a new group starts empty and without IMEI-relevant
        /// items.
        /// </summary>
        public TaxGroup(bool isDifferential)
        {
            Items = new List<Objects.LexOffice.LineItem>();
            HasIMEIRelevantItems = false;
        }

        public void AddItem(Objects.LexOffice.LineItem item, bool isIMEIRelevant)
        {
            Items.Add(item);
            if (isIMEIRelevant)
            {
                // Once set, the flag stays true for the life of the group, whatever items follow.
                HasIMEIRelevantItems = true;
            }
        }
    }
}
