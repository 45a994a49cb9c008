/*
 * Reports the WebView runtime as always installed, and treats installation as a no-op that
 * completes after a one-millisecond delay.
 */
using System;
using System.Threading.Tasks;
using Draberix.Solus.Pdv.Application.Services;

namespace Draberix.Solus.Pdv.Infrastructure.Mobile.Services
{
    public class WebViewInstallService:IWebViewInstallService
    {
        public bool WebViewIsInstalled()
        {
            return true;
        }

        public async Task InstallWebViewRuntime()
        {
            await Task.Delay(1);

            return;
        }
    }
}
