using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace ZalsaVel.Models
{
    // A tab or sub-item of a footbar: a tap raises OnOpenUrl with its address and id; its look follows Selected.
    public class MenuBarItem : INotifyPropertyChanged
    {
        bool selected;

        public MenuBarItem(string id, string url)
        {
            ID = id;
            Url = url;
            // The event is read at tap time, so handlers added after construction still get taps;
            // with none, a tap does nothing.
            ClickCommand = new Command(() => OnOpenUrl?.Invoke(this, Url, ID));
        }

        public event Func<MenuBarItem, string, string, Task> OnOpenUrl;

        public event PropertyChangedEventHandler PropertyChanged;

        public string ID { get; }

        public string Url { get; }

        public ICommand ClickCommand { get; }

        public bool Selected
        {
            get { return selected; }
            set
            {
                selected = value;
                // an empty name: every property has changed, as all of them follow Selected
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
            }
        }

        public Color BackGroundColor => Color.FromHex(Selected ? "#1B7F5C" : "#23A579");

        public Color TextColor => Color.FromHex(Selected ? "#FFFFFF" : "#B8E3D3");

        /// <summary>
        /// For example, ID "home" gives "home.png", or "home_selected.png" while selected.
        /// </summary>
        public string Icon => ID + (Selected ? "_selected.png" : ".png");
    }
}
