using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Models
{
    /// <summary>
    /// Base for the view models. Notifications carry the property name as a string, so a misspelt
    /// name updates no binding.
    /// </summary>
    public class ModelBase : INotifyPropertyChanged
    {
        private PropertyChangedEventHandler _propertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers, nothing is raised.
            if(_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Add and remove use a compare-exchange loop, so handlers subscribed or removed from
        /// different threads at the same time are not lost. Each pass retries until the field still
        /// holds the delegate the new combination was built from.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler = this._propertyChanged;
                PropertyChangedEventHandler comparand;
                do
                {
                    comparand = handler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, value2, comparand);
                }
                while (handler != comparand);
            }
            remove
            {
                PropertyChangedEventHandler handler = this._propertyChanged;
                PropertyChangedEventHandler comparand;
                do
                {
                    comparand = handler;
                    PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, value2, comparand);
                }
                while (handler != comparand);
            }
        }
    }
}
