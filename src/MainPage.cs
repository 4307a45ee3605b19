/*
 * Clears the saved SWOT word lists from isolated storage once the user confirms, and reports which
 * phone theme is active. The lists are text files in the SWOTDir folder. Four hold the words
 * chosen per category and four the words the user typed in. The strengths and opportunities pages
 * read and write two pairs of them under these same names.
 */
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows;
using System.IO.IsolatedStorage;

namespace SWOT {
    public partial class MainPage : PhoneApplicationPage
    {
        public MainPage()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Deletes the named file if present; the folder is made if it is missing.
        /// </summary>
        private void DeleteFile(string directory, string filename)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {

                if (!store.DirectoryExists(directory))
                {
                    store.CreateDirectory(directory);
                }

                if (store.FileExists(directory + "\\" + filename))
                {
                    store.DeleteFile(directory + "\\" + filename);
                }
            }
        }
        private void btnNew_Click(object sender, RoutedEventArgs e)
        {
            string result = MessageBox.Show("你要删除所有的数据？", "警告消息", MessageBoxButton.OKCancel).ToString();

            // The result text is "OK" only when OK is pressed, so Cancel leaves every file in
            // place.
            if (result == "OK")
            {
                DeleteFile("SWOTDir", "strengths.txt");
                DeleteFile("SWOTDir", "weaknesses.txt");
                DeleteFile("SWOTDir", "opportunities.txt");
                DeleteFile("SWOTDir", "threats.txt");
                DeleteFile("SWOTDir", "userstrengths.txt");
                DeleteFile("SWOTDir", "userweaknesses.txt");
                DeleteFile("SWOTDir", "useropportunities.txt");
                DeleteFile("SWOTDir", "userthreats.txt");
            }
        }
        public bool IsLightTheme
        {
            get
            {
                // The phone sets this resource to Visible only under the light theme, so the
                // property is true there and false under the dark one.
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
