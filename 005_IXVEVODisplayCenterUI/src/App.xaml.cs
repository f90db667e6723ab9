/*
 * The program's start: builds the services through ServicesRegistration, keeps the provider for
 * the views and view models that resolve from it, applies the saved theme (ThemeChanger.GetTheme,
 * which nothing else calls) and shows the main window.
 */
using IXVEVO.DisplayCenter.UI.Helpers;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;

namespace IXVEVO.DisplayCenter.UI
{
    public partial class App : Application
    {
        public static IServiceProvider ServiceProvider { get; private set; }

        private void OnStartup(object sender, StartupEventArgs e)
        {
            var services = new ServiceCollection();
            ServicesRegistration.RegisterServices(services);
            ServiceProvider = services.BuildServiceProvider();
            ServicesRegistration.Scope = ServiceProvider.CreateScope();
            ThemeChanger.GetTheme();
            ServiceProvider.GetRequiredService<MainWindow>().Show();
        }
    }
}
