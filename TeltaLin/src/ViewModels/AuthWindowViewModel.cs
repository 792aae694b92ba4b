/*
 * Derives from ViewModelBase with an empty constructor and no members of its own, so it adds
 * nothing to the base class.
 */
using System.Net.Sockets;
using System.Text.Json;
using TeltaLin.Models;
using TeltaLin.Models.Oper;
using TeltaLin.Models.json;
using System.Net.Http;
using Avalonia.Controls;

namespace TeltaLin.ViewModels {
    class AuthWindowViewModel : ViewModelBase {
        public AuthWindowViewModel() {
        }
    }
}
