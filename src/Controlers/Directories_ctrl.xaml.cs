/*
 * Lists every drive as a radio button showing its free space, coloured by size, and either
 * preselects the drive with the most free space or, when vn_root already holds a folder, checks
 * the matching drive and locks the list. The chosen folder is the drive's Tag plus a SeldeVio
 * folder name. refresh_me and the Checked handler both write it to vn_root, to the static
 * MainWindow.vnplugin_root and to label_root, so the owner must set label_root before either runs.
 */
using System;
using System.IO;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Install_1400.Controlers
{
    /// <summary>
    /// Interaction logic for Directories_ctrl.xaml
    /// </summary>
    public partial class Directories_ctrl : UserControl
    {
        public Label label_root;
        /// <summary>
        /// Empty means no folder has been chosen yet, so refresh_me picks the roomiest drive;
        /// otherwise it only reflects this value.
        /// </summary>
        public string vn_root = "";
        public Directories_ctrl()
        {
            InitializeComponent ();
        }
        public void refresh_me()
        {
            // Whole gigabytes (10^9 bytes), truncated. If no drive reports free space, nothing
            // beats 0 and the first drive stays the default.
            int max_free_space = 0;
            int max_disk_index = 0;
            Directory.GetLogicalDrives();
            DriveInfo[] drive_infos = DriveInfo.GetDrives();
            for (int i = 0; i < drive_infos.Length; i++)
            {
                float free_space = 0;
                // Reading free space throws on a drive that is not ready; that drive then shows 0
                // GB and is coloured red.
                try
                {
                    free_space = drive_infos[i].TotalFreeSpace;
                }
                catch { }
                // Example: drives with 50.5e9 and 200e9 free bytes set max_free_space to 50 and
                // then 200, which leaves max_disk_index at 1.
                if (free_space / 1000000000 > max_free_space)
                {
                    max_free_space = (int)(free_space / 1000000000);
                    max_disk_index = i;
                }
                RadioButton rad = new RadioButton();
                // Truncates to whole megabytes, then divides by 1000: 123456789012 bytes shows as
                // 123.456 GB.
                rad.Content = drive_infos[i].ToString() + "         Free Space: " + ((int)(free_space / 1000000.0f) / 1000.0f) + "  GB";
                rad.Height = 30; rad.Width = 400;
                rad.Tag = drive_infos[i].ToString();
                rad.Margin = new Thickness(10, 5, 0, 0);
                rad.VerticalAlignment = VerticalAlignment.Top;
                rad.Checked += radiobuttons;
                rad.Foreground = Brushes.LightGray;
                // Under 15 GB is red, over 60 GB is green, and anything in between stays light
                // gray.
                if (free_space / 1000000000 < 15)
                {
                    rad.Foreground = Brushes.Red;
                }
                if (free_space / 1000000000 > 60)
                {
                    rad.Foreground = Brushes.Green;
                }
                panel_main.Children.Add(rad);
            }
            if (vn_root == "")
            {
                try
                {
                    // Child index equals drive index only if panel_main was empty before this
                    // call.
                    RadioButton rad = (RadioButton)panel_main.Children[max_disk_index];
                    rad.Foreground = Brushes.Green;
                    // Checking the button raises radiobuttons, which sets the same three values
                    // again.
                    rad.IsChecked = true;
                    vn_root = rad.Tag.ToString() + "\\SeldeVio";
                    MainWindow.vnplugin_root = vn_root;
                    label_root.Content = "Directory = " + vn_root;

                }
                catch { }
            }
            else
            {
                for (int i = 0; i < panel_main.Children.Count; i++)
                {
                    // A case-insensitive match accepts a root under either folder name.
                    if (((RadioButton)panel_main.Children[i]).Tag.ToString().ToUpper() + "\\SELDEVIO" == vn_root.ToUpper())
                    {
                        ((RadioButton)panel_main.Children[i]).IsChecked = true;
                    }
                    else
                    {
                        if (((RadioButton)panel_main.Children[i]).Tag.ToString().ToUpper() + "\\VN PLUGIN" == vn_root.ToUpper())
                        {
                            // Unhooked first, so checking it keeps vn_root under this folder name.
                            ((RadioButton)panel_main.Children[i]).Checked -= radiobuttons;
                            ((RadioButton)panel_main.Children[i]).IsChecked = true;
                        }
                    }
                }
                panel_main.IsEnabled = false;
            }
        }
        void radiobuttons(object sender, RoutedEventArgs e)
        {
            for (int i = 0; i < panel_main.Children.Count; i++)
            {
                // Finds the sender by comparing hash codes with each child, then builds the root
                // from that child's Tag.
                if (sender.GetHashCode() == panel_main.Children[i].GetHashCode())
                {
                    vn_root = ((RadioButton)panel_main.Children[i]).Tag.ToString() + "\\SeldeVio";
                    MainWindow.vnplugin_root = vn_root;
                    label_root.Content = "Directory = " + vn_root;
                }

            }
        }
    }

}
