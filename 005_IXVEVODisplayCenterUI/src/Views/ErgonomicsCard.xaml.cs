using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Navigation;
using IXVEVO.DisplayCenter.UI.ErgonomicsTutorial;
using IXVEVO.DisplayCenter.UI.ViewModels;
using IXVEVO.Displays.Log;
using Windows.System;

namespace IXVEVO.DisplayCenter.UI.Views;

public class ErgonomicsCard : UserControl, IComponentConnector
{
	private readonly ILogger logger;

	private ErgonomicsViewModel ergonomicsViewModelObj;

	internal Grid ErgonomicsCards;

	internal Grid PDOBTutorialGrid;

	internal Border Rect_1;

	internal Border Rect_2;

	internal Border Rect_3;

	internal Border Rect_4;

	internal Border Rect_5;

	internal Button DisplaySetUp;

	internal Button SeeBetter;

	internal Button WorkBetter;

	internal Button SitBetter;

	internal Button MoveBetter;

	internal Button FinishLaterButton;

	internal Button FinishButton;

	internal Grid PDOBTutorial_1;

	internal ErgnomicsTutorial1 PDOBTutorial_Page1;

	internal Grid PDOBTutorial_2;

	internal ErgnomicsTutorial2 PDOBTutorial_Page2;

	internal Grid PDOBTutorial_3;

	internal ErgnomicsTutorial3 PDOBTutorial_Page3;

	internal Grid PDOBTutorial_4;

	internal ErgnomicsTutorial4 PDOBTutorial_Page4;

	internal Grid PDOBTutorial_5;

	internal ErgnomicsTutorial5 PDOBTutorial_Page5;

	private bool _contentLoaded;

	public ErgonomicsCard(ILogger loginst, ErgonomicsViewModel viewModel)
	{
		InitializeComponent();
		logger = loginst;
		ergonomicsViewModelObj = viewModel;
		DataContext = ergonomicsViewModelObj;
	}

	public void CloseErgonomicsToolTip()
	{
		try
		{
			PDOBTutorial_Page1.CloseTutorialPage1ToolTip();
			PDOBTutorial_Page2.CloseTutorialPage2ToolTip();
			PDOBTutorial_Page3.CloseTutorialPage3ToolTip();
			PDOBTutorial_Page4.CloseTutorialPage4ToolTip();
			PDOBTutorial_Page5.CloseTutorialPage5ToolTip();
		}
		catch (Exception ex)
		{
			logger.LogException(ex);
		}
	}

	internal void SetSubscribeMsg()
	{
		ergonomicsViewModelObj.SubscribeMsg();
	}

	private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
	{
		Launcher.LaunchUriAsync(e.Uri);
		e.Handled = true;
	}

	[DebuggerNonUserCode]
	[GeneratedCode("PresentationBuildTasks", "10.0.7.0")]
	public void InitializeComponent()
	{
		if (!_contentLoaded)
		{
			_contentLoaded = true;
			Uri resourceLocator = new Uri("/IXVEVO.DisplayCenter.UI;component/views/ergonomicscard.xaml", UriKind.Relative);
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
			ErgonomicsCards = (Grid)target;
			break;
		case 2:
			((Hyperlink)target).RequestNavigate += Hyperlink_RequestNavigate;
			break;
		case 3:
			PDOBTutorialGrid = (Grid)target;
			break;
		case 4:
			Rect_1 = (Border)target;
			break;
		case 5:
			Rect_2 = (Border)target;
			break;
		case 6:
			Rect_3 = (Border)target;
			break;
		case 7:
			Rect_4 = (Border)target;
			break;
		case 8:
			Rect_5 = (Border)target;
			break;
		case 9:
			DisplaySetUp = (Button)target;
			break;
		case 10:
			SeeBetter = (Button)target;
			break;
		case 11:
			WorkBetter = (Button)target;
			break;
		case 12:
			SitBetter = (Button)target;
			break;
		case 13:
			MoveBetter = (Button)target;
			break;
		case 14:
			FinishLaterButton = (Button)target;
			break;
		case 15:
			FinishButton = (Button)target;
			break;
		case 16:
			PDOBTutorial_1 = (Grid)target;
			break;
		case 17:
			PDOBTutorial_Page1 = (ErgnomicsTutorial1)target;
			break;
		case 18:
			PDOBTutorial_2 = (Grid)target;
			break;
		case 19:
			PDOBTutorial_Page2 = (ErgnomicsTutorial2)target;
			break;
		case 20:
			PDOBTutorial_3 = (Grid)target;
			break;
		case 21:
			PDOBTutorial_Page3 = (ErgnomicsTutorial3)target;
			break;
		case 22:
			PDOBTutorial_4 = (Grid)target;
			break;
		case 23:
			PDOBTutorial_Page4 = (ErgnomicsTutorial4)target;
			break;
		case 24:
			PDOBTutorial_5 = (Grid)target;
			break;
		case 25:
			PDOBTutorial_Page5 = (ErgnomicsTutorial5)target;
			break;
		default:
			_contentLoaded = true;
			break;
		}
	}
}
