/*
 * Holds one row of a sales-target report, keyed by store (IdLoja, Cidade) and group (IdGrupo), as
 * bindable values. Each setter stores the value and then calls the inherited NotificarMudanca with
 * the property's name. None of the numbers is derived inside the class: percentages, balances and
 * daily or accumulated targets are all plain stores, so whoever fills the row must compute and
 * assign them consistently. The ...Quantidade fields are int while the matching ...Valor fields
 * are double.
 */
using GalbeTra.Utils;

namespace GalbeTra.Model
{
    public class MetaRelatorio : Notificacao
    {
        #region Campos

        private double _vendas;
        private double _meta;
        /// <summary>
        /// Quantity counts are int, so a figure computed as a double must be cast explicitly, which
        /// truncates toward zero: 2.9 becomes 2.
        /// </summary>
        private int _quantidade;
        private double _sub;
        private double _metaAcumulada;
        private double _metaDiaria;
        private int _metaAcumuladaQuantidade;
        private int _metaDiariaQuantidade;
        private double _metaAcumuladaValor;
        private double _metaDiariaValor;
        private double _saldoValor;
        private int _saldoQuantidade;
        private int _idGrupo;
        /// <summary>
        /// _descricao has no initializer, so Descricao returns null until assigned, unlike Cidade
        /// which starts empty; check for null before calling string methods on it.
        /// </summary>
        private string _descricao;
        private double _metaValor;
        private int _metaQuantidade;
        /// <summary>
        /// Saldo, SaldoValor and SaldoQuantidade are separate fields with no link, so setting one
        /// leaves the others unchanged.
        /// </summary>
        private double _saldo;
        private double _percentualVenda;
        private double _percentualQuantidade;
        private double _percentualValor;
        private int _idLoja;
        private string _cidade = string.Empty;

        #endregion


        #region Propriedades

        /// <summary>
        /// The three percentage properties are stored as given. Nothing here fixes whether they
        /// hold fractions like 0.85 or whole percents like 85, so writers and readers must agree.
        /// </summary>
        public double PercentualValor
        {
            get { return _percentualValor; }
            set { _percentualValor = value; NotificarMudanca("PercentualValor"); }
        }

        public double PercentualQuantidade
        {
            get { return _percentualQuantidade; }
            set { _percentualQuantidade = value; NotificarMudanca("PercentualQuantidade"); }
        }

        public double PercentualVenda
        {
            get { return _percentualVenda; }
            set { _percentualVenda = value; NotificarMudanca("PercentualVenda"); }
        }

        public double Saldo
        {
            get { return _saldo; }
            set { _saldo = value; NotificarMudanca("Saldo"); }
        }

        public int IdLoja
        {
            get { return _idLoja; }
            set { _idLoja = value; NotificarMudanca("IdLoja"); }
        }
        public string Cidade
        {
            get { return _cidade; }
            set { _cidade = value; NotificarMudanca("Cidade"); }
        }

        public int MetaQuantidade
        {
            get { return _metaQuantidade; }
            set { _metaQuantidade = value; NotificarMudanca("MetaQuantidade"); }
        }

        public double MetaValor
        {
            get { return _metaValor; }
            set { _metaValor = value; NotificarMudanca("MetaValor"); }
        }

        public int IdGrupo
        {
            get { return _idGrupo; }
            set { _idGrupo = value; NotificarMudanca("IdGrupo"); }
        }

        public int SaldoQuantidade
        {
            get { return _saldoQuantidade; }
            set { _saldoQuantidade = value; NotificarMudanca("SaldoQuantidade"); }
        }

        public double SaldoValor
        {
            get { return _saldoValor; }
            set { _saldoValor = value; NotificarMudanca("SaldoValor"); }
        }

        public double MetaDiariaValor
        {
            get { return _metaDiariaValor; }
            set { _metaDiariaValor = value; NotificarMudanca("MetaDiariaValor"); }
        }

        public double MetaAcumuladaValor
        {
            get { return _metaAcumuladaValor; }
            set { _metaAcumuladaValor = value; NotificarMudanca("MetaAcumuladaValor"); }
        }

        public int MetaDiariaQuantidade
        {
            get { return _metaDiariaQuantidade; }
            set { _metaDiariaQuantidade = value; NotificarMudanca("MetaDiariaQuantidade"); }
        }

        public int MetaAcumuladaQuantidade
        {
            get { return _metaAcumuladaQuantidade; }
            set { _metaAcumuladaQuantidade = value; NotificarMudanca("MetaAcumuladaQuantidade"); }
        }

        /// <summary>
        /// MetaDiaria and MetaAcumulada are independent of their ...Valor and ...Quantidade
        /// counterparts; none is recomputed when another changes.
        /// </summary>
        public double MetaDiaria
        {
            get { return _metaDiaria; }
            set { _metaDiaria = value; NotificarMudanca("MetaDiaria"); }
        }

        public double MetaAcumulada
        {
            get { return _metaAcumulada; }
            set { _metaAcumulada = value; NotificarMudanca("MetaAcumulada") ; }
        }

        /// <summary>
        /// Sub is a plain stored double with no link to Vendas or Meta.
        /// </summary>
        public double Sub
        {
            get { return _sub; }
            set { _sub = value; NotificarMudanca("Sub"); }
        }

        public int Quantidade
        {
            get { return _quantidade; }
            set { _quantidade = value; NotificarMudanca("Quantidade"); }
        }
        
        public string Descricao
        {
            get { return _descricao; }
            set { _descricao = value; NotificarMudanca("Descricao"); }
        }

        /// <summary>
        /// Meta and Vendas are not compared here. A ratio such as Vendas over Meta must be worked
        /// out by the caller, and a Meta of 0 would need guarding there.
        /// </summary>
        public double Meta
        {
            get { return _meta; }
            set { _meta = value; NotificarMudanca("Meta");}
        }

        public double Vendas
        {
            get { return _vendas; }
            set { _vendas = value; NotificarMudanca("Vendas"); }
        }

        

        #endregion
    }
}
