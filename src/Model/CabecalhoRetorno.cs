/*
 * Plain holder for an error flag and a message, with no change notification of its own.
 */
namespace GalbeTra.Model
{
    public class CabecalhoRetorno
    {
        public bool erro { get; set; }
        public string mensagem { get; set; }
    }
}
