// Stand-in for the TombstoneHelper library, which no package registry here serves: it keeps the
// text of a page's text boxes across tombstoning, in the page's State dictionary.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;

namespace TombstoneHelper
{
    public static class PageStateExtensions
    {
        /// <summary>
        /// Stores the Text of every named TextBox on the page under a key made from its name.
        /// </summary>
        public static void SaveState(this PhoneApplicationPage page)
        {
            foreach (TextBox box in TextBoxes(page.Content))
            {
                page.State["TextBox_" + box.Name] = box.Text;
            }
        }

        /// <summary>
        /// Puts each stored text back into the TextBox of that name; boxes with no stored text are
        /// left as they are.
        /// </summary>
        public static void RestoreState(this PhoneApplicationPage page)
        {
            foreach (TextBox box in TextBoxes(page.Content))
            {
                object text;
                if (page.State.TryGetValue("TextBox_" + box.Name, out text))
                {
                    box.Text = (string)text;
                }
            }
        }

        // Walks the page's panels, so the boxes are found before the page has loaded.
        private static IEnumerable<TextBox> TextBoxes(UIElement element)
        {
            TextBox box = element as TextBox;
            if (box != null && !string.IsNullOrEmpty(box.Name))
            {
                yield return box;
            }
            Panel panel = element as Panel;
            if (panel != null)
            {
                foreach (UIElement child in panel.Children)
                {
                    foreach (TextBox inner in TextBoxes(child))
                    {
                        yield return inner;
                    }
                }
            }
        }
    }
}
