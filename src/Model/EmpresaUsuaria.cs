/*
 * Holds a user company: id, name, NumeroFilial, Ativo flag, its CentroEstoque list, an Entidade
 * and a ParametroEmpresaUsuaria. Each setter stores the value and passes its property name to the
 * inherited NotificarMudanca. The collection and both nested objects are created with the company,
 * so a new instance starts with none of them null, although the setters accept null later.
 */
using GalbeTra.Utils;
using System.Collections.ObjectModel;

namespace GalbeTra.Model
{
    public class EmpresaUsuaria : Notificacao
    {

        private int _idEmpresaUsuaria;
        /// <summary>
        /// _nomeEmpresaUsuaria starts null, unlike the collection and nested objects.
        /// </summary>
        private string _nomeEmpresaUsuaria;
        private int _numeroFilial;
        private ObservableCollection<CentroEstoque> _centroEstoques = new ObservableCollection<CentroEstoque>();
        /// <summary>
        /// New companies count as active; this flag is a bool, while Entidade keeps its own Ativo
        /// as an int.
        /// </summary>
        private bool _ativo = true;
        private Entidade _entidade = new Entidade();
        private ParametroEmpresaUsuaria _parametros = new ParametroEmpresaUsuaria();

        public ObservableCollection<CentroEstoque> CentroEstoques
        {
            get { return _centroEstoques; }
            set
            {
                _centroEstoques = value;
                NotificarMudanca("CentroEstoques");
            }
        }

        public int IdEmpresaUsuaria
        {
            get { return _idEmpresaUsuaria; }
            set
            {
                _idEmpresaUsuaria = value;
                NotificarMudanca("IdEmpresaUsuaria");
            }
        }

        public string NomeEmpresaUsuaria
        {
            get { return _nomeEmpresaUsuaria; }
            set
            {
                _nomeEmpresaUsuaria = value;
                NotificarMudanca("NomeEmpresaUsuaria");
            }
        }

        public int NumeroFilial
        {
            get { return _numeroFilial; }
            set
            {
                _numeroFilial = value;
                NotificarMudanca("NumeroFilial");
            }
        }

        public bool Ativo
        {
            get { return _ativo; }
            set
            {
                _ativo = value;
                NotificarMudanca("Ativo");
            }
        }
        /// <summary>
        /// Replacing Entidade reports only Entidade; changes made inside the old or new object go
        /// through that object's own notifications.
        /// </summary>
        public Entidade Entidade
        {
            get { return _entidade; }
            set
            {
                _entidade = value;
                NotificarMudanca("Entidade");
            }
        }

        public ParametroEmpresaUsuaria Parametros
        {
            get { return _parametros; }
            set
            {
                _parametros = value;
                NotificarMudanca("Parametros");
            }
        }

    }
}
