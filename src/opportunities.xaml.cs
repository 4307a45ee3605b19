/*
 * Lets the user gather words into listBox2 and save them as opportunities.txt in isolated storage.
 * On load, listBox1 is filled from the third column of a bundled CSV word list and then from the
 * words the user typed earlier, which are kept in useropportunities.txt. Choosing a word in
 * listBox1 copies it to listBox2, and touching a listBox2 entry removes it. Typed text is added to
 * listBox2, appended to the user file and merged into listBox1. Page state is saved on leaving and
 * restored on arrival through the TombstoneHelper extensions.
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
    public partial class opportunities : PhoneApplicationPage
    {
        public opportunities()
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
        private void SaveToFile(ListBox lbox, string directory, string filename)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {

                if (!store.DirectoryExists(directory))
                {
                    store.CreateDirectory(directory);
                }
                // FileMode.Create truncates an existing file, so each save replaces the previous
                // list, and an empty list box leaves an empty file.
                using (var stream = store.OpenFile(directory + "\\" + filename, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    using (var writer = new StreamWriter(stream))
                    {

                        for (int i = 0; i < lbox.Items.Count; i++)
                        {
                            // Each item is reached by selecting it, so the loop moves the list
                            // box's selection and leaves the last item selected. For items "a",
                            // "b" and "c" the file holds "a\nb\nc\n".
                            lbox.SelectedIndex = i;
                            writer.Write(lbox.SelectedItem + "\n");
                        }
                        writer.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Splits each CSV line on every comma, with no quoting, so "x,y,z" gives three columns. If
        /// reading fails, the error text is shown and the rows read before the failure are still
        /// returned, possibly none.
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
        private void listBox1_Loaded(object sender, RoutedEventArgs e)
        {
            List<string[]> Data = parseCSV();
            foreach (string[] item in Data)
            {
                // The opportunities word is in column 2, so a CSV line with fewer than three
                // columns throws IndexOutOfRangeException here. Loaded fires again each time the
                // page is returned to, so words already listed are skipped.
                if (!this.listBox1.Items.Contains(item[2]))
                {
                    this.listBox1.Items.Add(item[2]);
                }
            }
            // User-typed words are merged after the CSV words, so they follow them in listBox1,
            // and any word already listed is skipped.
            this.readuserinput("SWOTDir", "useropportunities.txt");
        }

        private void listBox2_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The touch comes before the touched entry is selected, so the entry under the finger
            // is found from the touch point and not from the selection.
            ListBoxItem touched = VisualTreeHelper.FindElementsInHostCoordinates(e.GetPosition(null), this.listBox2).OfType<ListBoxItem>().FirstOrDefault();
            if (touched != null)
            {
                // Items.Remove drops the first equal entry, so when a word is listed twice an
                // earlier copy may go instead of the touched one; the list looks the same either
                // way.
                this.listBox2.Items.Remove(touched.Content);
            }
        }

        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            // Only listBox2 is written; listBox1 is rebuilt from the CSV and the user file on each
            // load.
            SaveToFile(this.listBox2, "SWOTDir", "opportunities.txt");
        }

        private void btnAbout_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
        }

        private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // listBox2 accepts repeats: picking a word, then another, then the first again lists
            // the first word twice.
            this.listBox2.Items.Add(this.listBox1.SelectedItem);
        }

        private void textBox1_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the light theme gets these colours; under the dark theme the page keeps its
            // existing colours.
            if (this.IsLightTheme)
            {
                this.ApplicationTitle.Foreground = new SolidColorBrush(Colors.Yellow);
                this.PageTitle.Foreground = new SolidColorBrush(Colors.Blue);
                this.listBox1.Foreground = new SolidColorBrush(Colors.Yellow);
                this.listBox2.Foreground = new SolidColorBrush(Colors.White);
                this.textBox1.BorderBrush = new SolidColorBrush(Colors.Red);
                this.btnAbout.Foreground = new SolidColorBrush(Colors.White);
                this.btnCreate.Foreground = new SolidColorBrush(Colors.White);
            }
        }
        public bool IsLightTheme
        {
            get
            {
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

        private void textBox1_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)    
        {
            // Non-empty text goes through three steps in order. It is shown in listBox2, appended
            // to the user file, and then the file is reread so the word also joins listBox1.
            // Typing "growth" therefore puts it in listBox2 and at the end of listBox1, unless
            // listBox1 already has it. The box is cleared in every case.
            if (this.textBox1.Text != "")
            {
                this.listBox2.Items.Add(this.textBox1.Text);
                UserSaveToFile(this.textBox1.Text, "SWOTDir", "useropportunities.txt");
                readuserinput("SWOTDir", "useropportunities.txt");
            }
            this.textBox1.Text = "";

        }
        private void readuserinput(string directory, string filename)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!store.DirectoryExists(directory))
                {
                    store.CreateDirectory(directory);
                }
                // OpenOrCreate makes an empty file on first use, so a missing file reads as no
                // words instead of throwing.
                using (var stream = store.OpenFile(directory + "\\" + filename, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read))
                {
                    using (var reader = new StreamReader(stream))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // Words already in listBox1, from the CSV or an earlier read, are
                            // skipped, so rereading after each append adds at most the new word.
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
        private void UserSaveToFile(string userinput, string directory, string filename)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {

                if (!store.DirectoryExists(directory))
                {
                    store.CreateDirectory(directory);
                }
                // Append keeps the earlier words and adds this one after them. The trailing "\n"
                // makes the next word start on a new line.
                using (var stream = store.OpenFile(directory + "\\" + filename, System.IO.FileMode.Append, System.IO.FileAccess.Write))
                {

                    using (var writer = new StreamWriter(stream))
                    {
                        writer.Write(userinput + "\n");
                        writer.Close();
                    }
                }
            }
        }
    }
}
