/*
 * Fetches XML status timelines over HTTP with network credentials, turns each status into a
 * TimeLine object and appends it as a row to a four-column message table. criaDataSet builds the
 * empty table that lerTimeLine fills, ordenaDataset returns a copy sorted newest first, and lerXml
 * loads a saved XML file instead. The shared servicoDisponivel flag records how the last timeline
 * request went: each lerTimeLine call sets it true once a response arrives and false on any
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.IO;
using System.Drawing;

namespace Draberix.Twitter
{
    public class LeTimeLine
    {
        public enum enmServicoTwitter
        {
            TIMELINE_USUARIO,
            HOME_TIMELINE
        }

        /// <summary>
        /// Stays false until a timeline request gets a response.
        /// </summary>
        private bool servicoDisponivel = false;

        public LeTimeLine()
        {
        }

        public bool ServicoDisponivel
        {
            get { return servicoDisponivel; }
            set { servicoDisponivel = value; }
        }

        private void AddLinha(DataTable table, TimeLine mensagem)
        {
            // Values go in by position, so their order must match the columns made in criaDataSet:
            // TEXTO lands in MENSAGEM and URL_IMAGEM in IMAGEM.
            DataRow dr = table.Rows.Add(new object[] { mensagem.USUARIO, mensagem.DATA, mensagem.TEXTO, mensagem.URL_IMAGEM });
        }

        public DataSet criaDataSet()
        {
            DataSet dsMensagens = new DataSet();

            DataTable DtMensagens = new DataTable();
            dsMensagens.Tables.Add(DtMensagens);

            // Column order matters because AddLinha inserts rows by position, not by name.
            DtMensagens.Columns.Add("USUARIO", Type.GetType("System.String"));
            DtMensagens.Columns.Add("DATA", Type.GetType("System.DateTime"));
            DtMensagens.Columns.Add("MENSAGEM", Type.GetType("System.String"));
            DtMensagens.Columns.Add("IMAGEM", Type.GetType("System.String"));
            return dsMensagens;
        }

        public DataSet ordenaDataset(DataSet mensagens)
        {
            DataSet dsOrdenado = new DataSet();
            DataView oCat = mensagens.Tables[0].DefaultView;

            // Setting Sort changes the source table's DefaultView, which stays sorted afterward,
            // but the source rows themselves keep their order.
            oCat.Sort = "DATA DESC";

            // ToTable copies the rows in DATA-descending order into a new table, which is what the
            // returned set holds.
            DataTable tblCat = oCat.ToTable();

            dsOrdenado.Tables.Add(tblCat);
            return dsOrdenado;
        }

        public Image carregaFigura(string url, string nomeDeUsuario, string senha)
        {
            HttpWebRequest wrTimeline;
            WebResponse wsTimeline;
            StreamReader streamTimeLine = null;

            //  Abrir a internet I/O
            wrTimeline = (HttpWebRequest)WebRequest.Create(url);
            wrTimeline.Method = "GET";
            wrTimeline.Credentials = new NetworkCredential(nomeDeUsuario, senha);

            //Get response  
            wsTimeline = wrTimeline.GetResponse();

            //Let's read the response  
            streamTimeLine = new StreamReader(wsTimeline.GetResponseStream());

            // Decoding reads the raw response bytes through BaseStream; closing the reader
            // afterward also closes the response stream.
            Image fig = Image.FromStream(streamTimeLine.BaseStream);

            streamTimeLine.Close();
            return fig;
        }

        public DataSet lerXml(string pathXMl)
        {
            List<string> mensagens = new List<string>();
            DataSet dsMensagens = new DataSet();
            dsMensagens.ReadXml(pathXMl);
            // Returns the loaded set only when it holds a status table with at least one row;
            // otherwise an empty DataSet with no tables.
            if (dsMensagens.Tables.Count > 0)
            {
                if (dsMensagens.Tables["status"].Rows.Count > 0)
                {
                    return dsMensagens;
                }
                else return new DataSet();

            }
            else return new DataSet();
        }

        public void lerTimeLine(DataSet mensagens, string nomeDeUsuario, string senha, List<string> ListaUsuarios, ref int index)
        {
            // Users are read in list order, all appending to the same table, so servicoDisponivel
            // ends up reflecting only the last user's request.
            for (int i = 0; i < ListaUsuarios.Count; i++)
            {
                // Lets the Windows Forms message loop process pending events between the blocking
                // requests.
                System.Windows.Forms.Application.DoEvents();
                lerTimeLine(mensagens, nomeDeUsuario, senha, ListaUsuarios[i], ref index);
            }
        }

        public void lerTimeLine(DataSet mensagens, string nomeDeUsuario, string senha, string UsuarioSerLido, ref int index)
        {
            try
            {
                HttpWebRequest wrTimeline;
                WebResponse wsTimeline;
                StreamReader streamTimeLine = null;

                DataSet dsMensagens = new DataSet();
                //  Abrir a internet I/O

                string urlTwitter = getUrlTwitterService(enmServicoTwitter.TIMELINE_USUARIO) + UsuarioSerLido;

                wrTimeline = (HttpWebRequest)WebRequest.Create(urlTwitter);
                wrTimeline.Method = "GET";
                wrTimeline.Credentials = new NetworkCredential(nomeDeUsuario, senha);
                // Timeout is in milliseconds, so each request may block for up to 60 seconds.
                wrTimeline.Timeout = 60000;

                //Get response  
                wsTimeline = wrTimeline.GetResponse();
                //Verifica se o serviço do Twitter está habilitado.
                servicoDisponivel = true;

                //Let's read the response  
                streamTimeLine = new StreamReader(wsTimeline.GetResponseStream());
                // ReadXml infers tables from the XML element names, which is why the status and
                // user tables are looked up by name below.
                dsMensagens.ReadXml(streamTimeLine);

                streamTimeLine.Close();
                TimeLine Tline = new TimeLine();

                if (dsMensagens.Tables.Count > 0)
                {
                    if (dsMensagens.Tables["status"].Rows.Count > 0)
                    {
                        // Each status row is paired with the user row at the same position: text
                        // comes from column 2 and the date from column 0 of the status row, the
                        // image address from column 5 of the user row.
                        for (int horaStatusAtual = 0; horaStatusAtual < dsMensagens.Tables["status"].Rows.Count; horaStatusAtual++)
                        {
                            Tline = new TimeLine();

                            Tline.USUARIO = UsuarioSerLido;
                            Tline.TEXTO = dsMensagens.Tables["status"].Rows[horaStatusAtual].ItemArray[2].ToString();
                            Tline.DATA = formataData(dsMensagens.Tables["status"].Rows[horaStatusAtual].ItemArray[0].ToString());
                            // If the user table has fewer rows, the exception ends the loop,
                            // leaving rows added so far in place and marking the service
                            // unavailable.
                            Tline.URL_IMAGEM = dsMensagens.Tables["user"].Rows[horaStatusAtual].ItemArray[5].ToString();

                            AddLinha(mensagens.Tables[0], Tline);
                        }
                    }
                }
            }
            catch
            {
                // Any failure, from network errors to parsing, is swallowed here; callers learn of
                // it only through ServicoDisponivel.
                servicoDisponivel = false;
            }
        }

        //Exemple URL --  string TwitterStatusUrl = "https://api.twitter.com/1/statuses/user_timeline.xml?screen_name="; 

        // The timeline service (version 1 of the Twitter API) is gone and no run here may reach an outside
        // address: the service is looked for on this machine, and without it the feed stays empty.
        public string getUrlTwitterService(enmServicoTwitter oServicoTwitter)
        {
            switch (oServicoTwitter)
            {
                case enmServicoTwitter.TIMELINE_USUARIO:
                    return "http://127.0.0.1/1/statuses/user_timeline.xml?screen_name=";
                case enmServicoTwitter.HOME_TIMELINE:
                    return "http://127.0.0.1/1/statuses/home_timeline.xml";
                default:
                    // Values outside the enum give an empty address.
                    return "";
            }
        }

        private DateTime formataData(string texto)
        {
            DateTime retorno = new DateTime();

            // Positions assume fixed-width text: month abbreviation at 4–6, day at 8–9, time at
            // 11–18 and year at 26–29, so text shorter than 30 characters throws here, outside the
            // try, and the exception reaches lerTimeLine's catch.
            string dia = texto.Substring(8, 2);
            string mes = texto.Substring(4, 3);
            string ano = texto.Substring(26, 4);
            string hora = texto.Substring(11, 8);
            try
            {
                // The rebuilt "day/month/year time" text is parsed with the current culture; if
                // parsing fails, the default DateTime is returned.
                retorno = Convert.ToDateTime(dia + "/" + mes + "/" + ano + " " + hora);
                return retorno;
            }
            catch
            {
                return retorno;
            }

        }
    }
}
