/*
 * Holds an authentication result: a flag, creation and expiration text, an access token and a
 * message.
 */
namespace GalbeTra.ConfiguracaoAPI
{
    public class Token
    {
      public bool Authenticated { get; set; }
      public string Created { get; set; }
      public string Expiration { get; set; }
      public string AccessToken { get; set; }
      public string Message { get; set; }
    }
}
