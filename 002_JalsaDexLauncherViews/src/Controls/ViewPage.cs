using System.Windows.Controls;

namespace JalsaDex.Launcher.Controls
{
    /// <summary>
    /// The launcher's base page.
    /// </summary>
    public class ViewPage : Page
    {
    }
}
