/*
 * Bindable store ticket: store, department and category ids, subject, description, status, opening
 * date, deadline, and a collection of Mensagem interactions. AbrirTicket fills it from the chosen
 * category and posts it with EnviarAPI.EnviarTicket. That call serializes every public property to
 * JSON, Interacoes included.
 */
using System;
using System.Collections.ObjectModel;
using GalbeTra.Utils;

namespace GalbeTra.Model
{
    /// <summary>
    /// Chamado aberto por uma loja; as interações são mensagens.
    /// </summary>
    public class Ticket : Notificacao
    {
        #region Campos
        /// <summary>
        /// AbrirTicket does not set IdTicket, so a newly opened ticket is sent with 0.
        /// </summary>
        private int _idTicket;
        private int _idLoja;
        private int _idDepartamento;
        private int _idCategoria;
        private string _assunto = string.Empty;
        private string _descricao = string.Empty;
        /// <summary>
        /// Starts as an empty string and is not assigned when AbrirTicket opens a ticket.
        /// </summary>
        private string _situacao = string.Empty;
        private DateTime _dataAbertura;
        /// <summary>
        /// AbrirTicket sets this to DateTime.Now plus the category's PrazoAtendimento days. For
        /// example, a ticket opened at 10:00 with a 3-day deadline is due at 10:00 three days
        /// later.
        /// </summary>
        private DateTime _prazo;
        /// <summary>
        /// Starts as an empty collection. Replacing it through the setter raises a notification,
        /// while adding messages notifies only through the collection's own events.
        /// </summary>
        private ObservableCollection<Mensagem> _interacoes = new ObservableCollection<Mensagem>();
        #endregion

        #region Propriedades

        public int IdTicket
        {
            get { return _idTicket; }
            set { _idTicket = value; NotificarMudanca("IdTicket"); }
        }

        public int IdLoja
        {
            get { return _idLoja; }
            set { _idLoja = value; NotificarMudanca("IdLoja"); }
        }

        public int IdDepartamento
        {
            get { return _idDepartamento; }
            set { _idDepartamento = value; NotificarMudanca("IdDepartamento"); }
        }

        public int IdCategoria
        {
            get { return _idCategoria; }
            set { _idCategoria = value; NotificarMudanca("IdCategoria"); }
        }

        public string Assunto
        {
            get { return _assunto; }
            set { _assunto = value; NotificarMudanca("Assunto"); }
        }

        public string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; NotificarMudanca("Descricao"); }
        }

        public string Situacao
        {
            get { return _situacao; }
            set { _situacao = value; NotificarMudanca("Situacao"); }
        }

        public DateTime DataAbertura
        {
            get { return _dataAbertura; }
            set { _dataAbertura = value; NotificarMudanca("DataAbertura"); }
        }

        public DateTime Prazo
        {
            get { return _prazo; }
            set { _prazo = value; NotificarMudanca("Prazo"); }
        }

        public ObservableCollection<Mensagem> Interacoes
        {
            get { return _interacoes; }
            set { _interacoes = value; NotificarMudanca("Interacoes"); }
        }

        #endregion
    }
}
