/*
 * Shows a checked box for each path in max_roots and lets the user add another folder through a
 * folder picker. A folder is accepted only when it contains a scripts/startup subfolder and is not
 * already listed. The caller fills max_roots before calling refresh_me; later additions go into
 * both max_roots and the panel, while checked state is kept only on the boxes.
 */
using System.Collections.Generic;
using System.IO;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Documents;

namespace Install_1400.Controlers
{
    /// <summary>
    /// Interaction logic for Select_Max.xaml
    /// </summary>
    public partial class Select_Max : UserControl
    {
        public List<string> max_roots = new List<string>();

        /// <summary>
        /// Refers to panel_main only after refresh_me has run, and is null before then.
        /// </summary>
        public WrapPanel main_panel;

        public Select_Max()
        {
            InitializeComponent();
        }


        public void refresh_me()
        {
            main_panel = panel_main;
            // Cleared first so that repeated calls do not duplicate the boxes.
            panel_main.Children.Clear();
            for (int i = 0; i < max_roots.Count; i++)
            {
                CheckBox Check = new CheckBox();
                Check.Margin = new Thickness(5, 10, 0, 0);
                Check.Width = 400;
                Check.FontSize = 12;
                Check.Foreground = Brushes.White;
                Check.IsChecked = true;
                Check.Content = max_roots[i];
                panel_main.Children.Add(Check);
            }


        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folder = new System.Windows.Forms.FolderBrowserDialog();
            if (folder.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The picked path is shown in the text box even when the checks below reject it.
                textBox.Text = folder.SelectedPath;

                if (Directory.Exists(folder.SelectedPath + "/scripts/startup/"))
                {
                    bool add_max_root = true;
                    for (int i = 0; i < panel_main.Children.Count; i++)
                    {

                        // Exact, case-sensitive text match against the existing boxes, so the same
                        // folder typed with different case or slashes counts as new.
                        if (((CheckBox)panel_main.Children[i]).Content.ToString() == textBox.Text)
                        {
                            add_max_root = false;
                        }

                    }
                    if (add_max_root)
                    {
                        CheckBox Check = new CheckBox();
                        Check.Margin = new Thickness(5, 10, 0, 0);
                        Check.Width = 400;
                        Check.FontSize = 12;
                        Check.Foreground = Brushes.White;
                        Check.IsChecked = true;
                        Check.Content = textBox.Text;
                        panel_main.Children.Add(Check);
                        // Keeps max_roots in step with the boxes.
                        max_roots.Add(textBox.Text);

                    }
                }
            }
        }
    }
}
