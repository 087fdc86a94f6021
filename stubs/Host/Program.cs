// Stand-in for the Xamarin.Forms phone platform: runs the app on a text screen.
// Shows the screen, then reads one command a line from standard input (tap N, type N text,
// choose N item, date N dd/MM/yyyy, toggle N, tab N, refresh, back, menu, quit) and shows the screen after each.
using System;
using System.Text;

namespace Host
{
    static class Program
    {
        static void Main()
        {
            Console.OutputEncoding = Encoding.UTF8;
            using var telefone = new Telefone();
            Console.WriteLine(telefone.Tela());
            string linha;
            while ((linha = Console.ReadLine()) != null)
            {
                linha = linha.Trim();
                if (linha.Length == 0) continue;
                if (Console.IsInputRedirected) Console.WriteLine("> " + linha);
                if (linha == "quit") break;
                Console.WriteLine(telefone.Executar(linha));
            }
        }
    }
}
