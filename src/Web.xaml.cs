/*
 * Window that loads its XAML, then navigates Browser to url.
 */
using System.Windows;

namespace Launcher
{
    public partial class Web : Window
    {
        public Web(string url)
        {
            InitializeComponent();
            Browser.Navigate(url);
        }
    }
}
