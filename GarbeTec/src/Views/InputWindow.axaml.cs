/*
 * Modal text prompt whose Prompt and RetValue map straight onto its two text boxes; the button
 * closes it with the result "OK".
 */
using Avalonia.Controls;
using Avalonia.Interactivity;

namespace GarbeTec.Views;

public partial class InputWindow : Window {
    public InputWindow() {
        InitializeComponent();
    }

    public string Prompt {
        get {
            return txtPrompt.Text;
        }
        set {
            txtPrompt.Text = value;
        }
    }

    public string RetValue {
        get {
            return txtInput.Text;
        }
        set {
            txtInput.Text = value;
        }
    }

    void Button_Click(object sender, RoutedEventArgs e) {
        // The typed text is then read back through RetValue.
        Close("OK");
    }

}
