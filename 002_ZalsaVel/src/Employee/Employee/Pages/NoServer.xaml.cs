using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Device = Xamarin.Forms.Device;

namespace ZalsaVel.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoServer : ContentPage
    {
        public NoServer()
        {
            InitializeComponent();
        }
    
        private void CallPhoneNumber(string phoneNumber)
        {
        }
    }
}
