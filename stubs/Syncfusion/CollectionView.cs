// Stands in for Syncfusion Essential Studio WinForms: the record view behind SfDataGrid.View (Syncfusion.Data).
using System;

namespace Syncfusion.Data
{
    /// <summary>The grid's view of its bound items. A new Filter applies once RefreshFilter is called.</summary>
    public class CollectionViewAdv
    {
        private readonly Action _refresh;

        internal CollectionViewAdv(Action refresh)
        {
            _refresh = refresh;
        }

        /// <summary>Gets each bound item; an item shows when it returns true. null shows every item.</summary>
        public Predicate<object> Filter { get; set; }

        /// <summary>Applies Filter to the bound items again (the flag is accepted as the callers pass it; the filter is always applied).</summary>
        public void RefreshFilter(bool flag)
        {
            _refresh();
        }
    }
}
