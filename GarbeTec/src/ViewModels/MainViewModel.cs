/*
 * Exposes a fixed greeting string that views can bind to.
 */
using System.Text.Json.Serialization;

namespace GarbeTec.ViewModels
{
    public class MainViewModel : ViewModelBase
    {
        public string Greeting => "Welcome to Avalonia!";
    }
}
