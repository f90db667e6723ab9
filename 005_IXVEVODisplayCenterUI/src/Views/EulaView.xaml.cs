using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;
using IXVEVO.DisplayCenter.SDKBridge.Interfaces;
using IXVEVO.DisplayCenter.UI.Resources;
using IXVEVO.Displays.Log;
using IXVEVO.Displays.Utilities;
using Windows.System;

namespace IXVEVO.DisplayCenter.UI.Views;

public class EulaView : UserControl, IComponentConnector, IStyleConnector
{
	public delegate void EulaAcceptEventHndlr(bool eulaAccepted);

	private readonly ILogger logger;

	private readonly IDisplayHandler _displayHandler;

	internal Grid EulaCard;

	internal RichTextBox richtxt;

	internal CheckBox EulaCheck;

	private bool _contentLoaded;

	public event EulaAcceptEventHndlr EulaEvent;

	public EulaView(ILogger loggerInstance, IDisplayHandler displayHandler)
	{
		logger = loggerInstance;
		_displayHandler = displayHandler;
		InitializeComponent();
		GetEulaFile();
	}

	private void GetEulaFile()
	{
		using MemoryStream stream = new MemoryStream(HP_RTF_Resources.HP_EULA_Content);
		richtxt.SelectAll();
		richtxt.Selection.Load(stream, DataFormats.Rtf);
	}

	private void HyperlinkEulaRequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
	{
		try
		{
			Launcher.LaunchUriAsync(e.Uri);
			e.Handled = true;
		}
		catch (Exception ex)
		{
			logger.LogException(ex);
		}
	}

	private void ApplyClick(object sender, RoutedEventArgs e)
	{
		try
		{
			_displayHandler.ClearSettingsOnUnInstalling();
		}
		catch (Exception ex)
		{
			logger.LogException(ex);
		}
		RegistryHandler.WriteBaseKey("EULA", 1, "SOFTWARE\\IXVEVO\\DisplayCenter");
		if (this.EulaEvent != null)
		{
			this.EulaEvent(true);
		}
	}

	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "10.0.7.0")]
	public void InitializeComponent()
	{
		if (!_contentLoaded)
		{
			_contentLoaded = true;
			Uri resourceLocator = new Uri("/IXVEVO.DisplayCenter.UI;component/views/eulaview.xaml", UriKind.Relative);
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
			EulaCard = (Grid)target;
			break;
		case 2:
			richtxt = (RichTextBox)target;
			break;
		case 4:
			EulaCheck = (CheckBox)target;
			break;
		case 5:
			((Button)target).Click += ApplyClick;
			break;
		default:
			_contentLoaded = true;
			break;
		}
	}

	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "10.0.7.0")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	void IStyleConnector.Connect(int connectionId, object target)
	{
		if (connectionId == 3)
		{
			EventSetter eventSetter = new EventSetter();
			eventSetter.Event = System.Windows.Documents.Hyperlink.RequestNavigateEvent;
			eventSetter.Handler = new System.Windows.Navigation.RequestNavigateEventHandler(HyperlinkEulaRequestNavigate);
			((Style)target).Setters.Add(eventSetter);
		}
	}
}
