using AlvoNo.Wpf.Extensions.Base;
using Xunit;

namespace AlvoNo.Tests.Library
{
    public class WpfExtensionsTests
    {
        [Fact]
        public void ViewModelBase_CloseViewHandsTheResultToTheListeningWindow()
        {
            var viewModel = new ViewModelBase();
            bool? result = null;
            viewModel.Close += b => result = b;

            Assert.True(viewModel.CanClose());
            viewModel.CloseView(false);
            Assert.False(result);
        }
    }
}
