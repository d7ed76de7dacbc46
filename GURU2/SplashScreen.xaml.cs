/*
 * Splash window that shows a randomly chosen background image and a fixed logo from the
 * Resources\Splash folder beside the executable. It exposes wrappers so that another thread can
 * show it, update its label and close it. Every public wrapper marshals onto the window's
 * Dispatcher with a synchronous Invoke.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace GURU2
{
    /// <summary>
    /// Interaction logic for SplashScreen.xaml
    /// </summary>
    public partial class SplashScreen: System.Windows.Window
    {
        public MainWindow mw;

        public SplashScreen()
        {
            InitializeComponent();

            string location = System.Reflection.Assembly.GetExecutingAssembly().CodeBase.Replace("file:///", "");
            location = location.Substring(0, location.LastIndexOf("/") + 1).Replace("/", "\\");
            string[] files = null;

            // A missing folder, or no background candidates (r.Next(0) returns 0 and files[0]
            // throws), lands in the empty catch and leaves both rectangles unfilled.
            try
            {
                files = Directory.GetFiles(location + "Resources\\Splash\\");
                string GURUlogo = location + "Resources\\Splash\\GURU.png";
                // The logo is excluded here, so it is never picked as the background.
                files = files.Where(x => !x.EndsWith("GURU.png")).ToArray();
                Random r = new Random();
                int n = files.Length;
                int s = r.Next(n);
                var b = new BitmapImage();
                b.BeginInit();
                var url = files[s];
                b.UriSource = new Uri(FilePathToFileUrl(url));
                b.EndInit();
                BGRect.Fill = new ImageBrush(b);

                b = new BitmapImage();
                b.BeginInit();
                url = GURUlogo;
                b.UriSource = new Uri(FilePathToFileUrl(url));
                b.EndInit();
                FGRect.Fill = new ImageBrush(b);
            }
            catch
            {

            }
        }

        private delegate void UpdateTextDelegate(string text); //this is required because UpdateText is called from a separate thread.
        public void UpdateText(string text)
        {
            UpdateTextDelegate d = PrivateUpdateText;
            // Underscores are doubled because a WPF label treats a single underscore as an
            // access-key marker and would hide it.
            this.Dispatcher.Invoke(d, text.Replace("_","__"));
        }
        private void PrivateUpdateText(string text)
        {
            SplashLabel.Content = text;
        }


        private delegate void EmptyDelegate(); //this is required because Show() and Close() are called from a separate thread.
        private void VoidShowDialog()
        {
            ShowDialog();
        }
        /// <summary>
        /// Invoke is synchronous and ShowDialog is modal, so the calling thread blocks until the
        /// splash is closed.
        /// </summary>
        public void InvokeShowDialog()
        {
            EmptyDelegate d = VoidShowDialog;
            this.Dispatcher.Invoke(d);
        }

        public void InvokeClose()
        {
            EmptyDelegate d = Close;
            this.Dispatcher.Invoke(d);
        }

        private static string FilePathToFileUrl(string filePath)
        {
            StringBuilder uri = new StringBuilder();
            foreach (char v in filePath)
            {
                if ((v >= 'a' && v <= 'z') || (v >= 'A' && v <= 'Z') || (v >= '0' && v <= '9') ||
                  v == '+' || v == '/' || v == ':' || v == '.' || v == '-' || v == '_' || v == '~' ||
                  v > '\xFF')
                {
                    uri.Append(v);
                }
                else if (v == System.IO.Path.DirectorySeparatorChar || v == System.IO.Path.AltDirectorySeparatorChar)
                {
                    uri.Append('/');
                }
                else
                {
                    uri.Append(String.Format("%{0:X2}", (int)v));
                }
            }
            if (uri.Length >= 2 && uri[0] == '/' && uri[1] == '/') // UNC path
                uri.Insert(0, "file:");
            else
                uri.Insert(0, "file:///");
            return uri.ToString();
        }
    }
}
