/*
 * Fixed absolute endpoint addresses used by the API layer, kept in static fields.
 */
namespace GalbeTra.ConfiguracaoAPI
{
    public static class EnderecosAPI
    {
        /// <summary>
        /// Token is joined into the path when these static fields initialize, so later changes to
        /// AutenticacaoAPI.Token do not alter these strings.
        /// </summary>
        public static string GetClientes = "https://api.tomticket.com/clientes/"+AutenticacaoAPI.Token;
        public static string GetClienteDatalhes = "https://api.tomticket.com/cliente/detalhes/"+AutenticacaoAPI.Token;
        public static string GetCliente = "https://api.tomticket.com/cliente/"+AutenticacaoAPI.Token;
        public static string PostNovoCliente = "https://api.tomticket.com/criar_cliente/"+AutenticacaoAPI.Token;
        public static string PostAtualizarCliente = "https://api.tomticket.com/update_cliente/"+AutenticacaoAPI.Token;
        public static string GetOrganizacoes = "https://api.tomticket.com/organizacoes/" + AutenticacaoAPI.Token;
        public static string GetChamados = "https://api.tomticket.com/chamados/"+AutenticacaoAPI.Token;
        public static string GetDepartamentos = "https://api.tomticket.com/departamentos/"+AutenticacaoAPI.Token;
        /// <summary>
        /// GetChamadosDetalhes and PostResponderChamado hold the same address.
        /// </summary>
        public static string GetChamadosDetalhes = "https://api.tomticket.com/chamado/"+AutenticacaoAPI.Token;
        public static string PostResponderChamado = "https://api.tomticket.com/chamado/"+AutenticacaoAPI.Token;
        public static string PostCriarChamado = "https://api.tomticket.com/criar_chamado/"+AutenticacaoAPI.Token;
        public static string GetBaseDeConhecimento = "http://www.vendor.example/HelpDesk/api/Artigos";
        public static string GetSistema = "http://www.vendor.example/HelpDesk/api/Sistema";
        /// <summary>
        /// BuscarUSuario appends a query starting with "/?Login=" to this field or to
        /// GetUsuarioSmarter, chosen by its Smarter flag.
        /// </summary>
        public static string GetUsuario = "https://authenticator.example/api/Usuario";
        public static string SyntaxLogin = "https://authenticator.example/api/login";

        public static string GetUsuarioSmarter = "http://www.vendor.example/Autenticador/api/Usuario";
        public static string SyntaxLoginSmarter = "http://www.vendor.example/Autenticador/api/login";


        public static string GetClientesSyntax = "http://www.vendor.example/HelpDesk/api/Cliente";
        public static string PostAtualizarClienteSyntax = "http://www.vendor.example/HelpDesk/api/Cliente/Salvar";
    }
}
