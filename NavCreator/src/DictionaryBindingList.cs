using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace NavCreator
{
    /// <summary>
    /// Pair with settable Key and Value so a bound grid can edit either side; equality here looks
    /// at Key only.
    /// </summary>
    public class EditableKeyValuePair<TKey, TValue>
    {
        public TKey Key { get; set; }
        public TValue Value { get; set; }
        public EditableKeyValuePair(TKey k, TValue v)
        {
            Key = k;
            Value = v;
        }
        public bool Equals(EditableKeyValuePair<TKey, TValue> b)
        {
            if (b != null)
            {
                // Throws if this pair's Key is null; Value never takes part in the comparison.
                return Key.Equals(b.Key);
            }
            return false;
        }
    }
    /// <summary>
    /// Binding list that mirrors every insert and remove into Dictionary, so each key appears at
    /// most once in both.
    /// </summary>
    public class DictionaryBindingList<TKey, TValue> : BindingList<EditableKeyValuePair<TKey, TValue>>
    {
        public readonly IDictionary<TKey, TValue> Dictionary;
        public DictionaryBindingList()
        {
            Dictionary = new Dictionary<TKey, TValue>();
        }

        public void Add(TKey key, TValue value)
        {
            // Replacing a key keeps its row position: remove, then insert a new pair at the old
            // index.
            if (Dictionary.ContainsKey(key))
            {
                // We have to remove existing takes in BindinList or UI won't show changed Key.
                var index = IndexOf(key);
                // Removing from Dictionary first is harmless, since RemoveItem removes the key
                // again and a missing key is ignored.
                Dictionary.Remove(key);
                Remove(key);
                InsertItem(index, new EditableKeyValuePair<TKey, TValue>(key, value));
            }
            else
            {
                Add(new EditableKeyValuePair<TKey, TValue>(key, value));
            }
        }

        public void Remove(TKey key)
        {
            // Throws InvalidOperationException when no pair has this key.
            Remove(this.First(x => x.Key.Equals(key)));
        }

        protected override void InsertItem(int index, EditableKeyValuePair<TKey, TValue> item)
        {
            // Add or remove items from both the dictionary and the BindingList. Both
            // objects must stay exactly in sync.
            Dictionary.Add(item.Key, item.Value);
            // Dictionary.Add runs first, so a duplicate key throws before the row is added and
            // both stay unchanged.
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            // Read the key before base.RemoveItem, while the row still exists at this index.
            Dictionary.Remove(this[index].Key);
            base.RemoveItem(index);
        }

        public int IndexOf(TKey key)
        {
            
            var kv = this.FirstOrDefault(x => x.Key.Equals(key));
            if (kv != null)
            {
                return IndexOf(kv);
            }
            return -1;

        }

        public void SetKeyValue(EditableKeyValuePair<TKey, TValue> kv)
        {
            // Throws when kv.Key is not in the list, because IndexOf returns -1; the Dictionary is
            // written only after the list, so both stay unchanged then.
            this.SetItem(IndexOf(kv.Key), kv);
            //force dict to maintain key/value
            Dictionary[kv.Key] = kv.Value;
        }


    }
}
