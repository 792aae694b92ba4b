/*
 * A modal message box. The constructor shows the requested buttons and loads the icon bitmap, and
 * the caption and message go into text blocks through properties. A button click stores its result
 * in ButtonPressed and then closes the window. ShowError builds an OK window with the error icon
 * from an exception's message and returns the ShowDialog task.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Media.Imaging;
using System;

namespace TeltaLin.Views;

public partial class InfoWindow : Window {
	public enum ButtonResult { OK, Cancel, Yes, No}
	public enum Buttons { OK, OKCancel, YesNo }
	public enum InfoIcon { Error, Forbidden, Info, Question, Stop, Warning }

	private Bitmap ImageToView;

	/// <summary>
	/// Keeps the enum default, OK, until a button is clicked, so a window closed without a click
	/// reads as OK.
	/// </summary>
	public ButtonResult ButtonPressed;

	public InfoWindow( ) {
		InitializeComponent( );
	}
	public InfoWindow(Buttons buttons, InfoIcon icon) {
		InitializeComponent( );
		ButtonsToShow = buttons;
		MsgIcon = icon;
	}
	/// <summary>
	/// The setter only ever sets IsVisible to true, so a second assignment adds buttons and never
	/// hides the earlier ones.
	/// </summary>
	public Buttons ButtonsToShow {
		set {
			switch (value) {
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
	/// Stop and Error load the same image. Every icon except Info and Question also adds the Orange
	/// class to the OK button.
	/// </summary>
	private InfoIcon MsgIcon {
		set {
			switch (value) {
				case InfoIcon.Info:
					ImageToView = new Bitmap("Assets/info.png");
					break;
				case InfoIcon.Question:
					ImageToView = new Bitmap("Assets/question.png");
					break;
				case InfoIcon.Stop:
					ImageToView = new Bitmap("Assets/stop.png");
					btnOK.Classes.Add("Orange");
					break;
				case InfoIcon.Error:
					ImageToView = new Bitmap("Assets/stop.png");
					btnOK.Classes.Add("Orange");
					break;
				case InfoIcon.Warning:
					ImageToView = new Bitmap("Assets/warning.png");
					btnOK.Classes.Add("Orange");
					break;
				case InfoIcon.Forbidden:
					ImageToView = new Bitmap("Assets/forbidden.png");
					btnOK.Classes.Add("Orange");
					break;
			}
			imgIcon.Source = ImageToView;
		}
	}
	/// <summary>
	/// Shows a failed request's message over owner, as the operator's screens report errors.
	/// </summary>
	public static Task ShowError(Window owner, Exception ex) {
		InfoWindow infoWindow = new InfoWindow(Buttons.OK, InfoIcon.Error) {
			MsgContent = ex.Message,
			MsgCaption = "Ошибка",
			Title = "Телеграммы"
		};
		return infoWindow.ShowDialog(owner);
	}
	public string MsgCaption {
		get => txtTitle.Text;
		set => txtTitle.Text = value;
	}
	public string MsgContent {
		get => txtMessage.Text;
		set => txtMessage.Text = value;
	}

	private void Button_Click(Object sender, RoutedEventArgs e) {
		// A sender whose Name matches no case leaves ButtonPressed unchanged, but the window still
		// closes.
		switch ((sender as Button).Name) {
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
		this.Close( );
	}
}
