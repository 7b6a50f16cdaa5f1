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
        protected void OnPropertyChanged(string propertyName)
        {
            // With no subscribers, nothing is raised.
            if(PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// A field-like event, whose add and remove the compiler makes safe for handlers subscribed
        /// or removed from different threads at the same time.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
