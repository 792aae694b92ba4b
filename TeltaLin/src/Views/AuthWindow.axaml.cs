using Avalonia.Controls;
using Avalonia.Interactivity;
using System;
using TeltaLin.DAO;
using TeltaLin.Models.json;
using static TeltaLin.Views.InfoWindow;

namespace TeltaLin.Views;

public partial class AuthWindow : Window {
    public AuthWindow() {
        InitializeComponent();
        // Focus waits for attachment to the visual tree, so typing starts in the login box.
        txtLogin.AttachedToVisualTree += (s, e) => txtLogin.Focus();
    }

    /// <summary>
    /// True only when DoLogin and the operator request returned without throwing; any other close
    /// leaves it false.
    /// </summary>
    public bool loggedin { get; set; } = false;

    /// <summary>
    /// The signed-in operator, read from the server after a good sign-in.
    /// </summary>
    public jsonOperator currentOper { get; set; }

    private void btnLogin_Click(object? sender, RoutedEventArgs args) {
        loggedin = false;
        try {
            HTTPUtils.DoLogin(txtLogin.Text, txtPassword.Text);
            currentOper = HTTPUtils.GetRequest<jsonOperator>("operators/current");
            loggedin = true;
            Close();
        } catch (Exception e) {
            InfoWindow ew = new InfoWindow(Buttons.OK, InfoIcon.Stop) {
                MsgContent = e.InnerException is not null ? e.Message + "\r\n" + e.InnerException.Message : e.Message,
                MsgCaption = "Ошибка выполнения"
                , Title = "Телеграммы"
            };
            ew.ShowDialog(this);
        }
    }

    public void Window_KeyUp(object sender, Avalonia.Input.KeyEventArgs args) {
        if (args.Key == Avalonia.Input.Key.Enter) {
            // Enter anywhere in the window submits.
            btnLogin_Click(sender, new RoutedEventArgs());
        }
    }

}
