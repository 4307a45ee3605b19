/*
 * Lets the user gather words into listBox2 and save them as strengths.txt in isolated storage. It
 * takes column 0 of the bundled CSV word list and keeps typed words in userstrengths.txt. When
 * LayoutRoot loads, listBox1 gets the CSV words followed by the user's earlier words. Choosing a
 * word copies it into listBox2, and a touch on a listBox2 entry removes it. Entered text goes into
 * listBox2, is appended to the user file and is then reread into listBox1. Page state is saved and
 * restored around navigation through the TombstoneHelper extensions.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.IO;
using System.Linq;
using Microsoft.Phone.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Resources;
using TombstoneHelper;

namespace SWOT
{
    public partial class strengths : PhoneApplicationPage
    {
        public strengths()
        {
            InitializeComponent();
        }
        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            this.SaveState();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            this.RestoreState();
        }
        /// <summary>
        /// Each CSV line is split on every comma into one row. A read failure shows the error and
        /// returns the rows gathered up to that point.
        /// </summary>
        public List<string[]> parseCSV()
        {
            List<string[]> Data = new List<string[]>();

            try
            {
                StreamResourceInfo info = Application.GetResourceStream(new Uri("/SWOT;component/ListofWords.csv", UriKind.Relative));
                using (StreamReader readFile = new StreamReader(info.Stream))
                {
                    string line;
                    string[] row;

                    while ((line = readFile.ReadLine()) != null)
                    {
                        row = line.Split(',');
                        Data.Add(row);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return Data;

        }
        private void readuserinput(string directory, string filename)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!store.DirectoryExists(directory))
                {
                    store.CreateDirectory(directory);
                }
                // OpenOrCreate makes an empty file on first use, so a missing user file yields no
                // words instead of an exception.
                using (var stream = store.OpenFile(directory + "\\" + filename, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read))
                {
                    using (var reader = new StreamReader(stream))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // Words already listed from the CSV or an earlier read are skipped, so
                            // rereading after each append adds at most the new word.
                            if (!this.listBox1.Items.Contains(line))
                            {
                                this.listBox1.Items.Add(line);
                            }
                        }
                        reader.Close();
                    }
                }
            }
        }
        private void SaveToFile(ListBox lbox, string directory, string filename)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {

                if (!store.DirectoryExists(directory))
                {
                    store.CreateDirectory(directory);
                }
                // FileMode.Create truncates any earlier save, so the file holds exactly the
                // current listBox2 entries, or nothing if it is empty.
                using (var stream = store.OpenFile(directory + "\\" + filename, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    using (var writer = new StreamWriter(stream))
                    {

                        for (int i = 0; i < lbox.Items.Count; i++)
                        {
                            // Items are read by selecting them one after another, so the loop
                            // changes listBox2's selection and leaves the last entry selected.
                            lbox.SelectedIndex = i;
                            writer.Write(lbox.SelectedItem + "\n");
                        }
                        writer.Close();
                    }
                }
            }
        }
        private void UserSaveToFile(string userinput, string directory, string filename)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {

                if (!store.DirectoryExists(directory))
                {
                    store.CreateDirectory(directory);
                }
                using (var stream = store.OpenFile(directory + "\\" + filename, System.IO.FileMode.Append, System.IO.FileAccess.Write))
                {

                    using (var writer = new StreamWriter(stream))
                    {
                        // WriteLine ends the word with the platform line break rather than the
                        // bare "\n" used by SaveToFile. ReadLine in readuserinput accepts either
                        // ending, so each word still reads back as one line.
                        writer.WriteLine(userinput);
                        writer.Close();
                    }
                }
            }
        }
        private void LayoutRoot_Loaded(object sender, RoutedEventArgs e)
        {
            // Column 0 of every CSV row becomes a listBox1 item; a blank line still yields one
            // empty column. Loaded fires again each time the page is returned to, so words already
            // listed are skipped.
            List<string[]> Data = parseCSV();
            foreach (string[] item in Data)
            {
                if (!this.listBox1.Items.Contains(item[0]))
                {
                    this.listBox1.Items.Add(item[0]);
                }
            }
            // User words are read after the CSV words, so they appear below them in listBox1.
            this.readuserinput("SWOTDir", "userstrengths.txt");
        }

        private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Repeats are allowed: picking "a", then "b", then "a" again lists "a" twice in
            // listBox2.
            this.listBox2.Items.Add(this.listBox1.SelectedItem);
        }

        private void listBox2_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The touch comes before the touched entry is selected, so the entry under the finger
            // is found from the touch point and not from the selection.
            ListBoxItem touched = VisualTreeHelper.FindElementsInHostCoordinates(e.GetPosition(null), this.listBox2).OfType<ListBoxItem>().FirstOrDefault();
            if (touched != null)
            {
                // Items.Remove drops the first equal entry, so with duplicate words an earlier
                // copy may go instead of the touched one; the list looks the same.
                this.listBox2.Items.Remove(touched.Content);
            }
        }

        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            SaveToFile(this.listBox2, "SWOTDir", "strengths.txt");
        }

        private void btnAbout_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
        }

        private void textBox1_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Typing "focus" puts it in listBox2, appends it to userstrengths.txt, and the reread
            // adds it to listBox1 if it is not already there.
            if (this.textBox1.Text != "")
            {
                this.listBox2.Items.Add(this.textBox1.Text);
                UserSaveToFile(this.textBox1.Text, "SWOTDir", "userstrengths.txt");
                readuserinput("SWOTDir", "userstrengths.txt");
            }
            // The box is cleared whether or not any text was handled.
            this.textBox1.Text = "";
        }

        private void textBox1_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Unlike the handler above, this one removes whatever entry listBox2 currently has
        /// selected instead of the one found from the touch point.
        /// </summary>
        private void listBox2_MouseEnter_1(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.listBox2.Items.Remove(this.listBox2.SelectedItem);
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the light theme changes these colours; the dark theme keeps the existing ones.
            if (this.IsLightTheme)
            {
                this.ApplicationTitle.Foreground = new SolidColorBrush(Colors.Yellow);
                this.PageTitle.Foreground = new SolidColorBrush(Colors.Blue);
                this.listBox1.Foreground = new SolidColorBrush(Colors.Yellow);
                this.listBox2.Foreground = new SolidColorBrush(Colors.White);
                this.btnAbout.Foreground = new SolidColorBrush(Colors.White);
                this.btnCreate.Foreground = new SolidColorBrush(Colors.White);
                this.textBox1.BorderBrush = new SolidColorBrush(Colors.Red);
            }
        }
        public bool IsLightTheme
        {
            get
            {
                // The phone sets this resource to Visible only under the light theme, so this is
                // true there and false under the dark theme.
                return (Visibility)Application.Current.Resources["PhoneLightThemeVisibility"] == Visibility.Visible;
            }
        }

        public bool IsDarkTheme
        {
            get
            {
                return (Visibility)Application.Current.Resources["PhoneDarkThemeVisibility"] == Visibility.Visible;
            }
        }
    }
}
