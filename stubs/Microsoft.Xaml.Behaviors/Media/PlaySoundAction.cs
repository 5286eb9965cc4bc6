// Stand-in for Microsoft.Xaml.Behaviors.Media.PlaySoundAction (Microsoft.Xaml.Behaviors.Wpf):
// an action that plays a sound; only its construction is called (Preloader.Load).
namespace Microsoft.Xaml.Behaviors.Media
{
    public class PlaySoundAction
    {
    }
}
