using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;

namespace Draberix.Functions
{
    public static class Web
    {
        ///<summary>
        /// Exporta Relatório para excel
        ///</summary>
        ///<param name="UrlSite">Site onde foi gerado o relatório</param>
        ///<param name="UrlCss">Site do CSS do relatório</param>
        ///<param name="PathDocumment">Caminho do aquivo que queira salvar C:\\draberix.html</param>
        ///<param name="Start">Abre imediatamente o arquivo do excel?</param>
        public static bool ExportReport(string UrlSite, string UrlCss, string PathDocumment, bool Start)
        {
            try
            {
                List<string> Lines = GetSourceCodeList(UrlSite);
                string Css = GetSourceCodeText(UrlCss);
                
                string Html = "";
                int IsCss;
                
                // Lines containing a style opening tag are dropped, and i is stepped back so the
                // line shifted into the removed slot is not skipped.
                for (int i = 0; i < Lines.Count; i++)
                {
                    if (((Lines[i].IndexOf("<style type=\"text/css")) != -1))
                    {
                        Lines.RemoveAt(i);
                        i--;
                    }
                    else
                        Html = Html + Lines[i] + "\n";
                }

                IsCss = 0;
                // Six is the length of "<head>", so the fetched stylesheet goes right after that
                // tag; if no "<head>" is present, the page is written without any stylesheet.
                if (((IsCss = Html.IndexOf("<head>")) != -1))
                    Html = Html.Insert(IsCss + 6, "<style type=\"text/css\">" + Css + "</style>");

                // The final argument is passed as false to Files.Write.
                Files.Write(PathDocumment, Html, false);

                if (Start)
                    System.Diagnostics.Process.Start(PathDocumment);

                return true;
            }
            catch
            {
                // Any failure, including a failed write or Process.Start, is reported only as
                // false.
                return false;
            }
        }

       ///<summary>
       /// Pega código inteiro de um site e retirna str com o código 
       ///</summary>
       ///<param name="Url">Site que deseja pegar o código; a funçao lê o Site e retorna o código HTML. Atenção é obrigatorio colocar a ProTocolo "http://"</param>
        public static string GetSourceCodeText(string Url)
        {
            try
            {
                var ss = WebRequest.Create(Url);
                var r = (HttpWebRequest)ss;
                var rp = (HttpWebResponse)r.GetResponse();

                Stream ReciveStream = rp.GetResponseStream();
                StreamReader readStream = new StreamReader(ReciveStream, Encoding.Default);

                string txt = "";
                // A read error stops reading and returns what has been collected so far.
                try
                {
                    // Peek returning -1 marks the end of the stream; each line gets a "\n", so the
                    // text ends with a newline.
                    while (readStream.Peek() > -1)
                        txt += readStream.ReadLine() + "\n";
                    
                }
                catch {
                    
                }

                return txt;
            }
            catch
            {
                // Request failures, including a Url that does not create an HttpWebRequest, give
                // an empty string, which ExportReport then embeds as an empty stylesheet.
                return "";
            }
        }

      ///<summary>
      /// Pega código inteiro de um site e retirna str com o código 
      ///</summary>
      ///<param name="Url">Site que deseja pegar o código; a funçao lê o Site e retorna o código HTML. Atenção é obrigatorio colocar a ProTocolo "http://"</param>
        public static List<string> GetSourceCodeList(string Url)
        {
            try
            {
                var ss = WebRequest.Create(Url);
                var r = (HttpWebRequest)ss;
                var rp = (HttpWebResponse)r.GetResponse();

                Stream ReciveStream = rp.GetResponseStream();
                StreamReader readStream = new StreamReader(ReciveStream, Encoding.Default);

                List<string> txt = new List<string>();
                try
                {
                    while (readStream.Peek() > -1)
                        txt.Add(readStream.ReadLine());

                }
                catch
                {

                }

                return txt;
            }
            catch
            {
                // On failure an empty list is returned, so ExportReport writes an empty file.
                return new List<string>();
            }
        }
    }
}
