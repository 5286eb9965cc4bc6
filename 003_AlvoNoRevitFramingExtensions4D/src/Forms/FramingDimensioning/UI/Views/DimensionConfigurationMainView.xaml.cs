/*
 * Dialog for a dimension configuration that asks its model to load once the window is first
 * loaded. It closes with the model's result, and any other close is reported as false.
 */
using System;
using System.ComponentModel;
using System.Windows;
using AlvoNo.Common.UI.ViewInitialization;
using AlvoNo.Common.UI.ViewInitialization.ViewInitiliazers;
using AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels;
using AlvoNo.Wpf.Preload;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Views
{
    public partial class DimensionConfigurationMainView
    {
        #region Constructors

        public DimensionConfigurationMainView(DimensionConfigurationMainViewModel viewModel)
            : this(viewModel, new EmptyViewInitializer())
        {
        }

        public DimensionConfigurationMainView(DimensionConfigurationMainViewModel viewModel,
            IViewInitializer viewInitializer)
        {
            Preloader.Load();
            InitializeComponent();

            viewInitializer.InitializeView(this);

            DataContext = viewModel;
            // Loading is deferred until Loaded so the model works with a window that is already
            // shown.
            Loaded += Load;
            viewModel.Close += CloseView;
            Closing += ViewClosing;
        }

        private void ViewClosing(object sender, CancelEventArgs e)
        {
            // Detached first so that this handler cannot run twice for a single close.
            Closing -= ViewClosing;

            var dataContext = (DimensionConfigurationMainViewModel)DataContext;
            dataContext.Close -= CloseView;
            // Close was already unsubscribed, so telling the model about the cancel does not loop
            // back into CloseView.
            dataContext.CloseView(false);
            DialogResult = false;
            DataContext = null;
        }

        #endregion Constructors

        #region Methods

        private void CloseView(bool result)
        {
            // Removed before Close so that the cancel path does not replace the result chosen
            // here.
            Closing -= ViewClosing;
            var dataContext = (DimensionConfigurationMainViewModel)DataContext;
            dataContext.Close -= CloseView;
            DialogResult = result;
            Close();
        }

        private void Load(object sender, EventArgs args)
        {
            // Unsubscribed so that the model loads only once, even if Loaded fires again.
            Loaded -= Load;
            ((DimensionConfigurationMainViewModel)DataContext).Load();
        }

        #endregion Methods
    }
}
