/*
 * Holds one store's figures and weather details as bindable values: every setter stores the new
 * value and then calls NotificarMudanca, inherited from Notificacao, with the property's name. Two
 * setters reshape their input. Temperatura appends "ºC" to the text it is given. Clima also fills
 * the Imagem field through Ferramentas.Imagem and raises notices for both names. The remaining
 * properties are plain stores with no range checks or links between them, so figures such as Saldo
 * or Porcentagem must be computed and assigned by the caller.
 */
using GalbeTra.Utils;

namespace GalbeTra.Model
{
    public class Loja : Notificacao
    {
        #region Campos
        private string _cidade = string.Empty;
        private string _clima = string.Empty;
        private string _temperatura = string.Empty;

        private int _idLoja;
        private double _totalVenda;
        private double _totalSangria;
        private double _saldo;
        private int _posicao;
        private double _porcentagem;
        private double _diferenca;
        private double _lucro;
        private string _variacaoPosicao = string.Empty;
        private string _imagem = string.Empty;
        private string _imagemPosicao = string.Empty;
        private int _idImagem;

        #endregion

        #region Propriedades

        /// <summary>
        /// Each notice passes the property name as a literal string, so renaming a property means
        /// updating that string too, or the notice keeps carrying the old name.
        /// </summary>
        public string ImagemPosicao
        {
            get { return _imagemPosicao; }
            set { _imagemPosicao = value; NotificarMudanca("ImagemPosicao"); }
        }
        public string Imagem
        {
            get { return _imagem; }
            set { _imagem = value; NotificarMudanca("Imagem"); }
        }
        public string VariacaoPosicao
        {
            get { return _variacaoPosicao; }
            set { _variacaoPosicao = value; NotificarMudanca("VariacaoPosicao"); }
        }
        public string Temperatura
        {
            get { return _temperatura; }
            // Setting "25" stores "25ºC". The suffix is added on every assignment with no check
            // for one already present, so assign the bare reading.
            set { _temperatura = value + "ºC" ; NotificarMudanca("Temperatura"); }
        }
        public int IdImagem
        {
            get { return _idImagem; }
            set { _idImagem = value; NotificarMudanca("IdImagem"); }
        }
        /// <summary>
        /// A direct Imagem assignment replaces the derived icon until Clima is set again. IdImagem
        /// is never touched by this setter.
        /// </summary>
        public string Clima
        {
            get { return _clima; }
            // The icon is derived from the weather text through Ferramentas.Imagem and written to
            // the field directly, so the change notice for Imagem is raised here.
            set { _clima = value; _imagem = Ferramentas.Imagem(_clima); NotificarMudanca("Clima"); NotificarMudanca("Imagem"); }

        }
        public double Lucro
        {
            get { return _lucro; }
            set { _lucro = value;  NotificarMudanca("Lucro"); }
        }
        public double Diferenca
        {
            get { return _diferenca; }
            set { _diferenca = value;  NotificarMudanca("Diferenca"); }
        }
        public double Porcentagem
        {
            get { return _porcentagem; }
            set { _porcentagem = value;  NotificarMudanca("Porcentagem"); }
        }
        public int Posicao
        {
            get { return _posicao; }
            set { _posicao = value;  NotificarMudanca("Posicao"); }
        }
        public double Saldo
        {
            get { return _saldo; }
            set { _saldo = value;  NotificarMudanca("Saldo"); }
        }
        public double TotalSangria
        {
            get { return _totalSangria; }
            set { _totalSangria = value;  NotificarMudanca("TotalSangria"); }
        }
        public double TotalVenda
        {
            get { return _totalVenda; }
            set { _totalVenda = value; NotificarMudanca("TotalVenda"); }
        }
        public string Cidade
        {
            get { return _cidade; }
            set { _cidade = value; NotificarMudanca("Cidade"); }
        }
        public int IdLoja
        {
            get { return _idLoja; }
            set { _idLoja = value; NotificarMudanca("IdLoja");      }
        }
        #endregion
    }
}
