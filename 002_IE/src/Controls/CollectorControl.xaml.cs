/*
 * Code-behind for a capture form. The DataProperties setter fills the collector radio buttons from
 * the given collectors and binds the form to that object. The handlers check the source name,
 * output folder and code-at node names, then copy the entered values back into that object. The
 * host learns the outcome only through the capture, cancel and licence-accepted events.
 * DataProperties must be assigned before the browse, capture or collector-click handlers run,
 * since each reads it. The licence form opens whenever the control gets focus, until it has been
 * accepted.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using ZENMEREX.NCapture.IE.Extension.Collector.WebPage;
using ZENMEREX.NCapture.IE.Extension.Controls.AutoComplete;
using ZENMEREX.NCapture.IE.Extension.Core;
using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
using ZENMEREX.NCapture.IE.Extension.Forms;
using ZENMEREX.NCapture.IE.Extension.Properties;
using ZENMEREX.NCapture.IE.Extension.ViewModels;
using DialogResult = System.Windows.Forms.DialogResult;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;

#endregion

namespace ZENMEREX.NCapture.IE.Extension.Controls
{
    public partial class CollectorControl
    {
        #region MemberVariables

        /// <summary>
        /// Shared state for the form; it is set only through DataProperties, which also makes it
        /// the grid's data context.
        /// </summary>
        private CapturedDataProperties myDataProperties;

        /// <summary>
        /// Starts false in the constructor and becomes true once the licence form returns OK, after
        /// which focus no longer opens it.
        /// </summary>
        private bool myHasAgreeToEndUserLicense;

        #endregion MemberVariables

        #region Constructor

        public CollectorControl()
        {
            InitializeComponent();

            // Sets the starting background to match the current high-contrast setting.
            HighContrastChanged();

            myHasAgreeToEndUserLicense = false;
        }

        #endregion Constructor

        #region Public Properties

        public CapturedDataProperties DataProperties
        {
            get { return myDataProperties; }
            set
            {
                // Collectors are matched to CollectorGrid children by position: collector i goes
                // to child i, so the order of the grid's children decides which button shows which
                // collector.
                List<IDataCollector> collectors = value.DataCollectors.ToList();
                for (int i = 0; i < collectors.Count; i++)
                {
                    IDataCollector collector = collectors[i];
                    var radioButton = CollectorGrid.Children[i] as RadioButton;
                    if (radioButton != null)
                    {
                        // The button keeps its collector in Tag; the capture and click handlers
                        // read the selection back from there.
                        radioButton.Tag = collector;

                        // The button content is expected to be a DockPanel whose first child is
                        // the image and whose second child is the description text; the loop stops
                        // at the first DockPanel it finds.
                        foreach (object o in LogicalTreeHelper.GetChildren(radioButton))
                        {
                            var radioButtonContent = o as DockPanel;
                            if (radioButtonContent != null)
                            {
                                var image = radioButtonContent.Children[0] as Image;
                                if (image != null)
                                {
                                    var bitmapSource = new BitmapImage();

                                    bitmapSource.BeginInit();
                                    // ImageUrl is read as a relative URI.
                                    bitmapSource.UriSource = new Uri(collector.ImageUrl, UriKind.Relative);
                                    bitmapSource.EndInit();

                                    image.Source = bitmapSource;
                                }

                                var textBlock = radioButtonContent.Children[1] as TextBlock;
                                if (textBlock != null)
                                {
                                    textBlock.Text = collector.Description;
                                }
                                break;
                            }
                        }

                        // A button becomes visible only once it has been given a collector;
                        // buttons beyond the collector count keep the visibility set in XAML.
                        radioButton.Visibility = Visibility.Visible;
                    }
                }
                // The field is assigned during the binding so that the next line and later
                // handlers see the new object.
                gridPanel.DataContext = myDataProperties = value;
                // The first button is the default choice; if it holds no collector,
                // SelectedCollector becomes null.
                myDataProperties.SelectedCollector = collectorButton1.Tag as IDataCollector;

            }
        }

        public bool HasAgreeToEndUserLicense
        {
            get { return myHasAgreeToEndUserLicense; }
            set { myHasAgreeToEndUserLicense = value; }
        }

        #endregion Public Properties

        #region Events

        public event OnEndUserLicenseAgreementAccepted EndUserLicenseAgreementAccepted;
        public event OnCaptureButtonClicked CaptureButtonClicked;
        public event OnCancelButtonClicked CancelButtonClicked;

        #endregion Events

        #region Public Members

        /// <summary>
        /// Called from the constructor, and callable again by the host when the system contrast
        /// setting changes.
        /// </summary>
        public void HighContrastChanged()
        {
            Background = (SystemParameters.HighContrast ? SystemColors.ControlBrush : System.Windows.Media.Brushes.White);
        }

        #endregion Public Members

        #region Private Members

        private void browseButton_Click(object sender, RoutedEventArgs e)
        {
            // The dialog opens at the current output path.
            var folderBrowserDialog = new FolderBrowserDialog
                                          {
                                              SelectedPath = DataProperties.OutputPath,
                                              ShowNewFolderButton = true
                                          };

            DialogResult folderBrowserDialogResult = folderBrowserDialog.ShowDialog();

            string showMessage;
            // Only the message out-parameter is used: a non-empty message means the chosen folder
            // is rejected and the dialog is shown again.
            FileHelper.IsFolderWriteable(folderBrowserDialog.SelectedPath, false, out showMessage);

            // Repeats until the user picks a folder that gives no message or cancels; cancelling
            // leaves the result not OK, which ends both loops.
            while (!string.IsNullOrEmpty(showMessage) && folderBrowserDialogResult == DialogResult.OK)
            {
                MessageBox.Show(
                    showMessage,
                    Properties.Resources.ProductName,
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);

                folderBrowserDialogResult = folderBrowserDialog.ShowDialog();

                FileHelper.IsFolderWriteable(folderBrowserDialog.SelectedPath, false, out showMessage);
            }

            // A second loop then prompts again while the path is too long; the folder is written
            // back only when the last dialog result is OK.
            while (FileHelper.IsPathTooLong(folderBrowserDialog.SelectedPath) && folderBrowserDialogResult == DialogResult.OK)
            {
                MessageBox.Show(
                    Properties.Resources.CollectorForm_PathTooLong,
                    Properties.Resources.ProductName,
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);

                folderBrowserDialogResult = folderBrowserDialog.ShowDialog();
            }

            if (folderBrowserDialogResult == DialogResult.OK)
            {
                // Stored on DataProperties and mirrored into the text box, because capture later
                // reads the path from the text box.
                DataProperties.OutputPath = folderBrowserDialog.SelectedPath;
                locationTextBox.Text = DataProperties.OutputPath;
            }
        }

        private void captureButton_Click(object sender, RoutedEventArgs e)
        {
            // A name made only of whitespace is rejected like an empty one, and focus goes back to
            // the name field.
            if (string.IsNullOrEmpty(sourceNameTextBox.Text.Trim()))
            {
                MessageBox.Show(
                    Properties.Resources.CollectorForm_EmptySourceName_Msg,
                    Properties.Resources.ErrorDlgTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
                sourceNameTextBox.Focus();
                return;
            }

            string showMessage;
            // The second argument here is true, while the browse handler passes false.
            FileHelper.IsFolderWriteable(locationTextBox.Text, true, out showMessage);

            if (!string.IsNullOrEmpty(showMessage))
            {
                MessageBox.Show(
                    showMessage,
                    Properties.Resources.ProductName,
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
                return;
            }

            if (FileHelper.IsPathTooLong(locationTextBox.Text))
            {
                MessageBox.Show(
                    Properties.Resources.CollectorForm_PathTooLong,
                    Properties.Resources.ProductName,
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
                return;
            }

            // Nodes receives the non-empty node names from the code-at view model, or an empty
            // array when that model isn't bound.
            DataProperties.Nodes = GetNodesToCodeAt();

            DataProperties.SourceName = sourceNameTextBox.Text;

            // The first checked radio button sets the selection; if none is checked, the previous
            // SelectedCollector stays.
            foreach (Control aChild in CollectorGrid.Children)
            {
                var collector = aChild as RadioButton;
                if (collector != null && (collector.IsChecked != null && collector.IsChecked.Value))
                {
                    DataProperties.SelectedCollector = collector.Tag as IDataCollector;
                    break;
                }
            }

            DataProperties.Memo = memoTextBox.Text;
            DataProperties.Description = descriptionTextBox.Text;
            DataProperties.OutputPath = locationTextBox.Text;

            var codeAtViewModelWrapper = codeAtNodesContainer.DataContext as CodeAtNodesViewModelExtension;
            if (codeAtViewModelWrapper != null)
            {
                CodeAtNodesViewModel codeAtNodesViewModel = codeAtViewModelWrapper.CodeAtNodesViewModel;

                // When export isn't allowed, the first node with a non-empty NodeName message is
                // shown and capture stops; if every message is empty, capture goes on.
                if (!codeAtNodesViewModel.CanExport())
                {
                    foreach (NodeNameViewModel node in codeAtNodesViewModel.Nodes)
                    {
                        string configureViewErrorMsg = node["NodeName"];
                        if (!string.IsNullOrEmpty(configureViewErrorMsg))
                        {
                            MessageBox.Show(
                                configureViewErrorMsg,
                                Properties.Resources.ProductName,
                                MessageBoxButton.OK,
                                MessageBoxImage.Exclamation);

                            return;
                        }
                    }
                }

                // Node names are saved only after they have passed the check, just before the
                // capture event.
                codeAtNodesViewModel.SavePreviouslyUsedNodeNames();
            }

            if (CaptureButtonClicked != null)
            {
                // Raised only after every check has passed and DataProperties has been filled.
                CaptureButtonClicked();
            }
        }

        private IEnumerable<string> GetNodesToCodeAt()
        {
            var codeAtViewModelWrapper = codeAtNodesContainer.DataContext as CodeAtNodesViewModelExtension;
            // Null and empty node names are dropped, so names "A", "" and "B" yield "A" and "B".
            // The query is deferred, so it runs only when the caller enumerates it.
            return codeAtViewModelWrapper != null ? codeAtViewModelWrapper.CodeAtNodesViewModel.Nodes.Select(n => n.NodeName).Where(nodeName => !string.IsNullOrEmpty(nodeName)) : new string[0];
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            if (CancelButtonClicked != null)
            {
                CancelButtonClicked();
            }
        }

        private void Control_OnLostFocus(object sender, RoutedEventArgs e)
        {
        }

        #endregion Private Members

        /// <summary>
        /// Handles Tab without Shift out of a non-empty autocomplete box. The move to the next
        /// element is posted at Input priority so it runs after the current focus change has
        /// finished, and the event is then marked handled.
        /// </summary>
        private void HandleLostKeyboardFocusOnCodeAtNodesContainer(object sender, KeyboardFocusChangedEventArgs e)
        {
            var autoCompleteTextBox = e.Source as AutoCompleteTextBox;
            if (e.KeyboardDevice.IsKeyDown(Key.Tab) &&
                !e.KeyboardDevice.IsKeyDown(Key.LeftShift) &&
                !e.KeyboardDevice.IsKeyDown(Key.RightShift) &&
                autoCompleteTextBox != null && HasText(autoCompleteTextBox.Text))
            {
                autoCompleteTextBox.Dispatcher.BeginInvoke(
                    System.Windows.Threading.DispatcherPriority.Input, 
                    new System.Threading.ThreadStart(() => autoCompleteTextBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next))));
                e.Handled = true;
            }
        }

        /// <summary>
        /// Null or whitespace-only text counts as having no text.
        /// </summary>
        private static bool HasText(string aText)
        {
            if (aText == null)
            {
                return false;
            }
            return aText.Trim().Length > 0;
        }

        private void HandleCollectorButtonClick(object aSender, RoutedEventArgs anEventArgs)
        {
            var button = aSender as RadioButton;
            if (button == null)
            {
                return;
            }
            var collector = button.Tag as IDataCollector;
            if (collector != null)
            {
                // Clicking the collector that is already selected does nothing more; the two are
                // compared by Identifier, not by reference.
                if (collector.Identifier == DataProperties.SelectedCollector.Identifier)
                {
                    return;
                }

                DataProperties.SelectedCollector = collector;
            }
            // Page preparation runs only when more than one WebPageCollector is present.
            if (DataProperties.DataCollectors.Count(c => c is WebPageCollector) > 1)
            {
                var webPageCollector = button.Tag as WebPageCollector;
                // If PreparePage fails for the Context, this button is disabled and the selection
                // falls back to the first grid button and its collector.
                if (webPageCollector != null && !webPageCollector.PreparePage(DataProperties.Context))
                {
                    button.IsEnabled = false;
                    RadioButton aRadioButton = CollectorGrid.Children[0] as RadioButton;
                    if (aRadioButton != null)
                    {
                        aRadioButton.IsChecked = true;
                        DataProperties.SelectedCollector = aRadioButton.Tag as IDataCollector;
                    }
                }
            }
        }
        #region Events

        public delegate void OnCancelButtonClicked();

        public delegate void OnCaptureButtonClicked();

        public delegate void OnEndUserLicenseAgreementAccepted();

        #endregion Internal Events

        /// <summary>
        /// Each focus event opens the licence form until it is accepted. OK raises
        /// EndUserLicenseAgreementAccepted, and any other result raises CancelButtonClicked.
        /// </summary>
        private void UserControl_GotFocus(object sender, RoutedEventArgs e)
        {
            if (!HasAgreeToEndUserLicense)
            {
                var eulaForm = new EndUserLicenseAgreementForm();
                if (eulaForm.ShowDialog() == DialogResult.OK)
                {
                    HasAgreeToEndUserLicense = true;
                    if (EndUserLicenseAgreementAccepted != null) EndUserLicenseAgreementAccepted();
                }
                else
                {
                    if (CancelButtonClicked != null) CancelButtonClicked();
                }
            }
        }
    }
}
