using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.IO;
using System.Windows.Resources;
using TombstoneHelper;

namespace SWOT
{
    public partial class weaknesses : PhoneApplicationPage
    {
        public weaknesses()
        {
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

        /// <summary>
        /// Replaces directory\filename with one "\n"-terminated line per entry of lbox; an empty
        /// list gives an empty file. The folder is created first because OpenFile will not create
        /// it.
        /// </summary>
        private void SaveToFile(ListBox lbox, string directory, string filename)
        {
            using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!isoFile.DirectoryExists(directory))
                {
                    isoFile.CreateDirectory(directory);
                }

                // FileMode.Create truncates any earlier save, so only the current list is kept.
                using (IsolatedStorageFileStream isoFileStream = isoFile.OpenFile(directory + "\\" + filename, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    using (StreamWriter writer = new StreamWriter(isoFileStream))
                    {
                        for (int i = 0; i < lbox.Items.Count; i++)
                        {
                            // Entries are read by selecting each row in turn. This moves lbox's
                            // selection, fires its SelectionChanged along the way, and leaves the
                            // last row selected afterwards.
                            lbox.SelectedIndex = i;
                            writer.Write(lbox.SelectedItem + "\n");
                        }

                        writer.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Returns every line of the bundled ListofWords.csv split at each comma, with no quote
        /// handling; the line x,y,z becomes the three fields x, y and z.
        /// </summary>
        public List<string[]> parseCSV()
        {

            List<string[]> parsedData = new List<string[]>();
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
                        parsedData.Add(row);
                    }
                }
            }
            catch (Exception e)
            {
                // On any exception the message is shown and the rows gathered so far are returned,
                // which may be none.
                MessageBox.Show(e.Message);
            }
            return parsedData;
        }

        private void listBox1_Loaded(object sender, RoutedEventArgs e)
        {
            // The resource is parsed afresh on every load.
            List<string[]> parsedData = parseCSV();

            // Loaded fires again each time the page is returned to, so words already listed are
            // skipped.
            foreach (string[] word in parsedData)
            {
                // Uses index 1, the second field: a row a,b,c adds b. A row without a comma has
                // only one field, so word[1] throws an IndexOutOfRangeException that is not caught
                // here.
                if (!listBox1.Items.Contains(word[1]))
                {
                    listBox1.Items.Add(word[1]);
                }
            }

            // User words are added after the CSV words; equal strings already present are skipped.
            readuserinput("SWOTDir", "userweaknesses.txt");
        }

        /// <summary>
        /// A touch on the chosen list removes the touched entry; the saved file changes only when
        /// Create is pressed.
        /// </summary>
        private void listBox2_MouseEnter(object sender, MouseEventArgs e)
        {
            // The touch comes before the touched entry is selected, so the entry under the finger
            // is found from the touch point and not from the selection.
            ListBoxItem touched = VisualTreeHelper.FindElementsInHostCoordinates(e.GetPosition(null), listBox2).OfType<ListBoxItem>().FirstOrDefault();
            if (touched != null)
            {
                // Content is the added string itself; with duplicate entries Remove takes out the
                // first equal one, not necessarily the one touched.
                listBox2.Items.Remove(touched.Content);
            }
        }
        private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // Adds the newly selected word to listBox2, allowing repeats there.
            listBox2.Items.Add(listBox1.SelectedItem);
        }

        private void listBox2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            // Writes listBox2 as it stands into weaknesses.txt, replacing the earlier content.
            SaveToFile(listBox2, "SWOTDir", "weaknesses.txt");
        }

        private void btnAbout_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
        }

        private void listBox1_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            // Same action as listBox1_SelectionChanged: the selected word is appended to listBox2.
            listBox2.Items.Add(listBox1.SelectedItem);
        }

        private void textBox1_MouseLeave(object sender, MouseEventArgs e)
        {

        }

        //checks if the theme is in light mode
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Colours change only in the light theme; otherwise the page keeps its declared
            // colours.
            if (this.IsLightTheme)
            {
                //change things in the phone.
                ApplicationTitle.Foreground = new SolidColorBrush(Colors.Yellow);

                PageTitle.Foreground = new SolidColorBrush(Colors.Blue);

                listBox1.Foreground = new SolidColorBrush(Colors.Yellow);

                listBox2.Foreground = new SolidColorBrush(Colors.White);

                btnAbout.Foreground = new SolidColorBrush(Colors.White);

                btnCreate.Foreground = new SolidColorBrush(Colors.White);

                textBox1.BorderBrush = new SolidColorBrush(Colors.Red);
            }


        }
        //if theme is light
        public bool IsLightTheme
        {
            get
            {
                // The phone puts these theme resources into the application resources, so they are
                // looked up there and not in the page's own resources.
                return (Visibility)(Application.Current.Resources["PhoneLightThemeVisibility"]) == Visibility.Visible;
            }
        }
        //if theme is dark
        public bool IsDarkTheme
        {
            get
            {
                // Same lookup as IsLightTheme, made against the phone's dark-theme visibility
                // resource.
                return (Visibility)(Application.Current.Resources["PhoneDarkThemeVisibility"]) == Visibility.Visible;
            }
        }

        /// <summary>
        /// Handles a touch on textBox1. Non-empty text, spaces included, is added to listBox2 and
        /// appended to userweaknesses.txt; empty text adds nothing.
        /// </summary>
        private void textBox1_MouseEnter(object sender, MouseEventArgs e)
        {
            if (textBox1.Text != "")
            {
                listBox2.Items.Add(textBox1.Text);
                UserSaveToFile(textBox1.Text, "SWOTDir", "userweaknesses.txt");

                // The file is read back in full, but words already in listBox1 are skipped, so the
                // new word appears there at most once even if it was typed before.
                readuserinput("SWOTDir", "userweaknesses.txt");
            }
            // The box is emptied either way, so a later touch starts from blank text.
            textBox1.Text = "";
        }

        /// <summary>
        /// Adds each line of directory\filename to listBox1 when no equal string is present. A
        /// missing folder is created, and OpenOrCreate creates a missing file empty, so the first
        /// run reads nothing and raises no error.
        /// </summary>
        private void readuserinput(string directory, string filename)
        {
            using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!isoFile.DirectoryExists(directory))
                {
                    isoFile.CreateDirectory(directory);
                }

                // Read access with OpenOrCreate is enough to create the empty file when it does
                // not exist yet.
                using (IsolatedStorageFileStream isoFileStream = isoFile.OpenFile(directory + "\\" + filename, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read))
                {
                    using (StreamReader sr = new StreamReader(isoFileStream))
                    {
                        String line;

                        while ((line = sr.ReadLine()) != null)
                        {
                            //If the word is not already there, then we will add it
                            if (!listBox1.Items.Contains(line))
                            {
                                listBox1.Items.Add(line);
                            }
                        }
                        sr.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Adds one word and a "\n" to the end of directory\filename, creating the folder and the
        /// file as needed.
        /// </summary>
        private void UserSaveToFile(string userinput, string directory, string filename)
        {
            using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!isoFile.DirectoryExists(directory))
                {
                    isoFile.CreateDirectory(directory);
                }

                // Append mode preserves earlier words; a word typed twice is stored twice.
                using (IsolatedStorageFileStream isoFileStream = isoFile.OpenFile(directory + "\\" + filename, System.IO.FileMode.Append, System.IO.FileAccess.Write))
                {
                    using (StreamWriter writer = new StreamWriter(isoFileStream))
                    {
                        writer.Write(userinput + "\n");

                        writer.Close();
                    }
                }
            }
        }
    }
}
