using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalviNor.Generic.UI.Controls;
using Xunit;

namespace Desktop.Tests
{
    public class SplashScreenTests
    {
        static T OnSplash<T>(MOHIDSplashScreen screen, System.Func<T> read)
        {
            return (T)screen.Invoke(read);
        }

        [Fact]
        public void MessagesReplaceTheStatusStepTheBarAndScrollTheImages()
        {
            var splash = new SplashScreenHandler("Starting", "1.0", null, 20);
            splash.LaunchSplashScreen();
            FieldInfo form = typeof(SplashScreenHandler).GetField("SplashScreen", BindingFlags.NonPublic | BindingFlags.Instance);
            var screen = (MOHIDSplashScreen)form.GetValue(splash);

            splash.SetNewMessage("Loading tools");
            var images = Enumerable.Range(0, 17).Select(i => new Bitmap(1, 1)).ToArray();
            foreach (var image in images)
                splash.SetNewMessage("Image", image);

            Assert.Equal("Image", OnSplash(screen, () => screen.Controls.OfType<Label>().Single(l => l.Text.StartsWith("Image")).Text));
            Assert.Equal(18, OnSplash(screen, () => screen.Controls.OfType<ProgressBar>().Single().Value));
            Assert.Same(images[1], OnSplash(screen, () => screen.PictureBox1.Image));
            Assert.Same(images[16], OnSplash(screen, () => screen.PictureBox16.Image));

            splash.EndSplashScreen();
            Assert.Null(form.GetValue(splash));
        }
    }
}
