/*
 * Holds the serial port and speed settings for an Epson printer driver, reading them from
 * InterfaceEpson.xml under the application's Drivers\Dual\Epson folder and reporting each outcome
 * as a RetornoDual. Carregar first requires InterfaceEpsonNF.dll in that folder. If the XML file
 * is missing, Carregar creates it with defaults through CriaXML, then fills the port and speed
 * properties and returns the result of Salvar. Salvar repeats the DLL check, so a missing DLL
 * yields message 0 with error 247 from either method. Exceptions in both methods are caught and
 * reported as message 0 with error 2.
 */
using System;
using Draberix.Automacao.Dual;
using Draberix.Automacao.Dual.Structs;
using System.IO;
using System.Xml;
using Draberix.Framework.Core;

namespace Draberix.Automacao.Dual.Epson
{
    [Draberix.Framework.Core.TestTools.DraberixTestAssemblySetting]
    public class EPFRCFGDUAL : ICFGDUAL
    {
        public EPFRCFGDUAL()
        {
        }

        /// <summary>
        /// Set by Carregar from the first child of the Configuracoes element, which is Porta in the
        /// default file.
        /// </summary>
        public string PortaSerial { get; set; }

        /// <summary>
        /// Set by Carregar from the second child. When the file already existed, only 115200,
        /// 57600, 38400, 19200 or 9600 are kept.
        /// </summary>
        public string Velocidade { get; set; }

        /// <summary>
        /// Carregar fills only PortaSerial and Velocidade from the XML. This and the other string
        /// settings are left as callers set them.
        /// </summary>
        public string Aguardar_Processo { get; set; }

        public string CodePageAutomatico { get; set; }

        public string EnterFinal { get; set; }

        public string LinhasGuilhotina { get; set; }

        public string ModoGaveta { get; set; }

        public string Tabulacao { get; set; }

        public string Termica { get; set; }

        public string ZeroCortado { get; set; }

        public bool GuilhotinaHabilitada { get; set; }

        /// <summary>
        /// The three font values are constants and do not come from the XML file.
        /// </summary>
        public int FontePequena
        {
            get
            {
                return 52;
            }
        }

        public int FonteNormal
        {
            get
            {
                return 44;
            }
        }


        public int FonteGrande
        {
            get
            {
                return 21;
            }
        }

        /// <summary>
        /// Método responsável por Salvar o arquivo XML das configurações;
        /// </summary>
        public RetornoDual Salvar()
        {
            RetornoDual retorno = new RetornoDual();
            // Starts as message -1, but every path through Salvar replaces it with 0 or 1.
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            try
            {
                // Paths are built from the executable's folder, so a change of working directory
                // does not change them.
                string DiretorioAplicacao = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\');
                string dir =  DiretorioAplicacao + "\\Drivers\\Dual\\Epson\\InterfaceEpsonNF.dll";
                //valida se arquivo existe
                if (!File.Exists(dir))
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(247));
                    return retorno;
                }

                string porta1 = StringFormatter.GetLeft(PortaSerial.AsString(), 9);

                // Message 1 is reached only when the DLL exists and nothing above has thrown.
                retorno.Retorno = RetornoDual.RetornaMensagem(1);

                
            }
            catch
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
            }
            return retorno;

        }


        /// <summary>
        /// Writes a default file whose root Configuracoes holds Porta and then Velocidade. Carregar
        /// relies on that order because it reads children by position. An existing file is
        /// overwritten. Errors are caught here and not passed back, so Carregar notices a failure
        /// only because the file is still absent.
        /// </summary>
        private void CriaXML()
        {
            RetornoDual retorno = new RetornoDual();
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);

            string DiretorioAplicacao = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\');

            try
            {
                //Cria XML
                XmlTextWriter xml = new XmlTextWriter(DiretorioAplicacao + "\\Drivers\\Dual\\Epson\\InterfaceEpson.xml", null);
                xml.WriteStartDocument();
                xml.WriteStartElement("Configuracoes");
                xml.WriteElementString("Porta", "192.168.1.63");
                xml.WriteElementString("Velocidade", "115200");
                xml.WriteEndElement();
                xml.Close();

            }
            catch
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
            }

        }


        /// <summary>
        /// Método responsável por Carregar o arquivo XML das configurações;
        /// </summary>
        public RetornoDual Carregar()
        {
            RetornoDual retorno = new RetornoDual();
            // This stays -1 and is returned if CriaXML runs but the file still does not exist
            // afterwards, since that path skips both returns inside the try.
            retorno.Retorno = RetornoDual.RetornaMensagem(-1);
            try
            {
                string DiretorioAplicacao = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\');
                string file = DiretorioAplicacao + "\\Drivers\\Dual\\Epson\\InterfaceEpson.xml";
                string dir = DiretorioAplicacao + "\\Drivers\\Dual\\Epson\\InterfaceEpsonNF.dll";
                //valida se arquivo existe
                if (!File.Exists(dir))
                {
                    retorno.Retorno = RetornoDual.RetornaMensagem(0);
                    retorno.Erros.Add(RetornoDual.RetornaMensagem(247));
                    return retorno;
                }

                //valida se arquivo existe
                if (!File.Exists(file))
                {
                    CriaXML();
                    // se criou carrega xml
                    if (File.Exists(file))
                    {
                        //Cria Documento
                        XmlDocument x = new XmlDocument();

                        x.Load(file);

                        //Configuracoes
                        //Porta
                        PortaSerial = x.SelectSingleNode("Configuracoes").ChildNodes[0].InnerText;

                        //Velocidade
                        Velocidade = x.SelectSingleNode("Configuracoes").ChildNodes[1].InnerText;

                        return Salvar();
                    }
                }
                else
                {
                    //Cria Documento
                    XmlDocument x = new XmlDocument();

                    x.Load(file);

                    //Configuracoes
                    //Porta
                    string porta=new string(' ', 9);
                    // Children are taken by position, so a comment node or a reordered element
                    // before Porta changes the value that lands in PortaSerial.
                    porta = x.SelectSingleNode("Configuracoes").ChildNodes[0].InnerText;
                    PortaSerial = porta.ToString();


                    //Velocidade
                    string velocidade = new string(' ', 10);
                    velocidade = x.SelectSingleNode("Configuracoes").ChildNodes[1].InnerText;
                    // For example, 4800 fails the check and Velocidade becomes 115200, while 9600
                    // is kept. The comparison is exact, so a value with surrounding spaces also
                    // falls back.
                    if (velocidade == "115200" || velocidade == "57600" ||
                        velocidade == "38400" || velocidade == "19200" || velocidade == "9600")
                    {
                        Velocidade = velocidade.ToString();
                    }
                    else
                    {
                        Velocidade = "115200";
                    }

                    return Salvar();
                }
            }
            catch
            {
                retorno.Retorno = RetornoDual.RetornaMensagem(0);
                retorno.Erros.Add(RetornoDual.RetornaMensagem(2));
            }
            return retorno;

        }
    }
}
