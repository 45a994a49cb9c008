/*
 * Declares a check for whether the WebView runtime is installed and an asynchronous install of it.
 */
using System.Threading.Tasks;

namespace Draberix.Solus.Pdv.Application.Services
{
    public interface IWebViewInstallService
    {
        bool WebViewIsInstalled();
        Task InstallWebViewRuntime();
    }
}
