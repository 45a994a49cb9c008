// Stands in for Argotic.Syndication: RssFeed.Create(uri, settings) reads an RSS 2.0 feed's channel items (title, description, link).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Argotic.Common
{
    public class SyndicationResourceLoadSettings
    {
        public int RetrievalLimit { get; set; }
    }
}
namespace Argotic.Syndication
{
    using Argotic.Common;

    public class RssItem
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public Uri Link { get; set; }
    }

    public class RssChannel
    {
        public IEnumerable<RssItem> Items { get; set; } = new List<RssItem>();
    }

    public class RssFeed
    {
        public RssChannel Channel { get; } = new RssChannel();

        public static RssFeed Create(Uri source, SyndicationResourceLoadSettings settings)
        {
            var doc = new XmlDocument();
            doc.Load(source.AbsoluteUri);
            var feed = new RssFeed();
            var items = new List<RssItem>();
            foreach (XmlNode node in doc.SelectNodes("/rss/channel/item"))
            {
                if (settings != null && settings.RetrievalLimit > 0 && items.Count >= settings.RetrievalLimit) break;
                Uri link;
                Uri.TryCreate(node.SelectSingleNode("link")?.InnerText?.Trim() ?? "", UriKind.Absolute, out link);
                // Only title, description and link are read. Argotic's RssItem also carries
                // elements such as guid and pubDate, which this stub has no members for.
                items.Add(new RssItem { Title = node.SelectSingleNode("title")?.InnerText, Description = node.SelectSingleNode("description")?.InnerText, Link = link });
            }
            feed.Channel.Items = items;
            return feed;
        }
    }
}
