/*
 * Lets a bound list take many items at once. AddRange and RemoveAll change the inner Items list
 * directly, so no per-item events fire; OnReset then raises Count, Item[] and one Reset
 * notification. Refresh makes the caller wait until pending dispatcher work runs.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace Electre_Terra
{
    /// <summary>
    /// An observable collection that adds or clears many items with one change notification.
    /// </summary>
    public class RangeObservableCollection<T> : ObservableCollection<T>
    {
        public void AddRange(IEnumerable<T> items)
        {
            // Throws if a CollectionChanged handler changes the collection while a notification is
            // running.
            CheckReentrancy();
            foreach (T item in items)
                Items.Add(item);
            OnReset();
        }

        public void RemoveAll()
        {
            CheckReentrancy();
            Items.Clear();
            OnReset();
        }

        private void OnReset()
        {
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            // Reset carries no items, so bound views reread the whole list.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }

    public static class UIElementExtensions
    {
        /// <summary>Lets the dispatcher render pending changes of the element now.</summary>
        public static void Refresh(this UIElement element)
        {
            // Waits for an empty action queued at Render priority, so operations already queued at
            // that or higher priority run first.
            element.Dispatcher.Invoke(DispatcherPriority.Render, new System.Action(() => { }));
        }
    }
}
