/*
 * Holds one TituloPagar for binding, starting as a new empty one; the setter calls
 * NotificarMudanca with its name.
 */
using GalbeTra.Model;
using GalbeTra.Utils;

namespace GalbeTra.ViewModel
{
    public class TituloPagarViewModel : Notificacao
    {
        private TituloPagar _tituloPagarEmContexto = new TituloPagar();

        public TituloPagar TituloPagarEmContexto
        {
            get { return _tituloPagarEmContexto; }
            set { _tituloPagarEmContexto = value; NotificarMudanca("TituloPagarEmContexto"); }
        }
    }
}
