/*
 * Dialog for configuration settings that closes with its model's result when the model raises
 * Close. Closing it any other way reports a false result to both the model and the window.
 */
using System.ComponentModel;
using System.Windows;
using AlvoNo.Common.UI.ViewInitialization;
using AlvoNo.Common.UI.ViewInitialization.ViewInitiliazers;
using AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Views
{
    public partial class ConfigurationSettingsMainView
    {
        #region Constructors

        public ConfigurationSettingsMainView(ConfigurationSettingsMainViewModel viewModel)
            : this(viewModel, new EmptyViewInitializer())
        {
        }

        public ConfigurationSettingsMainView(ConfigurationSettingsMainViewModel viewModel, IViewInitializer viewInitializer)
        {
            InitializeComponent();
            viewInitializer.InitializeView(this);

            DataContext = viewModel;
            viewModel.Close += CloseView;
            Closing += ViewClosing;
        }

        private void ViewClosing(object sender, CancelEventArgs e)
        {
            // Detached first so that closing here cannot run this handler again.
            Closing -= ViewClosing;

            var dataContext = (ConfigurationSettingsMainViewModel)DataContext;
            dataContext.Close -= CloseView;
            // Close was already unsubscribed, so this call tells the model about the cancel
            // without re-entering CloseView.
            dataContext.CloseView(false);
            DialogResult = false;
            DataContext = null;
        }

        #endregion Constructors

        #region Methods

        private void CloseView(bool result)
        {
            // Removed before Close so that the cancel path in ViewClosing does not overwrite the
            // chosen result.
            Closing -= ViewClosing;
            var dataContext = (ConfigurationSettingsMainViewModel)DataContext;
            dataContext.Close -= CloseView;
            DialogResult = result;
            Close();
        }

        #endregion Methods
    }
}
