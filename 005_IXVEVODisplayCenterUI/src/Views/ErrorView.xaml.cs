using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using IXVEVO.DisplayCenter.UI.ViewModels;

namespace IXVEVO.DisplayCenter.UI.Views;

public class ErrorView : UserControl, IComponentConnector
{
	internal TextBlock ErrorHeader;

	internal TextBlock Message;

	private bool _contentLoaded;

	public ErrorView(string header, string message)
	{
		InitializeComponent();
		DataContext = new ErrorViewModel
		{
			ErrorHeader = header,
			ErrorMessage = message
		};
	}

	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "10.0.7.0")]
	public void InitializeComponent()
	{
		if (!_contentLoaded)
		{
			_contentLoaded = true;
			Uri resourceLocator = new Uri("/IXVEVO.DisplayCenter.UI;component/views/errorview.xaml", UriKind.Relative);
			Application.LoadComponent(this, resourceLocator);
		}
	}

	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "10.0.7.0")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	void IComponentConnector.Connect(int connectionId, object target)
	{
		switch (connectionId)
		{
		case 1:
			ErrorHeader = (TextBlock)target;
			break;
		case 2:
			Message = (TextBlock)target;
			break;
		default:
			_contentLoaded = true;
			break;
		}
	}
}
