/*
 * A Switch that carries a Configuracao through the bindable property ConfigurationItem, which
 * defaults to null and binds one-way, so a binding can attach a Configuracao to each switch. The
 * CLR property only wraps GetValue and SetValue.
 */
using Xamarin.Forms;
using GalbeTra.Model;

namespace GalbeTra.Utils
{
    public class ListSwitch : Switch
    {
        public static BindableProperty ConfigurationItemProperty =
            BindableProperty.Create("ConfigurationItem", typeof(Configuracao), typeof(ListSwitch), null,
                                                BindingMode.OneWay, null, null, null, null);
        public Configuracao ConfigurationItem
        {
            set
            {
                SetValue(ConfigurationItemProperty, value);
            }
            get
            {
                return (Configuracao)GetValue(ConfigurationItemProperty);
            }
        }
    }
}
