/*
 * Gives subclasses a protected helper that raises INotifyPropertyChanged for a named property.
 */
using System.ComponentModel;

namespace GalbeTra.Utils
{
    public class Notificacao : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotificarMudanca(string propertyName)
        {
            // The event is null until a handler subscribes, so raising it without this check would
            // throw.
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
