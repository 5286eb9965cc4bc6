/*
 * Shows a dialog bound to a view model and closes it with that model's result when the model
 * raises Close. The handler is detached when the window closes.
 */
using System.ComponentModel;
using System.Windows;
using AlvoNo.Common.UI.ViewInitialization;
using AlvoNo.Common.UI.ViewInitialization.ViewInitiliazers;
using AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Base;
using AlvoNo.Wpf.Preload;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Views
{
    public partial class ConfigurationSelectionMainView
    {
        #region Constructors

        public ConfigurationSelectionMainView(ViewModelBaseForDetails viewModel)
            : this(viewModel, new EmptyViewInitializer())
        {
        }

        public ConfigurationSelectionMainView(ViewModelBaseForDetails viewModel,IViewInitializer viewInitializer)
        {
            Preloader.Load();
            InitializeComponent();

            // Applied after InitializeComponent so the initializer sees the loaded XAML.
            viewInitializer.InitializeView(this);

            DataContext = viewModel;
            viewModel.Close += CloseView;
            Closing += ViewClosing;
        }

        private void ViewClosing(object sender, CancelEventArgs e)
        {
            // This cast expects the model to be a ConfigurationSelectionMainViewModel.
            var dataContext = (ViewModels.ConfigurationSelectionMainViewModel)DataContext;
            dataContext.Close -= CloseView;
        }

        #endregion Constructors

        #region Methods

        private void CloseView(bool result)
        {
            var dataContext = (ViewModels.ConfigurationSelectionMainViewModel)DataContext;
            // Close below raises Closing, which removes the same handler again. Removing a handler
            // that is already gone does nothing.
            dataContext.Close -= CloseView;
            // Setting DialogResult requires that the window was opened with ShowDialog.
            DialogResult = result;
            Close();
        }

        #endregion Methods
    }

}
