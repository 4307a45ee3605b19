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
    public partial class threats : PhoneApplicationPage
    {
        public threats()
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
        /// Writes every entry of lbox to directory\filename, one per line, replacing whatever the
        /// file held; an empty list leaves an empty file. The folder is created first because
        /// OpenFile does not create missing folders.
        /// </summary>
        private void SaveToFile(ListBox lbox, string directory, string filename)
        {
            using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!isoFile.DirectoryExists(directory))
                {
                    isoFile.CreateDirectory(directory);
                }

                // FileMode.Create truncates an existing file, so the file matches the list as it
                // is now instead of adding to earlier saves.
                using (IsolatedStorageFileStream isoFileStream = isoFile.OpenFile(directory + "\\" + filename, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    using (StreamWriter writer = new StreamWriter(isoFileStream))
                    {
                        for (int i = 0; i < lbox.Items.Count; i++)
                        {
                            // Each entry is reached by selecting it and reading SelectedItem. The
                            // save therefore moves lbox's selection through the rows, raising
                            // SelectionChanged as it goes, and leaves the last row selected.
                            lbox.SelectedIndex = i;
                            // Example: with entries "Rival" and "Cost" the file ends up holding
                            // "Rival\nCost\n".
                            writer.Write(lbox.SelectedItem + "\n");
                        }

                        writer.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the bundled ListofWords.csv resource and returns each line as an array of its
        /// comma-separated fields. Splitting happens at every comma with no quote handling, so the
        /// line a,"b,c" gives three fields: a, "b and c".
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
                // Any failure is shown in a message box, and the rows read before it are still
                // returned, so callers may get an empty list.
                MessageBox.Show(e.Message);
            }
            return parsedData;
        }
        private void listBox1_KeyDown(object sender, KeyEventArgs e)
        {
            // Copies whatever is selected in listBox1 when a key is pressed; listBox2 may then
            // hold the same word more than once.
            listBox2.Items.Add(listBox1.SelectedItem);
        }

        private void listBox1_Loaded(object sender, RoutedEventArgs e)
        {
            // The CSV resource is parsed again on every load of the list.
            List<string[]> parsedData = parseCSV();

            // Loaded fires again each time the page is returned to, so words already listed are
            // skipped.
            foreach (string[] word in parsedData)
            {
                // Takes the fourth field, index 3: a row a,b,c,d contributes d. A row with fewer
                // than four fields makes word[3] throw an IndexOutOfRangeException, which is not
                // caught here.
                if (!listBox1.Items.Contains(word[3]))
                {
                    listBox1.Items.Add(word[3]);
                }
            }

            // The user's own words are merged after the CSV words, so they appear below them.
            readuserinput("SWOTDir", "userthreats.txt");
        }

        private void listBox2_MouseEnter(object sender, MouseEventArgs e)
        {
            // The touch comes before the touched entry is selected, so the entry under the finger
            // is found from the touch point and not from the selection.
            ListBoxItem touched = VisualTreeHelper.FindElementsInHostCoordinates(e.GetPosition(null), listBox2).OfType<ListBoxItem>().FirstOrDefault();
            if (touched != null)
            {
                // Content is the string the list box wrapped in the touched ListBoxItem. Remove
                // drops the first equal string, so with duplicates the earliest copy goes;
                // threats.txt is untouched until Create is pressed.
                listBox2.Items.Remove(touched.Content);
            }
        }

        private void btnCreate_Click(object sender, RoutedEventArgs e)
        {
            // Overwrites threats.txt, the file the summary page shows as its fourth list, with
            // listBox2 as it stands now.
            SaveToFile(listBox2, "SWOTDir", "threats.txt");
        }

        private void btnAbout_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
        }

        private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each newly selected word is appended to listBox2. Choosing the word that is already
            // selected raises no change, so it is not added again until another word has been
            // selected in between.
            listBox2.Items.Add(listBox1.SelectedItem);
        }

        private void textBox1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        //checks if the theme is in light mode
        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the light theme is recoloured; in the dark theme the colours stay as the page
            // declared them.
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
                // These theme resources are defined by the phone in the application resources,
                // which the page's own resources do not reach.
                return (Visibility)(Application.Current.Resources["PhoneLightThemeVisibility"]) == Visibility.Visible;
            }
        }
        //if theme is dark
        public bool IsDarkTheme
        {
            get
            {
                // Mirrors IsLightTheme, using the phone's dark-theme visibility resource instead.
                return (Visibility)(Application.Current.Resources["PhoneDarkThemeVisibility"]) == Visibility.Visible;
            }
        }
        /// <summary>
        /// Takes the typed text when textBox1 is touched. It goes into listBox2 for this analysis
        /// and into userthreats.txt, so it is offered in listBox1 from now on. Empty text adds
        /// nothing; any other text, even spaces only, is taken.
        /// </summary>
        private void textBox1_MouseEnter(object sender, MouseEventArgs e)
        {
            if (textBox1.Text != "")
            {
                listBox2.Items.Add(textBox1.Text);
                UserSaveToFile(textBox1.Text, "SWOTDir", "userthreats.txt");

                // Rereads the whole of userthreats.txt. Lines already in listBox1 are skipped, so
                // only the word just appended is new; typing "Rival" twice appends it twice to the
                // file but lists it once in listBox1.
                readuserinput("SWOTDir", "userthreats.txt");
            }
            // Cleared in both branches, so the next touch does not add the same text again.
            textBox1.Text = "";
        }

        private void textBox1_MouseLeave(object sender, MouseEventArgs e)
        {

        }

        private void textBox1_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void textBox1_SelectionChanged(object sender, RoutedEventArgs e)
        {

        }

        private void textBox1_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            
        }

        /// <summary>
        /// Appends each line of directory\filename to listBox1 unless an equal string is already
        /// there. The folder is created if missing, and OpenOrCreate creates an empty file on first
        /// use, so a new user gets no extra words and no error.
        /// </summary>
        private void readuserinput(string directory, string filename)
        {
            using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!isoFile.DirectoryExists(directory))
                {
                    isoFile.CreateDirectory(directory);
                }

                using (IsolatedStorageFileStream isoFileStream = isoFile.OpenFile(directory + "\\" + filename, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Read))
                {
                    using (StreamReader sr = new StreamReader(isoFileStream))
                    {
                        String line;

                        // ReadLine strips the line ending, so words written with "\n" come back as
                        // the bare word. An empty line in the file is added once as an empty
                        // entry.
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
        /// Appends one word followed by "\n" to directory\filename, creating the folder and the
        /// file when they are missing.
        /// </summary>
        private void UserSaveToFile(string userinput, string directory, string filename)
        {
            using (IsolatedStorageFile isoFile = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!isoFile.DirectoryExists(directory))
                {
                    isoFile.CreateDirectory(directory);
                }

                // FileMode.Append keeps the earlier words and writes after them, unlike the Create
                // mode used by SaveToFile.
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

        private void textBox1_MouseLeave_1(object sender, MouseEventArgs e)
        {

        }
    }
}
