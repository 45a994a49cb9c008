using System;
using System.IO;
using System.Linq;
using Draberix.Installer.Infrastructure;
using Draberix.Installer.Infrastructure.Services;
using RssManager = Draberix.Solus.MidiaIndoor.RssManager;
using MidiaGlobal = Draberix.Solus.MidiaIndoor.Global;
using MidiaType = Draberix.Solus.MidiaIndoor.MidiaType;
using Xunit;

namespace Enterprise.Tests.Midia
{
    public class MidiaTests
    {
        /// <summary>
        /// The news zones' path: a news source's RSS feed (a loopback file) is read into its items,
        /// at most ten of them.
        /// </summary>
        [Fact]
        public void ReadsNewsFromRssFeed()
        {
            string file = Path.Combine(Path.GetTempPath(), "midia_" + Guid.NewGuid().ToString("N") + ".xml");
            string items = string.Concat(Enumerable.Range(1, 12).Select(i =>
                "<item><title>Noticia " + i + "</title><description>Texto " + i + "</description><link>http://127.0.0.1/n" + i + "</link></item>"));
            File.WriteAllText(file, "<?xml version=\"1.0\"?><rss version=\"2.0\"><channel><title>Loja</title>" + items + "</channel></rss>");

            var noticias = RssManager.ReadFeed(new Uri(file).AbsoluteUri);

            Assert.Equal(10, noticias.Count);
            Assert.Equal("Noticia 1", noticias[0].Title);
            Assert.Equal("Texto 1", noticias[0].Description);
            Assert.Equal("127.0.0.1", noticias[0].Link.Host);
        }

        /// <summary>An unreadable feed gives an empty list, never an error.</summary>
        [Fact]
        public void UnreadableFeedGivesNoNews()
        {
            Assert.Empty(RssManager.ReadFeed("not a url"));
        }

        /// <summary>The zones pick the video player for a file named in capitals, as for one in lower case.</summary>
        [Fact]
        public void UpperCaseVideoExtensionIsAVideo()
        {
            Assert.Equal(MidiaType.Video, MidiaGlobal.GetMidiaType("PROMOCAO.MP4"));
            Assert.Equal(MidiaType.Imagem, MidiaGlobal.GetMidiaType("OFERTA.JPG"));
        }

        /// <summary>
        /// The installer's binding: the binded id and the encoded company id are kept under
        /// HKLM\SOFTWARE\DRABERIX\Installer and read back as the service program reads them.
        /// </summary>
        [Fact]
        public void KeepsInstallerBindingInRegistry()
        {
            Guid binded = Guid.NewGuid();
            InstallerConfigService.SetRegisteredBindedId(binded);
            InstallerConfigService.SetRegisteredEncodedCompanyId("3432");
            InstallerConfigService.SetRegisteredIsTestVersion(true);

            Assert.Equal(binded, InstallerConfigService.GetRegisteredBindedId());
            Assert.Equal(42, StringExtensions.ToInt(UtilityService.DecodeText(InstallerConfigService.GetRegisteredEncodedCompanyId())));
            Assert.True(InstallerConfigService.GetRegisteredIsTestVersion());
        }
    }
}
