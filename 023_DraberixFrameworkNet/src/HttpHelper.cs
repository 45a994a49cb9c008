/*
 * Static HTTP helpers. Two methods fetch a page body, either as one string or as a list of lines.
 * Two regex checks test the shape of a URL and of markup. An extension method loads a web response
 * as an XDocument. The fetch methods swallow failures and return empty results instead of
 * throwing.
 */
using System;
using System.Text;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text.RegularExpressions;
using System.Collections.Generic;

using System.Net.Mail;

using Draberix.Framework.Core;
using Draberix.Framework.Core.TestTools;
using System.Xml.Linq;



namespace Draberix.Framework.Net
{
    [DraberixTestClass]
    public static class HttpHelper
    {
        [DraberixTestMethod]
        public static string GetSourceCodeText(string siteUrl)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(siteUrl);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (StreamReader reader = new StreamReader(stream, Encoding.Default))
                {

                string strReaded = "";
                try
                {
                    while (reader.Peek() > -1)
                    {
                        // Each line gets "\n" appended, so CRLF endings become LF and the text
                        // ends with a newline. A read error midway keeps whatever was read before
                        // it.
                        strReaded = strReaded + reader.ReadLine() + "\n";
                    }
                }
                catch { }

                return strReaded;
                }
            }
            catch
            {
                // A failed request also yields "", which looks the same as an empty page.
                return "";
            }
        }

        [DraberixTestMethod]
        public static List<string> GetSourceCodeList(string siteUrl)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(siteUrl);
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (StreamReader reader = new StreamReader(stream, Encoding.Default))
                {

                List<string> strReaded = new List<string>();
                try
                {
                    while (reader.Peek() > -1)
                    {
                        strReaded.Add(reader.ReadLine());
                    }
                }
                catch { }

                return strReaded;
                }
            }
            catch
            {
                return new List<string>();
            }
        }

        [DraberixTestMethod]
        public static bool IsValidUrl(string siteUrl)
        {
            if ( siteUrl == null ) siteUrl = String.Empty;
            Regex re = new Regex(
                @"http(s)?://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?");
            return re.IsMatch(siteUrl);
        }

        [DraberixTestMethod]
        public static bool IsHtmlWellFormatted(string html)
        {
            if ( html == null ) html = String.Empty;
            // True as soon as one tag-like "<...>" appears anywhere, so "x <b> y" passes; nesting
            // and closing tags are not checked.
            Regex regex = new Regex(@"<(""[^""]*""|'[^']*'|[^'"">])*>");
            return regex.IsMatch(html);
        }

        /// <summary>
        /// Loads the whole body as XML and closes the response, so it cannot be read again. It
        /// returns null when the response stream is null. Read and parse errors reach the caller
        /// unchanged.
        /// </summary>
        public static XDocument ToXmlDocument(this WebResponse response)
        {
            XDocument doc = null;

                try
                {
                    using (Stream stream = response.GetResponseStream())
                    {
                        if (stream != null)
                        {
                            using (StreamReader reader = new StreamReader(stream))
                            {
                                doc = XDocument.Load(reader);  
                                reader.Close();
                            }
                            stream.Close();
                        }
                    }

                    response.Close();

                }
                catch
                {
                    throw;
                }

                return doc;

        }
    }
}
