/*
 * Serializable base class that raises PropertyChanged for a property name passed in by the derived
 * class.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Electre_Terra
{
    [Serializable]
    public abstract class PropertyNotifier : INotifyPropertyChanged
    {
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The event's backing field is NonSerialized, so its subscribers are never written out
        /// along with the object.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
