/*
 * Runs a four-page setup wizard in a borderless window. form_load probes for write access to the
 * system directory and relaunches elevated if that fails, then info_ finds the plugin root and the
 * host install folders and hands them to the two page controls. The Next handler advances
 * page_number; on the last step it counts the source files, starts the dot animation and launches
 * a BackgroundWorker. The worker clears old files (delete_old), writes the embedded libraries
 * (copy_resources), copies the program folder (CopyDirectory) while reporting a running file
 * count, and creates a desktop shortcut. The completion handler switches the UI to its finished
 * state and shows any error text copy_resources collected, or the error that stopped the worker.
 */
using Install_1400.Properties;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Windows.Threading;
using System.ComponentModel;
using System.Collections.Generic;

namespace Install_1400
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>

    public partial class MainWindow : Window
    {
        /// <summary>
        /// Start index into pos1/pos2 for the dot animation. dispatcherTimer_Tick advances it by
        /// one per tick and wraps it to zero at pos1's length.
        /// </summary>
        int tick_num = 0;
        /// <summary>
        /// Install target chosen by info_. It stays empty when no drive has the folder. Every path
        /// built in delete_old, copy_resources, DoWork and the shortcut is this value plus a
        /// suffix. It is public static, so it can be reached without a window instance.
        /// </summary>
        public static string vnplugin_root = "";
        /// <summary>
        /// run gates the permission probe in form_load. ismousedown marks a window drag in
        /// progress: dialog_m_down sets it, and mouse-up or an oversized move clears it.
        /// </summary>
        bool run = true, ismousedown;



        /// <summary>
        /// Coordinate tables read by dispatcherTimer_Tick. pos1 sets each dot's vertical offset and
        /// size; pos2 sets its horizontal offset. Both are indexed with the same value, which wraps
        /// by pos1's length, so pos2 must hold at least as many entries as pos1.
        /// </summary>
        double[] pos1 = new double[] { 0.00123024, 0.019556, 0.0956546, 0.290155, 0.676774, 1.33506, 2.34311, 3.77066, 5.67283, 8.08487, 11.0181, 14.4571, 18.3587, 22.6518, 27.2393, 32.0007, 36.796, 41.4706, 45.8605, 49.7975, 53.1154, 55.6563, 57.2798, 57.8728, 57.3566, 55.6934, 52.8888, 48.9937, 44.1026, 38.3503, 31.9068, 24.9704, 17.7596, 10.5046, 3.43809, -3.21319, -9.23683, -14.4417, -18.6637, -21.7698, -23.6622, -24.2931, -23.679, -21.8982, -19.0849, -15.4197, -11.1194, -6.42435, -1.5856, 3.14818, 7.5431, 11.3912, 14.5199, 16.7995, 18.1478, 18.5325, 17.9711, 16.528, 14.3092, 11.456, 8.13583, 4.5335, 0.840797, -2.75325, -6.07176, -8.95848, -11.2848, -12.9552, -13.9107, -14.1306, -13.632, -12.4672, -10.7203, -8.5013, -5.9397, -3.17733, -0.360684, 2.3666, 4.87086, 7.03476, 8.76252, 9.98395, 10.657, 10.7687, 10.335, 9.39838, 8.02516, 6.301, 4.32597, 2.20888, 0.0615725, -2.00689, -3.89555, -5.51635, -6.79805, -7.68918, -8.15986, -8.20247, -7.8312, -7.08052, -6.00263, -4.66418, -3.1424, -1.52075, 0.115437, 1.68339, 3.1069, 4.31994, 5.26957, 5.91812, 6.24448, 6.24455, 5.93077, 5.3309, 4.48599, 3.44786, 2.27606, 1.03459, -0.211497, -1.39941, -2.47165, -3.37875, -4.08143, -4.55216, -4.77615, -4.75154, -4.48906, -4.01099, -3.34957, -2.54505, -1.64332, -0.693405, 0.255106, 1.1546, 1.96174, 2.63948, 3.1587, 3.49936, 3.65114, 3.61363, 3.39593, 3.01586, 2.49873, 1.87574, 1.18226, 0.455825, -0.265799, -0.946527, -1.55371, -2.05963, -2.05963, -2.44273, -2.68844, -2.78965, -2.7468, -2.56754, -2.26607, -1.86222, -1.38019, -0.847182, -0.291939, 0.256788, 0.771668, 1.22812, 1.60542, 1.88764, 2.06423, 2.13032, 2.08683, 1.94011, 1.70149, 1.38646, 1.01376, 0.604344, 0.180174, -0.236864, -0.626083, -0.968983, -1.2501, -1.45765 },

            pos2 = new double[] { -104.448, -104.028, -103.592, -103.141, -102.673, -102.189, -101.688, -101.169, -100.632, -100.077, -99.504, -98.9115, -98.2994, -97.6674, -97.0149, -96.3415, -95.6467, -94.9299, -94.1906, -93.4283, -92.6425, -91.8325, -90.9978, -90.1378, -89.2519, -88.3395, -87.3999, -86.4325, -85.4367, -84.4119, -83.3572, -82.2722, -81.156, -80.008, -78.8276, -77.6141, -76.3667, -75.0849, -73.768, -72.4154, -71.0264, -69.6006, -68.1373, -66.636, -65.0964, -63.518, -61.9005, -60.2437, -58.5474, -56.8115, -55.0362, -53.2214, -51.3676, -49.4752, -47.5447, -45.5768, -43.5725, -41.5328, -39.4589, -37.3523, -35.2145, -33.0474, -30.8529, -28.6331, -26.3902, -24.1266, -21.845, -19.5479, -17.238, -14.9181, -12.5911, -10.2597, -7.92682, -5.59519, -3.26753, -0.946502, 1.36537, 3.66565, 5.95208, 8.22243, 10.4748, 12.7072, 14.9181, 17.1058, 19.2691, 21.4067, 23.5175, 25.6007, 27.6554, 29.681, 31.6771, 33.6431, 35.5787, 37.4838, 39.3582, 41.202, 43.015, 44.7975, 46.5496, 48.2714, 49.9633, 51.6254, 53.2583, 54.862, 56.4372, 57.984, 59.5031, 60.9947, 62.4593, 63.8974, 65.3094, 66.6957, 68.0568, 69.3932, 70.7054, 71.9937, 73.2585, 74.5005, 75.72, 76.9173, 78.0931, 79.2476, 80.3813, 81.4946, 82.5879, 83.6616, 84.716, 85.7516, 86.7687, 87.7677, 88.7489, 89.7127, 90.6594, 91.5894, 92.5029, 93.4003, 94.2818, 95.1479, 95.9987, 96.8346, 97.6558, 98.4626, 99.2553, 100.034, 100.799, 101.551, 102.29, 103.016, 103.729, 104.43, 105.118, 105.795, 106.459, 107.112, 107.754, 108.385, 109.004, 109.613, 110.211, 110.798, 111.375, 111.943, 112.5, 113.047, 113.584, 114.113, 114.631, 115.141, 115.641, 116.133, 116.616, 117.09, 117.555, 118.012, 118.461, 118.902, 119.334, 119.759, 120.176, 120.585 };

        /// <summary>
        /// Fades the window in: the tick adds 0.01 opacity every 10 ms, which takes about 100
        /// ticks, roughly one second, to go from 0 to 1.
        /// </summary>
        DispatcherTimer tm_opacity = new DispatcherTimer();
        DispatcherTimer tm_move = new DispatcherTimer();
        /// <summary>
        /// Drives the dot animation during the copy. It is started when page 3 is confirmed and
        /// stopped in worker_RunWorkerCompleted.
        /// </summary>
        DispatcherTimer tm = new DispatcherTimer();

        /// <summary>
        /// Host install folders found by info_. The install handler reads page_3's checkboxes by
        /// the same index, so their order has to follow this list.
        /// </summary>
        List<string> max_roots = new List<string>();
        /// <summary>
        /// Total file count from CopyDirectory_count. It serves as the progress maximum and as the
        /// divisor for the percent label; the default of 100 applies only until page 3 is
        /// confirmed. A count of zero never reaches the division, because progress is reported only
        /// per file and an empty or missing source has no files.
        /// </summary>
        int files_count = 100;
        /// <summary>
        /// Runs the deletion, resource writing, folder copy and shortcut steps off the UI thread.
        /// Its handlers are attached only when page 3 is confirmed.
        /// </summary>
        BackgroundWorker worker = new BackgroundWorker();


        /// <summary>
        /// Page 2 control. form_load gives it the root path and the footer label. It is shown on
        /// step 2, including when Back is pressed from step 3.
        /// </summary>
        Controlers.Directories_ctrl page_2 = new Controlers.Directories_ctrl();
        /// <summary>
        /// Page 3 control. info_ fills it with the host folders, and the install handler reads its
        /// checkboxes to decide which folders get the startup script.
        /// </summary>
        Controlers.Select_Max page_3 = new Controlers.Select_Max();
        /// <summary>
        /// Current wizard step, from 1 to 4. install and back_event branch on it and keep the "n of
        /// 4" label in step with it.
        /// </summary>
        int page_number = 1;
        /// <summary>
        /// Error text that copy_resources produces on the worker thread and
        /// worker_RunWorkerCompleted reads afterwards. An empty string means the success message is
        /// shown.
        /// </summary>
        string errors_val = "";




        /// <summary>
        /// Scale and offset for the dot animation: left = pos2*zarib2 + pos_x and top = -pos1*zarib
        /// + pos_z. For example, pos1 = 10 and pos2 = 0 put a dot at left 215 and top 10 - 1.5 =
        /// 8.5.
        /// </summary>
        double zarib = 0.15, zarib2 = 2, pos_z = 10, pos_x = 255 - 40;

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Scans the logical drives in the order returned and keeps the first that has a Tik3D
        /// folder. It then checks the default Program Files path for host versions 2018 through
        /// 2029, collects those that exist into max_roots, and hands the list to page_3.
        /// </summary>
        void info_()
        {
            string[] dris = System.IO.Directory.GetLogicalDrives();

            for (int i = 0; i < dris.Length; i++)
            {
                // The break keeps the first match, so a folder on an earlier drive letter wins
                // over one on a later drive.
                if (System.IO.Directory.Exists(dris[i] + @"\Tik3D"))
                {
                    vnplugin_root = dris[i] + @"\Tik3D";
                    break;
                }
            }



            // The upper bound is exclusive, so 2029 is the last version checked, and only the C:
            // Program Files location is searched.
            for (int i = 2018; i < 2030; i++)
            {
                // Each version is probed in its own try, so an exception for one path does not
                // stop the others from being checked.
                try
                {
                    if (Directory.Exists(@"C:\Program Files\Autodesk\3ds Max " + i))
                        max_roots.Add(@"C:\Program Files\Autodesk\3ds Max " + i);
                }
                catch { }
            }

            // The list is assigned before refresh_me is called. The install handler later relies
            // on page_3's panel holding a checkbox for each entry.
            page_3.max_roots = max_roots;
            page_3.refresh_me();
        }



        /// <summary>
        /// Raises opacity one step per timer tick until it reaches 1, then stops the timer so the
        /// handler stops firing.
        /// </summary>
        void opacity_Tick(object sender, EventArgs e)
        {
            if (this.Opacity < 1)
                this.Opacity += 0.01;
            else
                tm_opacity.Stop();
        }

        /// <summary>
        /// Loaded handler. It checks for elevation, hides the wait label, starts the fade-in, runs
        /// the folder discovery, applies the embedded images, and passes the discovered root to
        /// page_2. Because opacity is set to 0 before info_ runs, the discovery happens while the
        /// window is still invisible.
        /// </summary>
        private void form_load(object sender, RoutedEventArgs e)
        {
            if (run)
            {
                // Permission probe: creating and deleting a file under the system directory
                // succeeds only with enough rights, so any exception here is treated as a need for
                // elevation.
                try
                {
                    if (File.Exists(Environment.SystemDirectory + "VN_Test.text"))
                        File.Delete(Environment.SystemDirectory + "VN_Test.text");
                    using (File.Create(Environment.SystemDirectory + @"\\VN_Test.text")) { }

                    if (File.Exists(Environment.SystemDirectory + @"\\VN_Test.text"))
                        File.Delete(Environment.SystemDirectory + @"\\VN_Test.text");
                }
                catch
                {
                    // Relaunches this executable with the runas verb, which asks Windows to start
                    // it elevated. If that start throws, for instance when the user declines the
                    // prompt, a message asks for admin rights and the window closes.
                    ProcessStartInfo firstProc = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName);
                    firstProc.Verb = "runas";
                    try
                    {
                        Application.Current.Shutdown();
                        Process.Start(firstProc);
                    }
                    catch
                    {
                        MessageBox.Show("Please run program as administrator.", "VN Plugin Error");
                        this.Close();
                    }
                }
            }

            // Stays hidden until page 3 is confirmed. The install handler shows it, and the first
            // nonzero progress report hides it again.
            wait_label.Visibility = System.Windows.Visibility.Hidden;

            this.Opacity = 0;

            info_();
            tm_opacity.Tick += new EventHandler(opacity_Tick);
            tm_opacity.Interval = new TimeSpan(0, 0, 0, 0, 10);
            tm_opacity.Start();

            // Each embedded bitmap is converted to a WPF BitmapSource through its GDI handle and
            // wrapped in an ImageBrush. The tick image is shared by both tick canvases, which stay
            // hidden until the install finishes.
            BitmapSource bs = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(Properties.Resources.vn_plugin.GetHbitmap(), IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            logo.Background = new ImageBrush(bs);
            logo.Content = "";

            BitmapSource bs1 = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(Properties.Resources.pattern.GetHbitmap(), IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            pattern.Background = new ImageBrush(bs1);

            BitmapSource bs2 = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(Properties.Resources.tick.GetHbitmap(), IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            tick_01.Background = new ImageBrush(bs2);
            tick_02.Background = new ImageBrush(bs2);
            tick_01.Visibility = System.Windows.Visibility.Hidden;
            tick_02.Visibility = System.Windows.Visibility.Hidden;

            // Shows the root that info_ found, or nothing after the prefix if no drive had the
            // folder.
            inf_label_4.Content = "Directory : " + vnplugin_root;

            // Both the footer label and the root are assigned before refresh_me is called, so the
            // control sees the current values.
            page_2.label_root = inf_label_4;
            page_2.vn_root = vnplugin_root;
            page_2.refresh_me();

        }

        /// <summary>
        /// Next button handler that acts as a state machine over page_number. Step 1 to 2 shows
        /// page_2. Step 2 to 3 swaps in page_3 and relabels the button INSTALL. Step 3 to 4 starts
        /// the install. The branches are else-if, so one click moves only one step.
        /// </summary>
        private void install(object sender, RoutedEventArgs e)
        {

            if (page_number == 1)
            {
                bt_install.Content = "Next >";
                inf_label_3.Visibility = System.Windows.Visibility.Hidden;
                inf_label.Visibility = System.Windows.Visibility.Hidden;
                Main_Panel.Children.Add(page_2);
                back_button.IsEnabled = true;
                page_number = 2;
                page.Content = "2 of 4";
            }

            else if (page_number == 2)
            {
                bt_install.Content = "INSTALL";
                Main_Panel.Children.Clear();
                Main_Panel.Children.Add(page_3);
                page_number = 3;
                page.Content = "3 of 4";
            }

            else if (page_number == 3)
            {
                // Next is disabled and Back is relabelled CANCEL for the length of the copy.
                // back_event treats that label as a request to close the window.
                bt_install.IsEnabled = false;
                back_button.Content = "CANCEL";
                page_number = 4;
                page.Content = "4 of 4";
                Main_Panel.Children.Clear();
                // Counts the files before copying so the progress bar has a fixed maximum. The
                // path matches the one CopyDirectory walks, which keeps the count and the reported
                // values in agreement.
                files_count = CopyDirectory_count(0, System.IO.Directory.GetCurrentDirectory() + "\\TIK3d Program");

                // Handlers are attached here, not in the constructor. This branch runs at most
                // once, because page_number becomes 4 and back_event has no branch that returns
                // from 4 to 3.
                tm.Tick += new EventHandler(dispatcherTimer_Tick);
                tm.Interval = new TimeSpan(0, 0, 0, 0, 10);
                tm.Start();

                // Sixteen dots are created. dispatcherTimer_Tick places each dot five samples
                // further along the tables than the previous one.
                for (int i = 0; i < 16; i++)
                {
                    System.Windows.Shapes.Ellipse el = new System.Windows.Shapes.Ellipse() { Width = 4, Height = 4, Name = "vn1", Stroke = System.Windows.Media.Brushes.Orange, Fill = System.Windows.Media.Brushes.Orange };
                    st01.Children.Add(el);
                }

                // The bar's value is a file count, not a percent, so its maximum is the total
                // number of files.
                progress_bar.Value = 0;
                progress_bar.Visibility = System.Windows.Visibility.Visible;
                progress_bar.Maximum = files_count;
                label_percent.Visibility = System.Windows.Visibility.Visible;

                // WorkerReportsProgress has to be true before RunWorkerAsync, because
                // ReportProgress inside CopyDirectory throws otherwise.
                worker.DoWork += worker_DoWork;
                worker.RunWorkerCompleted += worker_RunWorkerCompleted;
                worker.ProgressChanged += worker_progress;
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = true;
                wait_label.Visibility = System.Windows.Visibility.Visible;
                // For each checked host folder, this loop clears the attributes on the old
                // install.mse and deletes it, then copies install_2.mse from the source folder
                // over any existing copy. Each step has its own try, so one failure does not skip
                // the rest. The checkbox Content is used as the folder path. This loop runs on the
                // UI thread before the worker starts.
                for (int i = 0; i < max_roots.Count; i++)
                {
                    // Assumes page_3's panel holds at least max_roots.Count children and that each
                    // of them is a CheckBox in list order; any other child type makes this cast
                    // throw.
                    CheckBox cbx = (CheckBox)page_3.main_panel.Children[i];
                    if (cbx.IsChecked == true)
                    {
                        try
                        {
                            File.SetAttributes((string)cbx.Content + @"\scripts\startup\install.mse", FileAttributes.Normal);

                        }
                        catch { }

                        try
                        {
                            File.Delete((string)cbx.Content + @"\scripts\startup\install.mse");

                        }
                        catch { }

                        try
                        {
                            File.SetAttributes((string)cbx.Content + @"\scripts\startup\install_2.mse", FileAttributes.Normal);

                        }
                        catch { }
                        try
                        {
                            File.Copy(System.IO.Directory.GetCurrentDirectory() + "\\TIK3d Program" + @"\install_2.mse", (string)cbx.Content + @"\scripts\startup\install_2.mse", true);

                        }
                        catch { }

                    }
                }

                // The worker starts only after all its handlers are attached and the startup
                // scripts are in place.
                worker.RunWorkerAsync();
                // Moves focus within the hyperlink's focus scope to the window itself.
                System.Windows.Input.FocusManager.SetFocusedElement(FocusManager.GetFocusScope(hp), this);
            }
            // This check runs on every click but matches only after worker_RunWorkerCompleted has
            // set the Finish label. On step 4 none of the page branches match, so the next click
            // reaches this check and closes the window.
            if (bt_install.Content.ToString() == "Finish")
            {
                this.Close();
            }
        }

        /// <summary>
        /// Counts the files under SourceDirectory recursively, carrying the running total in val1.
        /// A folder with 2 files and one subfolder holding 3 files, called with val1 = 0, returns
        /// 5. A folder that does not exist returns 0.
        /// </summary>
        int CopyDirectory_count(int val1, string SourceDirectory)
        {
            DirectoryInfo sourceDir = new DirectoryInfo(SourceDirectory);

            if (!sourceDir.Exists)
                return 0;

            FileInfo[] files = sourceDir.GetFiles();
            for (int i = 0; i < files.Length; i++)
            {
                val1++;
            }

            DirectoryInfo[] dirs = sourceDir.GetDirectories();
            for (int j = 0; j < dirs.Length; j++)
            {
                val1 = CopyDirectory_count(val1, dirs[j].FullName);
            }
            return val1;
        }


        #region delete old files
        /// <summary>
        /// Runs on the worker thread. For each host folder it clears attributes on the old startup
        /// script and vnpluginroot.jpg and tries to delete them. If either file still exists, an
        /// Abort/Retry/Ignore box asks the user to close the host application. Retry restarts the
        /// whole pass from the first folder and then returns, so this call does nothing further;
        /// Ignore moves on to the next check.
        /// </summary>
        void delete_old()
        {
            for (int i = 0; i < max_roots.Count; i++)
            {
                try
                {
                    File.SetAttributes(max_roots[i] + @"\scripts\startup\install.ms", FileAttributes.Normal);
                }
                catch { }
                try
                {
                    File.Delete(max_roots[i] + @"\scripts\startup\install.ms");
                }
                catch { }

                try
                {
                    File.SetAttributes(max_roots[i] + @"\vnpluginroot.jpg", FileAttributes.Normal);
                }
                catch { }
                try
                {
                    File.Delete(max_roots[i] + @"\vnpluginroot.jpg");
                }
                catch { }


                // Because the catches above swallow the exceptions, the file still existing after
                // the delete attempt is what marks the delete as failed.
                if (File.Exists(max_roots[i] + @"\scripts\startup\install.ms"))
                {
                    System.Windows.Forms.DialogResult dr = System.Windows.Forms.MessageBox.Show("Can not delete ms file" + "\n" + "Close 3ds Max program", "VN Error", System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore, System.Windows.Forms.MessageBoxIcon.Question);
                    if (dr == System.Windows.Forms.DialogResult.Abort)
                    {
                        Dispatcher.Invoke(Close);
                    }
                    if (dr == System.Windows.Forms.DialogResult.Retry)
                    {
                        delete_old();
                        return;
                    }
                }

                if (File.Exists(max_roots[i] + @"\vnpluginroot.jpg"))
                {
                    System.Windows.Forms.DialogResult dr = System.Windows.Forms.MessageBox.Show("Can not delete vnpluginroot file" + "\n" + "Close 3ds Max program", "VN Error", System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore, System.Windows.Forms.MessageBoxIcon.Question);
                    if (dr == System.Windows.Forms.DialogResult.Abort)
                    {
                        Dispatcher.Invoke(Close);
                    }
                    if (dr == System.Windows.Forms.DialogResult.Retry)
                    {
                        delete_old();
                        return;
                    }
                }
            }

            // Tries to remove the whole VNscript folder recursively. If the folder survives, the
            // code falls back to deleting its top-level files one by one, so each file that cannot
            // be removed is named in the Retry prompt.
            try
            {
                Directory.Delete(vnplugin_root + @"\VN Materials\VNscript", true);
            }
            catch { }

            if (Directory.Exists(vnplugin_root + @"\VN Materials\VNscript"))
            {
                DirectoryInfo source2 = new DirectoryInfo(vnplugin_root + @"\VN Materials\VNscript");
                FileInfo[] files2 = source2.GetFiles();

                for (int i = 0; i < files2.Length; i++)
                {
                    try
                    {
                        File.SetAttributes(files2[i].FullName, FileAttributes.Normal);
                    }
                    catch { }

                    try
                    {
                        File.Delete(files2[i].FullName);
                    }
                    catch { }

                    if (File.Exists(files2[i].FullName))
                    {
                        System.Windows.Forms.DialogResult dr = System.Windows.Forms.MessageBox.Show(files2[i].Name + "\n" + "Close 3ds Max program", "VN Error", System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore, System.Windows.Forms.MessageBoxIcon.Question);
                        if (dr == System.Windows.Forms.DialogResult.Abort)
                        {
                            Dispatcher.Invoke(Close);
                        }
                        if (dr == System.Windows.Forms.DialogResult.Retry)
                        {
                            delete_old();
                            return;
                        }
                    }
                }
            }
        }
        #endregion



        #region Copy folders with thread

        /// <summary>
        /// The order matters here. Old files are removed first. The root is created before
        /// copy_resources writes into its Programs subfolder and before CopyDirectory fills it. The
        /// shortcut is made last. An empty root makes CreateDirectory throw, and that exception is
        /// ignored.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {

            delete_old();

            try
            {
                Directory.CreateDirectory(vnplugin_root);
            }
            catch { }

            //copy_resources
            errors_val = copy_resources();

            //CopyDirectory
            BackgroundWorker worker = sender as BackgroundWorker;
            // The count starts at 0, and each file raises it and reports it as the progress value,
            // so the bar ends at the total that CopyDirectory_count produced.
            e.Result = CopyDirectory(0, System.IO.Directory.GetCurrentDirectory() + "\\TIK3d Program", vnplugin_root, worker);

            //Create Link
            try
            {
                // Creates a desktop shortcut through the Windows Script Host COM object. It points
                // at VNW.exe in the Programs folder that copy_resources writes and uses
                // Ctrl+Shift+W as its hotkey. Any failure is ignored, so a missing shortcut
                // produces no message.
                IWshRuntimeLibrary.WshShell wsh = new IWshRuntimeLibrary.WshShell();
                string shortcutAddress = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + @"\VNW.lnk";

                IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)wsh.CreateShortcut(shortcutAddress);
                shortcut.Description = "VN_Web";
                shortcut.Hotkey = "Ctrl+Shift+W";
                shortcut.TargetPath = vnplugin_root + @"\Programs\VNW.exe";
                shortcut.WorkingDirectory = vnplugin_root + @"\VNW";
                shortcut.Save();
            }
            catch { }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns. It hides the progress display, stops the
        /// animation timer, plays three beeps and shows the success text. If DoWork threw, its
        /// message is added to errors_val. If errors_val is not empty, that text replaces the
        /// success text in red and the ticks are hidden again.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            wait_label.Visibility = System.Windows.Visibility.Hidden;

            bt_install.Content = "Finish";
            bt_install.IsEnabled = true;
            back_button.IsEnabled = false;
            back_button.Content = "";
            progress_bar.Visibility = System.Windows.Visibility.Hidden;
            label_percent.Visibility = System.Windows.Visibility.Hidden;
            st01.Visibility = System.Windows.Visibility.Hidden;
            tick_01.Visibility = System.Windows.Visibility.Visible;
            tick_02.Visibility = System.Windows.Visibility.Visible;
            tm.Stop();
            Console.Beep(4000, 700);
            Console.Beep(5000, 300);
            Console.Beep(7000, 200);
            inf_label.Visibility = System.Windows.Visibility.Visible;
            inf_label.Margin = new Thickness(45, 235, 0, 0);
            inf_label.Content = "TIK3D Installed Successfully";

            // An exception that ended DoWork early is shown as an error, not as success.
            if (e.Error != null)
                errors_val += e.Error.Message + "\n";

            if (errors_val != "")
            {
                inf_label.Content = errors_val;
                inf_label.Foreground = System.Windows.Media.Brushes.Red;
                tick_01.Visibility = System.Windows.Visibility.Hidden;
                tick_02.Visibility = System.Windows.Visibility.Hidden;
                inf_label.Content += "\n\n" + "Close 3DS Max and run program as admin.";

            }
        }

        /// <summary>
        /// ProgressPercentage carries the running file count, so it goes straight to the bar and is
        /// scaled for the label with integer division. For example, 37 of 150 files gives 3700 /
        /// 150 = 24, shown as "24%".
        /// </summary>
        private void worker_progress(object sender, ProgressChangedEventArgs e)
        {
            progress_bar.Value = e.ProgressPercentage;
            label_percent.Content = e.ProgressPercentage * 100 / files_count + "%";

            // The first report hides the "Please wait" label that the install handler showed.
            if (e.ProgressPercentage != 0)
            {
                wait_label.Visibility = System.Windows.Visibility.Hidden;
            }
        }


        /// <summary>
        /// Recursive copy from SourceDirectory to TargetDirectory with no progress reporting. It
        /// creates target folders as needed, clears attributes on each existing target, overwrites
        /// it, and swallows per-file failures.
        /// </summary>
        void CopyDirectory_0(string SourceDirectory, string TargetDirectory)
        {
            DirectoryInfo sourceDir = new DirectoryInfo(SourceDirectory);
            DirectoryInfo targetDir = new DirectoryInfo(TargetDirectory);

            if (!sourceDir.Exists)
                return;

            if (!targetDir.Exists)
            {
                targetDir.Create();
            }

            FileInfo[] files = sourceDir.GetFiles();
            for (int i = 0; i < files.Length; i++)
            {
                try
                {
                    File.SetAttributes(targetDir.FullName + @"\" + files[i].Name, FileAttributes.Normal);
                }
                catch { }


                try
                {
                    File.Copy(files[i].FullName, targetDir.FullName + @"\" + files[i].Name, true);
                }
                catch { }

            }

            DirectoryInfo[] dirs = sourceDir.GetDirectories();
            for (int j = 0; j < dirs.Length; j++)
            {
                CopyDirectory_0(dirs[j].FullName, targetDir.FullName + @"\" + dirs[j].Name);
            }
        }


        /// <summary>
        /// Same recursive copy as CopyDirectory_0, but it carries a file count in val1, reports it
        /// before each copy and returns the final total. It visits files and folders the same way
        /// CopyDirectory_count does, so both reach the same number. The count rises even when a
        /// copy fails.
        /// </summary>
        int CopyDirectory(int val1, string SourceDirectory, string TargetDirectory, BackgroundWorker bw)
        {
            DirectoryInfo sourceDir = new DirectoryInfo(SourceDirectory);

            DirectoryInfo targetDir = new DirectoryInfo(TargetDirectory);

            if (!sourceDir.Exists)
                return 0;

            if (!targetDir.Exists)
            {
                targetDir.Create();
            }

            FileInfo[] files = sourceDir.GetFiles();
            for (int i = 0; i < files.Length; i++)
            {
                val1++;
                bw.ReportProgress(val1);
                try
                {
                    // Clearing the attributes on an existing target first lets File.Copy overwrite
                    // a read-only file.
                    File.SetAttributes(targetDir.FullName + @"\" + files[i].Name, FileAttributes.Normal);
                }
                catch { }


                try
                {
                    File.Copy(files[i].FullName, targetDir.FullName + @"\" + files[i].Name, true);
                }
                catch { }

            }

            DirectoryInfo[] dirs = sourceDir.GetDirectories();
            for (int j = 0; j < dirs.Length; j++)
            {
                val1 = CopyDirectory(val1, dirs[j].FullName, targetDir.FullName + @"\" + dirs[j].Name, bw);
            }
            return val1;
        }
        #endregion



        #region Copy Resources
        /// <summary>
        /// Writes each embedded resource into the Programs folder under the root, using one pattern
        /// per file. The pattern is: clear attributes, delete, list the path if the file still
        /// exists, write the resource (text for VNW.exe.config, bytes for the rest), add a "Can not
        /// create" line if the write throws, and
        /// add a "Not Found" line if the file is absent afterwards. It returns the accumulated
        /// lines, which are empty only when no check recorded anything.
        /// </summary>
        string copy_resources()
        {
            try
            {
                Directory.CreateDirectory(vnplugin_root + @"\Programs");
            }
            catch { }

            // Collects one line per problem, each ending in a newline, so the completion handler
            // can show the text as-is.
            string val = "";

            #region "Remove ExplorerControls.dll file"
            try
            {
                File.SetAttributes(vnplugin_root + @"\Programs\ExplorerControls.dll", FileAttributes.Normal);
            }
            catch { }
            try
            {
                File.Delete(vnplugin_root + @"\Programs\ExplorerControls.dll");
            }
            catch { }
            if (File.Exists(vnplugin_root + @"\Programs\ExplorerControls.dll"))
                val += vnplugin_root + @"\Programs\ExplorerControls.dll" + "\n";
            #endregion

            try
            {
                File.WriteAllBytes(vnplugin_root + @"\Programs\ExplorerControls.dll", Properties.Resources.ExplorerControls);
            }
            catch { val = val + "Can not create:    ExplorerControls.dll\n"; }

            if (!File.Exists(vnplugin_root + @"\Programs\ExplorerControls.dll"))
                val = val + "Not Found:    " + vnplugin_root + @"\Programs\ExplorerControls.dll" + "\n";


            #region "Remove Main_Dialog.dll file"
            try
            {
                File.SetAttributes(vnplugin_root + @"\Programs\Main_Dialog.dll", FileAttributes.Normal);
            }
            catch { }
            try
            {
                File.Delete(vnplugin_root + @"\Programs\Main_Dialog.dll");
            }
            catch { }
            if (File.Exists(vnplugin_root + @"\Programs\Main_Dialog.dll"))
                val += vnplugin_root + @"\Programs\Main_Dialog.dll" + "\n";
            #endregion

            try
            {
                File.WriteAllBytes(vnplugin_root + @"\Programs\Main_Dialog.dll", Properties.Resources.Main_Dialog);
            }
            catch { val = val + "Can not create:    Main_Dialog.dll\n"; }



            if (!File.Exists(vnplugin_root + @"\Programs\Main_Dialog.dll"))
                val = val + "Not Found:    " + vnplugin_root + @"\Programs\Main_Dialog.dll" + "\n";


            #region "Remove Main_Dialog_2.dll file"
            try
            {
                File.SetAttributes(vnplugin_root + @"\Programs\Main_Dialog_2.dll", FileAttributes.Normal);
            }
            catch { }
            try
            {
                File.Delete(vnplugin_root + @"\Programs\Main_Dialog_2.dll");
            }
            catch { }
            if (File.Exists(vnplugin_root + @"\Programs\Main_Dialog_2.dll"))
                val += vnplugin_root + @"\Programs\Main_Dialog_2.dll" + "\n";
            #endregion

            try
            {
                File.WriteAllBytes(vnplugin_root + @"\Programs\Main_Dialog_2.dll", Properties.Resources.Main_Dialog_2);
            }
            catch { val = val + "Can not create:    Main_Dialog_2.dll\n"; }

            if (!File.Exists(vnplugin_root + @"\Programs\Main_Dialog_2.dll"))
                val = val + "Not Found:    " + vnplugin_root + @"\Programs\Main_Dialog_2.dll" + "\n";



            #region "Remove VNUpdate.dll file"
            try
            {
                File.SetAttributes(vnplugin_root + @"\Programs\VNUpdate.dll", FileAttributes.Normal);
            }
            catch { }
            try
            {
                File.Delete(vnplugin_root + @"\Programs\VNUpdate.dll");
            }
            catch { }
            if (File.Exists(vnplugin_root + @"\Programs\VNUpdate.dll"))
                val = val + vnplugin_root + @"\Programs\VNUpdate.dll" + "\n";
            #endregion

            try
            {
                File.WriteAllBytes(vnplugin_root + @"\Programs\VNUpdate.dll", Properties.Resources.VNUpdate);
            }
            catch { val += "Can not Create:    VNUpdate.dll\n"; }

            if (!File.Exists(vnplugin_root + @"\Programs\VNUpdate.dll"))
                val += "Not Found:    VNUpdate.dll" + "\n";



            #region "Remove Microsoft.VisualStudio.OLE.Interop.dll file"
            try
            {
                File.SetAttributes(vnplugin_root + @"\Programs\Microsoft.VisualStudio.OLE.Interop.dll", FileAttributes.Normal);
            }
            catch { }
            try
            {
                File.Delete(vnplugin_root + @"\Programs\Microsoft.VisualStudio.OLE.Interop.dll");
            }
            catch { }
            if (File.Exists(vnplugin_root + @"\Programs\Microsoft.VisualStudio.OLE.Interop.dll"))
                val += vnplugin_root + @"\Programs\Microsoft.VisualStudio.OLE.Interop.dll" + "\n";
            #endregion

            try
            {
                File.WriteAllBytes(vnplugin_root + @"\Programs\Microsoft.VisualStudio.OLE.Interop.dll", Properties.Resources.Microsoft_VisualStudio_OLE_Interop);
            }
            catch { val = val + "Can not create:    Microsoft.VisualStudio.OLE.Interop.dll\n"; }

            if (!File.Exists(vnplugin_root + @"\Programs\Microsoft.VisualStudio.OLE.Interop.dll"))
                val = val + "Not Found:    " + vnplugin_root + @"\Programs\Microsoft.VisualStudio.OLE.Interop.dll" + "\n";



            #region "Remove Newtonsoft.Json.dll file"
            try
            {
                File.SetAttributes(vnplugin_root + @"\Programs\Newtonsoft.Json.dll", FileAttributes.Normal);
            }
            catch { }
            try
            {
                File.Delete(vnplugin_root + @"\Programs\Newtonsoft.Json.dll");
            }
            catch { }
            if (File.Exists(vnplugin_root + @"\Programs\Newtonsoft.Json.dll"))
                val += vnplugin_root + @"\Programs\Newtonsoft.Json.dll" + "\n";
            #endregion

            try
            {
                File.WriteAllBytes(vnplugin_root + @"\Programs\Newtonsoft.Json.dll", Properties.Resources.Newtonsoft_Json);
            }
            catch { val = val + "Can not create:    Newtonsoft.Json.dll\n"; }

            if (!File.Exists(vnplugin_root + @"\Programs\Newtonsoft.Json.dll"))
                val = val + "Not Found:    " + vnplugin_root + @"\Programs\Newtonsoft.Json.dll" + "\n";



            #region "Remove vn_batch.dll file"
            try
            {
                File.SetAttributes(vnplugin_root + @"\Programs\vn_batch.dll", FileAttributes.Normal);
            }
            catch { }
            try
            {
                File.Delete(vnplugin_root + @"\Programs\vn_batch.dll");
            }
            catch { }
            if (File.Exists(vnplugin_root + @"\Programs\vn_batch.dll"))
                val += vnplugin_root + @"\Programs\vn_batch.dll" + "\n";
            #endregion

            try
            {
                File.WriteAllBytes(vnplugin_root + @"\Programs\vn_batch.dll", Properties.Resources.vn_batch);
            }
            catch
            {
                val = val + "Can not create:    " + vnplugin_root + @"\Programs\vn_batch.dll" + "\n";
            }
            if (!File.Exists(vnplugin_root + @"\Programs\vn_batch.dll"))
                val = val + "Not Found:    " + vnplugin_root + @"\Programs\vn_batch.dll" + "\n";



            #region "Remove Line.dll file"
            // The six control libraries are handled as a group. All attributes are cleared and all
            // deletes attempted before any file is written again, and for these files a delete
            // that fails is not recorded.
            try
            {
                File.SetAttributes(vnplugin_root + @"\Programs\Line.dll", FileAttributes.Normal);
            }
            catch { }
            try
            {
                File.SetAttributes(vnplugin_root + @"\Programs\Line_2022.dll", FileAttributes.Normal);
            }
            catch { }

            try
            {
                File.SetAttributes(vnplugin_root + @"\Programs\vn_check_box.dll", FileAttributes.Normal);
            }
            catch { }
            try
            {
                File.SetAttributes(vnplugin_root + @"\Programs\vn_checkbutton.dll", FileAttributes.Normal);
            }
            catch { }
            try
            {
                File.SetAttributes(vnplugin_root + @"\Programs\vn_spinner_2.dll", FileAttributes.Normal);
            }
            catch { }

            try
            {
                File.SetAttributes(vnplugin_root + @"\Programs\VN_Spinner4.dll", FileAttributes.Normal);
            }
            catch { }
            try
            {
                File.Delete(vnplugin_root + @"\Programs\Line.dll");
            }
            catch { }
            try
            {
                File.Delete(vnplugin_root + @"\Programs\Line_2022.dll");
            }
            catch { }
            try
            {
                File.Delete(vnplugin_root + @"\Programs\vn_check_box.dll");
            }
            catch { }
            try
            {
                File.Delete(vnplugin_root + @"\Programs\vn_checkbutton.dll");
            }
            catch { }
            try
            {
                File.Delete(vnplugin_root + @"\Programs\vn_spinner_2.dll");
            }
            catch { }
            try
            {
                File.Delete(vnplugin_root + @"\Programs\VN_Spinner4.dll");
            }
            catch { }
            #endregion

            // The writes for this group follow below, each with its own create and existence
            // checks.
            try
            {
                File.WriteAllBytes(vnplugin_root + @"\Programs\Line.dll", Properties.Resources.Line);
            }
            catch { val = val + "Can not create:    " + vnplugin_root + @"\Programs\Line.dll" + "\n"; }

            if (!File.Exists(vnplugin_root + @"\Programs\Line.dll"))
                val = val + "Not Found:    " + vnplugin_root + @"\Programs\Line.dll" + "\n";



            try
            {
                File.WriteAllBytes(vnplugin_root + @"\Programs\Line_2022.dll", Properties.Resources.Line_2022);
            }
            catch { val = val + "Can not create:    " + vnplugin_root + @"\Programs\Line_2022.dll" + "\n"; }

            if (!File.Exists(vnplugin_root + @"\Programs\Line_2022.dll"))
                val = val + "Not Found:    " + vnplugin_root + @"\Programs\Line_2022.dll" + "\n";

            try
            {
                File.WriteAllBytes(vnplugin_root + @"\Programs\vn_check_box.dll", Properties.Resources.vn_check_box);
            }
            catch { val = val + "Can not create:    " + vnplugin_root + @"\Programs\vn_check_box.dll" + "\n"; }

            if (!File.Exists(vnplugin_root + @"\Programs\vn_check_box.dll"))
                val = val + "Not Found:    " + vnplugin_root + @"\Programs\vn_check_box.dll" + "\n";
            try
            {
                File.WriteAllBytes(vnplugin_root + @"\Programs\vn_checkbutton.dll", Properties.Resources.vn_checkbutton);
            }
            catch { val = val + "Can not create:    " + vnplugin_root + @"\Programs\vn_checkbutton.dll" + "\n"; }

            if (!File.Exists(vnplugin_root + @"\Programs\vn_checkbutton.dll"))
                val = val + "Not Found:    " + vnplugin_root + @"\Programs\vn_checkbutton.dll" + "\n";

            try
            {
                File.WriteAllBytes(vnplugin_root + @"\Programs\vn_spinner_2.dll", Properties.Resources.vn_spinner_2);
            }
            catch { val = val + "Can not create:    " + vnplugin_root + @"\Programs\vn_spinner_2.dll" + "\n"; }

            if (!File.Exists(vnplugin_root + @"\Programs\vn_spinner_2.dll"))
                val = val + "Not Found:    " + vnplugin_root + @"\Programs\vn_spinner_2.dll" + "\n";

            try
            {
                File.WriteAllBytes(vnplugin_root + @"\Programs\VN_Spinner4.dll", Properties.Resources.VN_Spinner4);
            }
            catch { val = val + "Can not create:    " + vnplugin_root + @"\Programs\VN_Spinner4.dll" + "\n"; }

            if (!File.Exists(vnplugin_root + @"\Programs\VN_Spinner4.dll"))
                val = val + "Not Found:    " + vnplugin_root + @"\Programs\VN_Spinner4.dll" + "\n";


            #region "Remove Smart_renderer.exe file"
            try
            {
                File.SetAttributes(vnplugin_root + @"\Programs\Smart_renderer.exe", FileAttributes.Normal);
            }
            catch { }
            try
            {
                File.Delete(vnplugin_root + @"\Programs\Smart_renderer.exe");
            }
            catch { }
            if (File.Exists(vnplugin_root + @"\Programs\Smart_renderer.exe"))
                val += vnplugin_root + @"\Programs\Smart_renderer.exe" + "\n";
            #endregion

            try
            {
                File.WriteAllBytes(vnplugin_root + @"\Programs\Smart_renderer.exe", Properties.Resources.Smart_renderer);
            }
            catch { val += "Can not create:   Smart_renderer.exe\n"; }
            if (!File.Exists(vnplugin_root + @"\Programs\Smart_renderer.exe"))
                val = val + "Not Found:    " + vnplugin_root + @"\Programs\Smart_renderer.exe" + "\n";



            #region "Remove WpfAnimatedGif.dll file"
            try
            {
                File.SetAttributes(vnplugin_root + @"\Programs\WpfAnimatedGif.dll", FileAttributes.Normal);
            }
            catch { }
            try
            {
                File.Delete(vnplugin_root + @"\Programs\WpfAnimatedGif.dll");
            }
            catch { }
            if (File.Exists(vnplugin_root + @"\Programs\WpfAnimatedGif.dll"))
                val += vnplugin_root + @"\Programs\WpfAnimatedGif.dll" + "\n";
            #endregion

            try
            {
                File.WriteAllBytes(vnplugin_root + @"\Programs\WpfAnimatedGif.dll", Properties.Resources.WpfAnimatedGif);
            }
            catch { val += "Can not create:   WpfAnimatedGif.dll\n"; }
            if (!File.Exists(vnplugin_root + @"\Programs\WpfAnimatedGif.dll"))
                val = val + "Not Found:    " + vnplugin_root + @"\Programs\WpfAnimatedGif.dll" + "\n";



            #region "Remove VNW.exe.config file"
            try
            {
                File.SetAttributes(vnplugin_root + @"\Programs\VNW.exe.config", FileAttributes.Normal);
            }
            catch { }
            try
            {
                File.Delete(vnplugin_root + @"\Programs\VNW.exe.config");
            }
            catch { }
            if (File.Exists(vnplugin_root + @"\Programs\VNW.exe.config"))
                val += vnplugin_root + @"\Programs\VNW.exe.config" + "\n";
            #endregion

            try
            {
                File.WriteAllText(vnplugin_root + @"\Programs\VNW.exe.config", Properties.Resources.VNW_exe);
            }
            catch { val += "Can not create:   VNW.exe.config\n"; }
            if (!File.Exists(vnplugin_root + @"\Programs\VNW.exe.config"))
                val = val + "Not Found:    " + vnplugin_root + @"\Programs\VNW.exe.config" + "\n";



            #region "Remove System.Net.Http.Formatting.dll file"
            try
            {
                File.SetAttributes(vnplugin_root + @"\Programs\System.Net.Http.Formatting.dll", FileAttributes.Normal);
            }
            catch { }
            try
            {
                File.Delete(vnplugin_root + @"\Programs\System.Net.Http.Formatting.dll");
            }
            catch { }
            if (File.Exists(vnplugin_root + @"\Programs\System.Net.Http.Formatting.dll"))
                val += vnplugin_root + @"\Programs\System.Net.Http.Formatting.dll" + "\n";
            #endregion

            try
            {
                File.WriteAllBytes(vnplugin_root + @"\Programs\System.Net.Http.Formatting.dll", Properties.Resources.System_Net_Http_Formatting);
            }
            catch { val += "Can not create:   System.Net.Http.Formatting.dll\n"; }
            if (!File.Exists(vnplugin_root + @"\Programs\System.Net.Http.Formatting.dll"))
                val = val + "Not Found:    " + vnplugin_root + @"\Programs\System.Net.Http.Formatting.dll" + "\n";



            #region "Remove VNW.exe file"
            try
            {
                File.SetAttributes(vnplugin_root + @"\Programs\VNW.exe", FileAttributes.Normal);
            }
            catch { }
            try
            {
                File.Delete(vnplugin_root + @"\Programs\VNW.exe");
            }
            catch { }
            if (File.Exists(vnplugin_root + @"\Programs\VNW.exe"))
                val += vnplugin_root + @"\Programs\VNW.exe" + "\n";
            #endregion

            try
            {
                File.WriteAllBytes(vnplugin_root + @"\Programs\VNW.exe", Properties.Resources.VNW);
            }
            catch { val += "Can not create:    VNW.exe\n"; }
            if (!File.Exists(vnplugin_root + @"\Programs\VNW.exe"))
                val = val + "Not Found:    " + vnplugin_root + @"\Programs\VNW.exe" + "\n";


            // Creates the Updated_2.txt marker only when the root path contains TIK3D in any
            // letter case; for example, D:\Tik3D matches.
            if (vnplugin_root.ToUpper().Contains("TIK3D"))
            {
                try
                {
                    using (File.Create(vnplugin_root + @"\Programs\Updated_2.txt")) { }
                }
                catch { }
            }
            // An empty string here is what worker_RunWorkerCompleted takes as success.
            return val;
        }


        #endregion

        /// <summary>
        /// Advances the shared start index and positions every dot in st01 from the tables. The
        /// index steps by five for each dot and wraps by pos1's length, so the dots trail one
        /// another along the same path. Dot size is 2 plus 12% of the absolute pos1 value, so a
        /// sample of -20 gives 2 + 2.4 = 4.4.
        /// </summary>
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            tick_num++;
            if (tick_num >= pos1.Length)
            {
                tick_num = 0;
            }

            int t = tick_num;
            for (int i = 0; i < st01.Children.Count; i++)
            {
                System.Windows.Shapes.Ellipse ell = (System.Windows.Shapes.Ellipse)st01.Children[i];
                ell.Margin = new Thickness(pos2[t] * zarib2 + pos_x, -1 * pos1[t] * zarib + pos_z, 0, 0);
                ell.Width = 2 + Math.Abs(pos1[t] * 0.12);
                ell.Height = 2 + Math.Abs(pos1[t] * 0.12);
                t = t + 5;
                if (t >= pos1.Length)
                {
                    t = t - pos1.Length;
                }
            }
        }

        /// <summary>
        /// Back handler. It steps from 2 to 1 or from 3 to 2 and restores that page's labels and
        /// panel; step 1 disables Back again. On step 4 the button reads CANCEL, no page branch
        /// matches, and the final check closes the window while the copy is running.
        /// </summary>
        private void back_event(object sender, RoutedEventArgs e)
        {

            if (page_number == 2)
            {
                bt_install.Content = "Next >";
                inf_label_3.Visibility = System.Windows.Visibility.Visible;
                inf_label.Visibility = System.Windows.Visibility.Visible;
                Main_Panel.Children.Clear();
                back_button.IsEnabled = false;
                page_number = 1;
                page.Content = "1 of 4";
            }

            else if (page_number == 3)
            {
                bt_install.Content = "Next >";
                Main_Panel.Children.Clear();
                Main_Panel.Children.Add(page_2);
                page_number = 2;
                page.Content = "2 of 4";
            }

            if (back_button.Content.ToString() == "CANCEL")
            {
                this.Close();
            }
        }

        // ____________ MOUSE MOVE
        System.Windows.Point startpos = new System.Windows.Point(0, 0), startpos_dialog = new System.Windows.Point(0, 0), start_dialog_pos = new System.Windows.Point(0, 0);
        /// <summary>
        /// Starts a drag only for presses above y = 530 in grid coordinates, which leaves out the
        /// bottom 30 pixels of the 560-high window. It records the cursor's screen position, the
        /// window's Left and Top, and the press point within the grid.
        /// </summary>
        private void dialog_m_down(object sender, MouseButtonEventArgs e)
        {
            if (e.GetPosition(main_grid).Y < 530)
            {
                startpos.X = this.PointToScreen(Mouse.GetPosition(System.Windows.Application.Current.MainWindow)).X;
                startpos.Y = this.PointToScreen(Mouse.GetPosition(System.Windows.Application.Current.MainWindow)).Y;
                startpos_dialog.X = this.Left;
                startpos_dialog.Y = this.Top;
                start_dialog_pos.X = e.GetPosition(main_grid).X;
                start_dialog_pos.Y = e.GetPosition(main_grid).Y;
                ismousedown = true;
            }
        }
        /// <summary>
        /// The new Left and Top are the starting window position plus the cursor's screen
        /// displacement, clamped at -100 and -200. For example, a window at Left 300 with the
        /// cursor moved 40 px left ends at 260.
        /// </summary>
        private void dialog_m_move(object sender, MouseEventArgs e)
        {
            if (ismousedown)
            {
                double left = (startpos_dialog.X + this.PointToScreen(Mouse.GetPosition(System.Windows.Application.Current.MainWindow)).X - startpos.X);
                if (left < -100)
                {
                    left = -100;
                }
                this.Left = left;

                double top = (startpos_dialog.Y + this.PointToScreen(Mouse.GetPosition(System.Windows.Application.Current.MainWindow)).Y - startpos.Y);
                if (top < -200)
                {
                    top = -200;
                }
                this.Top = top;
            }
            // The drag ends once the pointer is more than 70 px from the press point in grid
            // coordinates on either axis. The grid moves with the window, so this distance stays
            // small during a normal drag and grows only when the cursor gets ahead of the window.
            if (Math.Abs(start_dialog_pos.X - e.GetPosition(main_grid).X) > 70 || Math.Abs(start_dialog_pos.Y - e.GetPosition(main_grid).Y) > 70)
            {
                ismousedown = false;
            }
        }
        private void dialog_m_up(object sender, MouseButtonEventArgs e)
        {
            ismousedown = false;
        }


        /// <summary>
        /// Opens the link's URI through the shell's default handler and marks the event as handled.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        private void close_dialog(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
