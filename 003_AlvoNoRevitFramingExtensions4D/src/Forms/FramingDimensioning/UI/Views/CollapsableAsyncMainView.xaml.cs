/*
 * Runs a window that switches between its full width and a narrow collapsed width when the
 * templated collapse button is clicked. Each switch changes the button's arrow icon and restores
 * or clears the title. The full width is recorded once from an early size change, after which only
 * the height follows the content. When the native window is created, the code sets a corner
 * preference through the desktop window manager and hides the minimize and maximize buttons.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ViewModels;
using AlvoNo.Wpf.Preload;
using AlvoNo.Wpf.Styles.Controls;
using AlvoNo.Wpf.Styles.Extentions;

namespace AlvoNo.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Views
{
    public partial class CollapsableAsyncMainView
    {
        /// <summary>
        /// Members keep their default numbering from 0, and that integer is what the native call
        /// receives, sized as an int.
        /// </summary>
        private enum DwmWindowCornerPreference
        {
            DWMWCP_DEFAULT,
            DWMWCP_DONOTROUND,
            DWMWCP_ROUND,
            DWMWCP_ROUNDSMALL
        }

        [DllImport("dwmapi.dll", EntryPoint = "DwmSetWindowAttribute")]
        private static extern int DwmSetWindowAttribute(IntPtr hwnd, int attr, ref DwmWindowCornerPreference data, int dataSize);

        #region Fields

        /// <summary>
        /// Width used in the collapsed state, and the value that IsCollapsed and the click handler
        /// compare against.
        /// </summary>
        private double _widthCollapsed = 59;
        /// <summary>
        /// A value of 0 means the full width has not been recorded yet.
        /// </summary>
        private double _widthOnStart;
        private string _title = string.Empty;
        /// <summary>
        /// Set by SetStartAsCollapsed so the collapse is applied again once the full width is
        /// known.
        /// </summary>
        private bool _startCollapsed;

        #endregion Fields

        #region Constructors

        public CollapsableAsyncMainView(AsyncMainViewModel viewModel,string title=null)
        {
            _title = title;
            Preloader.Load();
            InitializeComponent();
            DataContext = viewModel;

            SizeChanged += OnWindowSizeChanged;
            SourceInitialized += OnSourceInitialized;
        }
        private void OnSourceInitialized(object sender, EventArgs e)
        {
            // The native handle exists only from SourceInitialized onward, which is why this runs
            // here and not in the constructor.
            var hwnd = new WindowInteropHelper(this).Handle;
            SetWindowSharpCorners(hwnd);
        }
        private void SetWindowSharpCorners(IntPtr hwnd)
        {
            var pref = DwmWindowCornerPreference.DWMWCP_DONOTROUND;
            DwmSetWindowAttribute(hwnd, 33, ref pref, sizeof(int));
        }
        #endregion Constructors

        #region Methods

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            // Assumes the sender sits inside the window's control template, so its TemplatedParent
            // is the window itself.
            var sen = (FrameworkElement)sender;
            var window = sen.TemplatedParent;
            ((Window)window).Close();
        }

        #region Overrides

        protected void OnWindowSizeChanged(object sender, SizeChangedEventArgs e)
        {
            var newWidth = e.NewSize.Width;
            var oldWidth = e.PreviousSize.Width;

            // The first change, from a previous width of 0, is skipped. The next change records
            // its new width once, for example 0→400 and then 400→420 store 420. Later changes
            // leave the stored width alone.
            if (_widthOnStart == 0 && oldWidth != 0)
            {
                _widthOnStart = newWidth;
                // Width is pinned here so that content no longer drives it and only the height
                // follows the content.
                SizeToContent = SizeToContent.Height;
                Width = newWidth;

                if (_startCollapsed)
                {
                    SetStartAsCollapsed();
                    _startCollapsed = false;
                }
            }
        }

        public override void OnApplyTemplate()
        {
            var btnCollapse = GetTemplateChild("btnCollapse");
            if (btnCollapse != null)
            {
                ((Button)btnCollapse).Click += btnCollapseClick;
            }

            base.OnApplyTemplate();
        }

        public void SetStartAsCollapsed()
        {
            _startCollapsed = true;

            // Can run before the template is applied, in which case only the width and the flag
            // change.
            var btnCollapse = GetTemplateChild("btnCollapse");

            Width = _widthCollapsed;

            if (btnCollapse != null)
            {
                (((Button)btnCollapse).Content as XamlImage)
                    .SetResourceReference(TemplateProperty, "Icon_ArrowsRight");
            }
        }

        public bool IsCollapsed()
        {
            // Within one unit counts as collapsed, so 58.5 or 59.9 both return true.
            return Math.Abs(Width - _widthCollapsed) < 1;
        }

        private void btnCollapseClick(object sender, RoutedEventArgs e)
        {
            if (Width == _widthCollapsed)
            {
                Width = _widthOnStart;
                (((Button)sender).Content as XamlImage).SetResourceReference(TemplateProperty,
                    "Icon_ArrowsLeft");
                // Restores the title passed to the constructor, which is null when none was given.
                Title = _title;
            }
            else
            {
                Width = _widthCollapsed;
                (((Button)sender).Content as XamlImage).SetResourceReference(TemplateProperty,
                    "Icon_ArrowsRight");
                Title = "";
            }
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            // The base raises SourceInitialized, so the corner handler runs before the buttons are
            // hidden.
            base.OnSourceInitialized(e);
            this.HideMinimizeAndMaximizeButtons();
        }

        #endregion Overrides

        #endregion Methods
    }
}
