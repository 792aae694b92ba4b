/*
 * Shows a message box window: the two-argument constructor sets which buttons are visible and
 * loads an icon bitmap from a file under Assets, while the caption and content properties read and
 * write two text blocks. One click handler, shared by the buttons, stores the pressed button in
 * ButtonPressed and then closes the window. Callers read ButtonPressed after the window closes.
 */
using Avalonia.Controls;
using Avalonia.Media.Imaging;
using Avalonia.Interactivity;
using System.Net.Http;
using Avalonia.Markup.Xaml;
using System.Diagnostics.CodeAnalysis;
using Avalonia.Media;


namespace TeltaLin.Views
{
    public partial class InfoWindow : Window
    {
        Bitmap ImageToView;
        /// <summary>
        /// Left at its default, OK (the first member), if the window closes without a button click,
        /// so that case reads the same as pressing OK.
        /// </summary>
        public ButtonResult ButtonPressed;
        public enum ButtonResult
        {
            OK,
            Cancel,
            Yes,
            No
        }
        public enum Buttons
        {
            OK,
            OKCancel,
            YesNo
        }
        public enum InfoIcon
        {
            Error,
            Forbidden,
            Info,
            Question,
            Stop,
            Warning
        }

        public InfoWindow()
        {
            InitializeComponent(true, true);
            
        }
        public InfoWindow(Buttons buttons, InfoIcon icon)
        {
            // Must run before the two setters below, because they use the named controls that
            // InitializeComponent creates.
            InitializeComponent(true, true);
            ButtonsToShow = buttons;
            MsgIcon = icon;
            
        }

        /// <summary>
        /// Write-only, and it only makes buttons visible and never hides them, so setting it twice
        /// adds up: OK and then YesNo leaves three buttons showing.
        /// </summary>
        public Buttons ButtonsToShow
        {
            set
            {
                switch (value)
                {
                    case Buttons.OK:
                        btnOK.IsVisible = true;
                        break;
                    case Buttons.OKCancel:
                        btnOK.IsVisible = true;
                        btnCancel.IsVisible = true;
                        break;
                    case Buttons.YesNo:
                        btnYes.IsVisible = true;
                        btnNo.IsVisible = true;
                        break;
                }
            }
        }
        /// <summary>
        /// Stop and Error share stop.png, and every icon except Info and Question adds the Warning
        /// style class to btnOK. The relative file paths are resolved against the process's working
        /// directory.
        /// </summary>
        InfoIcon MsgIcon
        {
            set
            {

                switch (value)
                {
                    case InfoIcon.Info:
                        ImageToView = new Bitmap("Assets/info.png");
                        break;
                    case InfoIcon.Question:
                        ImageToView = new Bitmap("Assets/question.png");
                        break;
                    case InfoIcon.Stop:
                        ImageToView = new Bitmap("Assets/stop.png");
                        btnOK.Classes.Add("Warning");
                        break;
                    case InfoIcon.Error:
                        ImageToView = new Bitmap("Assets/stop.png");
                        btnOK.Classes.Add("Warning");
                        break;
                    case InfoIcon.Warning:
                        ImageToView = new Bitmap("Assets/warning.png");
                        btnOK.Classes.Add("Warning");
                        break;
                    case InfoIcon.Forbidden:
                        ImageToView = new Bitmap("Assets/forbidden.png");
                        btnOK.Classes.Add("Warning");
                        break;
                }
                // Placed after the switch so a single assignment covers every case.
                imgIcon.Source = ImageToView;
            }
        }

        public string MsgCaption
        {
            get { return txtTitle.Text; }
            set { txtTitle.Text = value; }
        }
        public string MsgContent
        {
            get { return txtMessage.Text; }
            set { txtMessage.Text = value; }
        }


        /// <summary>
        /// Picks the result from the sender's Name. A button with any other name leaves
        /// ButtonPressed unchanged but still closes the window.
        /// </summary>
        private void Button_Click(object? sender, RoutedEventArgs e)
        {
            switch ((sender as Button).Name)
            {
                case "btnCancel":
                    ButtonPressed = ButtonResult.Cancel;
                    break;
                case "btnOK":
                    ButtonPressed = ButtonResult.OK;
                    break;
                case "btnYes":
                    ButtonPressed = ButtonResult.Yes;
                    break;
                case "btnNo":
                    ButtonPressed = ButtonResult.No;
                    break;
            }
            this.Close();
        }


    }
}
