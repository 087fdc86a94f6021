/*
 * Page for opening a store ticket. The constructor starts loading departments into one picker and
 * all categories into a field. Choosing a department narrows the category picker to that
 * department's categories. Sending checks the input, posts a Ticket through EnviarAPI and closes
 * the page. Carregar is started without being awaited, so departments can appear before the
 * categories have arrived. Errors from loading or sending are shown as an alert with the exception
 * message.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using GalbeTra.API;
using GalbeTra.CTR;
using GalbeTra.Model;
using GalbeTra.Utils;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalbeTra.View
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AbrirTicket : ContentPage
    {
        /// <summary>
        /// Holds every category from the API; choosing a department only filters this list. If no
        /// department has been chosen yet when it is loaded, the filter yields nothing.
        /// </summary>
        ObservableCollection<Categoria> _categorias = new ObservableCollection<Categoria>();

        public AbrirTicket()
        {
            InitializeComponent();
            PickerDepartamento.SelectedIndexChanged += PickerDepartamento_SelectedIndexChanged;
            ButtonEnviar.Clicked += ButtonEnviar_Clicked;
            Carregar();
        }

        async Task Carregar()
        {
            try
            {
                PickerDepartamento.ItemsSource = await ConsumirAPI.ConsumirDepartamento();
                _categorias = await ConsumirAPI.ConsumirCategoria();
            }
            catch (Exception ex)
            {
                await DisplayAlert("Mensagem", ex.Message, "OK");
            }
        }

        /// <summary>
        /// As categorias oferecidas são as do departamento escolhido.
        /// </summary>
        void PickerDepartamento_SelectedIndexChanged(object sender, EventArgs e)
        {
            var departamento = (Departamento)PickerDepartamento.SelectedItem;
            // Keeps the categories whose IdCategoria appears in the department's Categorias, in
            // _categorias order. For example, a department that lists ids 2 and 5 offers only
            // those two categories.
            PickerCategoria.ItemsSource = _categorias.Where(x => departamento.Categorias.Any(y => y.IdCategoria == x.IdCategoria)).ToList();
        }

        async void ButtonEnviar_Clicked(object sender, EventArgs e)
        {
            var categoria = PickerCategoria.SelectedItem as Categoria;
            // The category picker gets items only after a department is chosen, so this check also
            // requires a department.
            if (categoria == null || string.IsNullOrWhiteSpace(EditorProblema.Text))
            {
                await DisplayAlert("Mensagem", "Escolha o departamento e a categoria e descreva o problema!!", "OK");
                return;
            }

            try
            {
                // The subject is the category's description, and the deadline adds the category's
                // PrazoAtendimento days to now. The store comes from Global.IDLOJA.
                await EnviarAPI.EnviarTicket(new Ticket
                {
                    IdLoja = Global.IDLOJA,
                    IdDepartamento = ((Departamento)PickerDepartamento.SelectedItem).IdDepartamento,
                    IdCategoria = categoria.IdCategoria,
                    Assunto = categoria.Descricao,
                    Descricao = EditorProblema.Text,
                    DataAbertura = DateTime.Now,
                    Prazo = DateTime.Now.AddDays(categoria.PrazoAtendimento)
                });
                await DisplayAlert("Mensagem", "Ticket aberto com sucesso!!", "OK");
                // The page closes only after a successful post; on failure it stays open with the
                // typed text.
                await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                await DisplayAlert("Mensagem", ex.Message, "OK");
            }
        }
    }
}
