/*
 * Holds a department's IdDepartamento and Descricao plus its list of Categoria items. Each setter
 * passes its property name to the inherited NotificarMudanca.
 */
using GalbeTra.Utils;
using System.Collections.ObjectModel;

namespace GalbeTra.Model
{
    public class Departamento : Notificacao
    {

        private int _idDepartamento;
        private string _descricao = string.Empty;
        /// <summary>
        /// The list exists from construction, so categories can be added at once. Replacing the
        /// whole collection through the setter reports Categorias, while adding to or removing from
        /// it raises only the collection's own events.
        /// </summary>
        private ObservableCollection<Categoria> _categorias = new ObservableCollection<Categoria>();

        public ObservableCollection<Categoria> Categorias
        {
            get { return _categorias; }
            set
            {
                _categorias = value;
                NotificarMudanca("Categorias");
            }
        }

        public string Descricao
        {
            get { return _descricao; }
            set
            {
                _descricao = value;
                NotificarMudanca("Descricao");
            }
        }

        public int IdDepartamento
        {
            get { return _idDepartamento; }
            set
            {
                _idDepartamento = value;
                NotificarMudanca("IdDepartamento");
            }
        }
    }
}
