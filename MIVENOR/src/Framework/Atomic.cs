using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace MIVENOR.Framework
{
    //! Atomic values
    public class Atomic<T>
    {
        private T _value;

        public Atomic(T initialValue)
        {
            _value = initialValue;
        }

        /// <summary>
        /// Lock makes reads and writes of the reference visible across threads, but a read followed
        /// by a write is not one atomic step.
        /// </summary>
        public T Value
        {
            get 
            {
                // Locks on the instance itself, so outside code locking the same object shares
                // this lock.
                lock (this)
                {
                    return this._value;
                }
            }
            set 
            {
                lock (this)
                {
                    this._value = value;
                }
            }
        }
    }

    /// <summary>
    /// Represents a dynamic data collection that provides notifications
    /// when items get added, removed, or when the whole list is refreshed
    /// This is a modified version of ObservableCollection that _does not_
    /// fire notify changes events for each COLLECTION change.
    /// </summary>
    public class ObservableCollectionFast<T> : ObservableCollection<T>
    {
        public ObservableCollectionFast()
			: base()
		{

		}
		public ObservableCollectionFast(IEnumerable<T> collection)
			: base(collection)
		{

		}
        public ObservableCollectionFast(List<T> list)
			: base(list)
		{

		}
		/// <summary>
		/// Replaces the contents rather than appending, then raises one Reset instead of one event
		/// per item.
		/// </summary>
		public void AddRange(IEnumerable<T> range)
        {
            this.Items.Clear();
            foreach (var item in range)
            {
                this.Items.Add(item);
            }

            // Count and Item[] are raised by hand because writing to Items directly skips the base
            // class notifications.
            this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Count"));
            this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Item[]"));
            this.OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }
      

        /// Como o "AddRange" mas não adiciona elementos duplicados
        /// o resultado é outro em função da ordem final dos resultados
        public void AddRangeSet(IEnumerable<T> range)
        {
            foreach (var item in range)
            {
                // Contains makes each add linear, so adding n items costs O(n²); existing items
                // keep their order.
                if (!this.Items.Contains(item))
                    this.Items.Add(item);
            }
            this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Count"));
            this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Item[]"));
            this.OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }
        public void Reset(IEnumerable<T> range)
        {
            // AddRange clears again, so this clear only repeats it.
            this.Items.Clear();
            this.AddRange(range);
        }
    }
}
