/*
 * Runs a splash form on its own background thread with its own message loop, while the calling
 * thread blocks until the form has started and, later, until it has closed. LoadSplashScreen and
 * UnLoadSplashScreen reset a shared ManualResetEvent, start the work and then wait on it.
 * ShowSplashScreen sets the event once the form is started, and CloseSplashScreen sets it after
 * the form is closed. Status messages and images from any thread are passed to the form's thread
 * through Invoke before the form is touched, and images are kept in a queue of at most sixteen and
 * laid across the form's picture boxes. Before launch or after close the form field is null, so
 * message and image calls throw inside their try blocks and are swallowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using System.Windows;
using System.Drawing.Imaging;

namespace CalviNor.Generic.UI.Controls
{
    /// <summary>
    /// Class for handling Splashe Screen in windows Forms.
    /// 
    /// </summary>
    public class SplashScreenHandler
    {
        /// <summary>
        /// Handshake between the caller and the splash thread: it is reset before each launch or
        /// close and set by the splash thread when that step is done, so the caller's WaitOne
        /// returns only then.
        /// </summary>
        private ManualResetEvent splashLock = new ManualResetEvent(false);
        /// <summary>
        /// Created and owned by the splash thread; it is null before launch and after close, and
        /// UnLoadSplashScreen checks this to skip closing.
        /// </summary>
        private MOHIDSplashScreen SplashScreen = null;
        // Actual Thread that launches the Splash Form
        private Thread StartupThread;
        /// <summary>
        /// Images shown so far, oldest first; SetImage keeps the count at or below the number of
        /// picture boxes (16).
        /// </summary>
        private Queue<Image> images = new Queue<Image>();
        /// <summary>
        /// These delegate types let SetImage and SetMessage call themselves again on the form's
        /// thread through Invoke.
        /// </summary>
        private delegate void delSetImage(Image image);
        private delegate void delSetMessage(string message);

        private bool _UseTransparency = false;
        private bool _ShowInTaskBar = false;
        private bool _ShowVersion = true;
        /// <summary>
        /// Passed to StartSplashScreen as the progress bar maximum; each SetMessage call steps the
        /// bar once.
        /// </summary>
        private int _ProgressBarMaxValue = 100;



        private string _licenseText = "";

        /// <summary>
        /// Given to the form's BackGround only when not null.
        /// </summary>
        public Bitmap SplashImage { get; set; }

        public string Message { get; set; }

        public string VersionText { get; set; }

        public bool ShowInTaskBar
        {
            get { return _ShowInTaskBar; }
            set { _ShowInTaskBar = value; }
        }

        public bool UseTransparency
        {
            get { return _UseTransparency; }
            set { _UseTransparency = value; }
        }

        public int ProgressBarMaxValue
        {
            get { return _ProgressBarMaxValue; }
            set { _ProgressBarMaxValue = value; }
        }

        /// <summary>
        /// Like the other settings, this is read only when the splash thread builds the form, so
        /// changing it after launch has no effect on the shown form.
        /// </summary>
        public bool TopMost { get; set; }

        // OVERLOADED CONSTRUCTORS
        public SplashScreenHandler()
        {
        }
        public SplashScreenHandler(string pMessage)
        {
            this.Message = pMessage;
        }

        public SplashScreenHandler(string pMessage, string pVersionText)
            : this(pMessage)
        {
            this.VersionText = pVersionText;
        }

        /// <summary>
        /// Each overload chains to the next shorter one, so the message and version are set first,
        /// then the image and progress maximum, then the taskbar flag, then transparency and
        /// licence text.
        /// </summary>
        public SplashScreenHandler(string pMessage, string pVersionText, Bitmap pSplashImage, int pProgressBarMaxValue)
            : this(pMessage, pVersionText)
        {
            this.SplashImage = pSplashImage;

            this.ProgressBarMaxValue = pProgressBarMaxValue;
        }

        public SplashScreenHandler(string pMessage, string pVersionText, Bitmap pSplashImage, int pProgressBarMaxValue, bool pShowInTaskBar)
            : this(pMessage, pVersionText, pSplashImage, pProgressBarMaxValue)
        {
            this.ShowInTaskBar = pShowInTaskBar;
        }

        public SplashScreenHandler(string pMessage, string pVersionText, Bitmap pSplashImage, int pProgressBarMaxValue, bool pShowInTaskBar, bool pUseTransparency, string licenseText)
            : this(pMessage, pVersionText, pSplashImage, pProgressBarMaxValue, pShowInTaskBar)
        {
            UseTransparency = pUseTransparency;
            _licenseText = licenseText;
        }

        /// <summary>
        /// Launch the Splash Screen
        /// </summary>
        public void LaunchSplashScreen()
        {
            // Returns only after the splash thread has created and started the form.
            LoadSplashScreen();
        }

        // public slot to Close the Spash Screen
        /// <summary>
        /// Close the Spash Screen
        /// </summary>
        public void EndSplashScreen()
        {
            // Returns at once if the screen was never launched or is already closed.
            UnLoadSplashScreen();
        }

        /// <summary>
        /// Set a new Message in the actual Status entry
        /// </summary>
        public void SetNewMessage(string pMessage)
        {
            SetMessage(pMessage);          
        }

        /// <summary>
        /// Set a new Message in the actual Status entry
        /// </summary>
        public void SetNewMessage(string pMessage, Image pImage)
        {
            // The message is shown and the progress stepped before the image is added.
            this.SetMessage(pMessage);            
            
            if (pImage != null)
                this.SetImage(pImage);

        }

        private void LoadSplashScreen()
        {

            // Reset so the wait below cannot return on a Set left over from an earlier close.
            splashLock.Reset();

            StartupThread = new Thread(this.ShowSplashScreen);
            // Background, so this thread does not keep the process alive once the foreground
            // threads end.
            StartupThread.IsBackground = true;
         
            StartupThread.Name = "ShowSplashThread";
 
            StartupThread.Start();

            // Released by the Set in ShowSplashScreen, after StartSplashScreen and before the
            // message loop starts.
            splashLock.WaitOne();
        }

        private void UnLoadSplashScreen()
        {
            if (SplashScreen == null) return;

            // The launch left the event set; CloseSplashScreen sets it again once the form is
            // closed.
            splashLock.Reset();

            // From another thread this goes through Invoke, which waits while the splash thread
            // runs the close.
            CloseSplashScreen();

            splashLock.WaitOne();
        }

        /// <summary>
        /// Runs on StartupThread; the form is created here, so its handle belongs to this thread,
        /// which is why the other methods marshal through Invoke.
        /// </summary>
        private void ShowSplashScreen()
        {
            try
            {
                SplashScreen = new MOHIDSplashScreen();

                SplashScreen.ShowInTaskbar = _ShowInTaskBar;


                ///set topmost
                SplashScreen.TopMost = this.TopMost;

                /// Am i supposed to show the version?
                if (_ShowVersion)
                {
                    if (this.SplashImage != null)
                        SplashScreen.BackGround = SplashImage;

                    SplashScreen.StartSplashScreen(Message, VersionText, _licenseText, _ProgressBarMaxValue, _UseTransparency);
                }
                else
                    SplashScreen.StartSplashScreen(Message, VersionText, _licenseText, _ProgressBarMaxValue, _UseTransparency);

                // Signals the waiting caller before Application.Run, because Run does not return
                // until the form closes.
                splashLock.Set();

                // Gives this thread its own message loop, which ends when CloseSplashScreen closes
                // the form; the thread then finishes.
                Application.Run(SplashScreen);
            }
            catch
            {
                
            }
        }

        private void CloseSplashScreen()
        {
            //try to close right away!

            try
            {
                // When called from another thread, the method re-enters itself on the form's
                // thread, and that inner call does the work.
                if (SplashScreen.InvokeRequired)
                {
                    SplashScreen.Invoke(new MethodInvoker(CloseSplashScreen));
                }
                else
                {
                    SplashScreen.StopSplashScreen();
                    SplashScreen.Close();
                    // Clearing the field makes later EndSplashScreen calls return early.
                    SplashScreen = null;
                    splashLock.Set();
                }
            }
            catch
            {
                // if we are here is because we couldn't find the SplashMessage to close
                // or SplashMessage.StopSplashSCreen thread wouldn't end
                // this should not happen, but it is better to stop the threads
                // so they don't become locked
                if (StartupThread.IsAlive)
                {
                    StartupThread.Abort();
                }
            }
        }

        private void SetMessage(string message)
        {
            try
            {
                // Same marshalling pattern as CloseSplashScreen: the call is re-sent to the form's
                // thread with the message as its argument.
                if (SplashScreen.InvokeRequired)
                {
                    delSetMessage msg = new delSetMessage(SetMessage);
                    SplashScreen.Invoke(msg, message);
                }
                else
                {
                    SplashScreen.SetNewStatusMessage(message);
                    // Every message moves the bar one step.
                    SplashScreen.SetProgressStep();
                }
            }
            catch
            {
                
            }
        }

        private void SetImage(Image image)
        {

            try
            {
                if (SplashScreen.InvokeRequired)
                {
                    delSetImage msg = new delSetImage(SetImage);
                    SplashScreen.Invoke(msg, image);
                }
                else
                {
                    // Sixteen boxes in display order; box i shows the i-th oldest queued image.
                    PictureBox[] pcBoxes = new PictureBox[] { SplashScreen.PictureBox1, SplashScreen.PictureBox2, SplashScreen.PictureBox3, SplashScreen.PictureBox4,
                    SplashScreen.PictureBox5, SplashScreen.PictureBox6, SplashScreen.PictureBox7, SplashScreen.PictureBox8,
                    SplashScreen.PictureBox9, SplashScreen.PictureBox10, SplashScreen.PictureBox11, SplashScreen.PictureBox12,
                    SplashScreen.PictureBox13, SplashScreen.PictureBox14, SplashScreen.PictureBox15, SplashScreen.PictureBox16
                    };

                    // When all sixteen boxes are full, the oldest image is dropped: for example,
                    // the 17th image removes the first, and images 2 to 17 shift into boxes 1 to
                    // 16.
                    if (images.Count == pcBoxes.Count())
                    {
                        images.Dequeue();
                    }

                    images.Enqueue(image);

                    // A snapshot of the queue in order, so it can be read by index in the loop.
                    var imArr = images.ToArray();

                    for (int i = 0; i < images.Count; i++)
                    {

                        
                        if (i == (images.Count - 1))
                        {
                            pcBoxes[i].Image = imArr[i];
                        }
                        else
                        {
                            pcBoxes[i].Image = imArr[i];
                        }

                    }
                }




            }
            catch
            {
                
            }
            
        }



        /// <summary>
        /// Test Method
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        private Bitmap MakeGrayscale3(Bitmap original)
        {
            //create a blank bitmap the same size as original
            Bitmap newBitmap = new Bitmap(original.Width, original.Height);

            //get a graphics object from the new image
            Graphics g = Graphics.FromImage(newBitmap);

            //create the grayscale ColorMatrix
            ColorMatrix colorMatrix = new ColorMatrix(
               new float[][]
              {
                 new float[] {.3f, .3f, .3f, 0, 0},
                 new float[] {.59f, .59f, .59f, 0, 0},
                 new float[] {.11f, .11f, .11f, 0, 0},
                 new float[] {0, 0, 0, 1, 0},
                 new float[] {0, 0, 0, 0, 1}
              });

            //create some image attributes
            ImageAttributes attributes = new ImageAttributes();

            //set the color matrix attribute
            attributes.SetColorMatrix(colorMatrix);

            //draw the original image on the new image
            //using the grayscale color matrix
            g.DrawImage(original, new Rectangle(0, 0, original.  Width, original.Height),
               0, 0, original.Width, original.Height, GraphicsUnit.Pixel, attributes);

            //dispose the Graphics object
            g.Dispose();
            return newBitmap;
        }

    }
}
