/*
 * Shows a saved SWOT analysis. When the layout root loads, the four files in the SWOTDir folder of
 * the app's isolated storage are read line by line into listBox1 to listBox4, in the order
 * strengths, weaknesses, opportunities, threats. If anything in that read throws, the user is told
 * and the page goes back to the previous page when it can. Touching an entry in any of the four
 * lists removes it through one shared helper. Page state is saved with SaveState when the page is
 * left and restored with RestoreState when it is entered.
 */
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.IO;
using TombstoneHelper;

namespace SWOT
{
    public partial class Summary : PhoneApplicationPage
    {
        public Summary()
        {
            // Builds the controls declared in the page's XAML; the Loaded handlers below rely on
            // listBox1 to listBox4 existing by then.
            InitializeComponent();
        }

        // When page is exited.
        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            this.SaveState();
        }

        // When page is Entered.
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            this.RestoreState();
        }

        private void LayoutRoot_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void listBox1_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void LayoutRoot_Loaded_1(object sender, RoutedEventArgs e)
        {
            try
            {                
                // The store handle is disposed once all four files are read, and each stream is
                // closed only by the using block around its reader.
                IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication();

                // OpenOrCreate creates strengths.txt empty if it is missing, so the list simply
                // stays empty. A missing SWOTDir folder makes OpenFile throw instead, which sends
                // control to the catch.
                IsolatedStorageFileStream isoFileStream = isoFile.OpenFile("SWOTDir\\strengths.txt", System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read);

                using (StreamReader reader = new StreamReader(isoFileStream))
                {
                    // EndOfStream is checked before each ReadLine, so an empty file adds nothing
                    // and a last line without a newline is still added.
                    while (!reader.EndOfStream)
                    {
                        listBox1.Items.Add(reader.ReadLine());
                    }
                }

                isoFileStream = isoFile.OpenFile("SWOTDir\\weaknesses.txt", System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read);

                using (StreamReader reader = new StreamReader(isoFileStream))
                {
                    while (!reader.EndOfStream)
                    {
                        listBox2.Items.Add(reader.ReadLine());
                    }
                }

                isoFileStream = isoFile.OpenFile("SWOTDir\\opportunities.txt", System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read);

                using (StreamReader reader = new StreamReader(isoFileStream))
                {
                    while (!reader.EndOfStream)
                    {
                        listBox3.Items.Add(reader.ReadLine());
                    }
                }

                isoFileStream = isoFile.OpenFile("SWOTDir\\threats.txt", System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read);

                using (StreamReader reader = new StreamReader(isoFileStream))
                {
                    while (!reader.EndOfStream)
                    {
                        listBox4.Items.Add(reader.ReadLine());
                    }
                }

                isoFile.Dispose();
            }
            catch
            {
                // Any exception from opening or reading any of the four files lands here. Lists
                // filled before the failure keep the entries already added.
                MessageBox.Show("Cannot use blank file, please create files!");

                //checks to see if can go backwards
                if (NavigationService.CanGoBack)
                {
                    NavigationService.GoBack();
                }
            }
        }

        private void listBox1_Loaded_1(object sender, RoutedEventArgs e)
        {

        }
        private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        /// <summary>
        /// Removing the touched item only changes what is shown; the files on the phone are left
        /// as they were.
        /// </summary>
        private void listBox1_MouseEnter(object sender, MouseEventArgs e)
        {
            RemoveTouched(listBox1, e);
        }
        private void listBox2_MouseEnter(object sender, MouseEventArgs e)
        {
            RemoveTouched(listBox2, e);
        }

        private void listBox3_MouseEnter(object sender, MouseEventArgs e)
        {
            RemoveTouched(listBox3, e);
        }

        private void listBox4_MouseEnter(object sender, MouseEventArgs e)
        {
            RemoveTouched(listBox4, e);
        }

        // The touch comes before the touched entry is selected, so the entry under the finger is
        // found from the touch point and not from the selection.
        private void RemoveTouched(ListBox lbox, MouseEventArgs e)
        {
            // GetPosition(null) gives the touch point relative to the whole page, the frame
            // FindElementsInHostCoordinates expects. The hits are limited to lbox's own subtree,
            // and the first ListBoxItem among them is taken.
            ListBoxItem touched = VisualTreeHelper.FindElementsInHostCoordinates(e.GetPosition(null), lbox).OfType<ListBoxItem>().FirstOrDefault();
            if (touched != null)
            {
                // Content is the string that was added, because the list box wraps each added
                // string in a ListBoxItem. Items.Remove drops the first equal string, so with two
                // identical entries the earlier one is removed.
                lbox.Items.Remove(touched.Content);
            }
        }
    }
}
