/*
 * Shows the about page, whose return button goes back one page in the navigation history and does
 * nothing when there is no earlier page to return to.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace SWOT
{
    public partial class About : PhoneApplicationPage
    {
        // Constructor
        public About()
        {
            InitializeComponent();
        }

        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            if (this.NavigationService.CanGoBack)
            {
                this.NavigationService.GoBack();
            }
        }
    }
}
