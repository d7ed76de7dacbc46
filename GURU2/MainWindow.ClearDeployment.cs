/*
 * Clears every deployment on click, then, when the client is authenticated and a group is
 * selected, asks whether to also clear that group's shared layout before re-rendering.
 */
using GURU.Core;
using HDF.PInvoke;
using Microsoft.Research.Science.Data;
using PureHDF;
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Forms;
using System.Windows.Controls;
using SlimDX.Direct3D11;
using Cudafy;
using Cudafy.Host;
using System.IO.Compression;
using System.Xml.XPath;

namespace GURU2
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, GURUApplication
    {
        private void btnClearDeployment_Click(object sender, RoutedEventArgs e)
        {
            // Local deployments are removed first, whether or not the shared clear is confirmed.
            GURU2.Operations.Deployment.RemoveAll();

            //Also clear the shared layout if authenticated...
            if (GURU.Core.ALPACAS.Client.Authenticated && cmbAnnotationALPACASGroup.SelectedIndex > -1)
            {
                if (System.Windows.MessageBox.Show("Do you want to clear the deployment layout for others?", "Confirm Clear", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // The selected item's Tag holds the group id as a boxed long.
                    long aGroupID = (long)((cmbAnnotationALPACASGroup.SelectedItem as ComboBoxItem).Tag);
                    GURU.Core.ALPACAS.Client.ShareDeploymentClear(aGroupID);
                }
            }

            // Runs on every path, so the view reflects the local removal even when the shared
            // clear is declined.
            GURU2.Rendering.Renderer.RerenderAll();
        }
    }
}
