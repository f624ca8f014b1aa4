/*
 * Base class for change notification: subclasses call OnPropertyChanged with a property name,
 * which raises PropertyChanged for any subscribers, such as WPF bindings.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace ValteMex.NTM.BootstrapperBA {
    public abstract class PropertyBase : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Calls to this method are left out of builds that do not define DEBUG.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(String propertyName) {
            // Look up the property name among the public
            // instance properties on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null) {
            }
        }

        protected virtual void OnPropertyChanged(String propertyName) {
            // Copying the handler to a local first keeps the null check and the call on the same
            // delegate.
            var eh = PropertyChanged;
            if (eh != null) {
                eh(this, new PropertyChangedEventArgs(propertyName));
            }
        }

    }
}
