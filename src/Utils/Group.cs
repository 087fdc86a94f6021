/*
 * An ObservableCollection with a Key that only the constructor sets. The initial items are added
 * through Items, so filling the group raises no change events, and a null items sequence throws in
 * the foreach.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GalbeTra.Utils
{
    public class Group<TKey, TItem> : ObservableCollection<TItem>
    {
        public TKey Key { get; private set; }

        public Group(TKey key, IEnumerable<TItem> items)
        {
            Key = key;
            foreach (var item in items)
                this.Items.Add(item);
        }
    }
}
