/*
 * Page with one tappable number that, when tapped, asks the device to dial a fixed phone number
 * through a tel URI.
 */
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
    
        private void OnNumberTapped(object sender, System.EventArgs e)
        {
            CallPhoneNumber("13800000000");
        }

        private void CallPhoneNumber(string phoneNumber)
        {
            // The tel scheme hands the number to the platform's dialer instead of loading it as a
            // web address.
            Device.OpenUri(new System.Uri("tel:" + phoneNumber));
        }
    }
}
