/*
 * Raises PropertyChanged for view models; copying the handler first keeps an unsubscribe between
 * the null check and the call from nulling it.
 */
using System.ComponentModel;

namespace ValteMex.Diagnostics.ViewModel
{
    internal abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
