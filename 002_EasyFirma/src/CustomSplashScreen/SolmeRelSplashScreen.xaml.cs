/*
 * Startup splash window that implements DevExpress ISplashScreen. The constructor chooses the
 * edition logo from VersionCache.VersionCode. While loading, the host calls Progress, WriteInfo
 * and SetProgressState. CloseSplashScreen only starts a fade-out; the window closes when that
 * storyboard completes.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Core;
using EasyFirma.Konfig;

namespace EasyFirma.CustomSplashScreen
{
    public partial class SolmeRelSplashScreen : ISplashScreen
    {
        // The fade-out storyboard of the window's resources (a resource's x:Name makes no field).
        private Storyboard board { get { return (Storyboard)Resources["board"]; } }

        public SolmeRelSplashScreen()
        {
            InitializeComponent();

            // In the XAML designer, setup stops here, so VersionCache is never read there.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            // Stays indeterminate until the host calls SetProgressState(false).
            progressBar.IsIndeterminate = true;

            try
            {
                // Demo and Ulitmate share one image. An unknown code throws, the catch below
                // handles it, and the window shows without a logo.
                switch (VersionCache.VersionCode)
                {
                    case VersionCodes.Demo:
                        Logotype.Source =
                            new System.Windows.Media.Imaging.BitmapImage(
                                new Uri("/EasyFirma;component/CustomSplashScreen/easyfirma_ultimate_3D_klein.png",
                                    UriKind.Relative));
                        break;
                    case VersionCodes.Basic:
                        Logotype.Source =
                            new System.Windows.Media.Imaging.BitmapImage(
                                new Uri("/EasyFirma;component/CustomSplashScreen/easyfirma_basic_3D_klein.png",
                                    UriKind.Relative));
                        break;

                    case VersionCodes.Standard:
                        Logotype.Source =
                            new System.Windows.Media.Imaging.BitmapImage(
                                new Uri("/EasyFirma;component/CustomSplashScreen/easyfirma_standard_3D_klein.png",
                                    UriKind.Relative));
                        break;
                    case VersionCodes.Premium:
                        Logotype.Source =
                            new System.Windows.Media.Imaging.BitmapImage(
                                new Uri("/EasyFirma;component/CustomSplashScreen/easyfirma_premium_3D_klein.png",
                                    UriKind.Relative));
                        break;
                    case VersionCodes.Ulitmate:
                        Logotype.Source =
                            new System.Windows.Media.Imaging.BitmapImage(
                                new Uri("/EasyFirma;component/CustomSplashScreen/easyfirma_ultimate_3D_klein.png",
                                    UriKind.Relative));
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception lException)
            {
                Common.HandleException(lException, true, true);
            }
            // Attached after the try block, so fading out and closing still work when choosing the
            // logo failed.
            board.Completed += OnAnimationCompleted;
        }

        #region ISplashScreen

        public void Progress(double value)
        {
            // The XAML sets the bar's range to 0–100.
            progressBar.Value = value;
        }

        public void WriteInfo(string text)
        {
            Info.Text = text;
        }

        public void CloseSplashScreen()
        {
            // The storyboard fades the window's opacity to 0 over half a second.
            board.Begin(this);
        }

        public void SetProgressState(bool isIndeterminate)
        {
            progressBar.IsIndeterminate = isIndeterminate;
        }

        #endregion

        void OnAnimationCompleted(object sender, EventArgs e)
        {
            // The handler is detached first, so a later run of the same storyboard cannot call
            // Close again.
            board.Completed -= OnAnimationCompleted;

            Close();
        }

        private void WoaxitHyperlinkClick(object sender, RoutedEventArgs e)
        {
            // Opens the address shown in the footer link in the default browser.
            Process.Start("http://www.vendor.example/");
        }
    }
}
