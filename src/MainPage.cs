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
        /// Despite its name, this never writes: it deletes the named file if present and ignores
        /// lbox, so callers pass null.
        /// </summary>
        private void SaveToFile(ListBox lbox, string directory, string filename)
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

            // The returned MessageBoxResult is compared by its enum name, so only OK goes on to
            // delete.
            if (result == "OK")
            {
                // All eight list files are removed, both the chosen lists and the user's own word
                // lists, for every SWOT section.
                SaveToFile(null, "SWOTDir", "strengths.txt");
                SaveToFile(null, "SWOTDir", "weaknesses.txt");
                SaveToFile(null, "SWOTDir", "opportunities.txt");
                SaveToFile(null, "SWOTDir", "threats.txt");
                SaveToFile(null, "SWOTDir", "userstrengths.txt");
                SaveToFile(null, "SWOTDir", "userweaknesses.txt");
                SaveToFile(null, "SWOTDir", "useropportunities.txt");
                SaveToFile(null, "SWOTDir", "userthreats.txt");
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
    }
}
