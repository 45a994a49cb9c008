/*
 * Writes _VendaPDV, MapaResumo, clsCnc and _FechamentoCaixa objects to files under Path. Each
 * public method first picks a timestamped name with setNomeArq. It then has _SrlArquivos write to
 * that name plus .tmp. Only when that write reports success does GravaArquivo back up the .tmp and
 * rename it to the final name. Path must be set before any call. The chosen names are kept in
 * instance fields shared between these steps, so calls on one instance must not overlap.
 */
using System;

namespace ClsSerializar
{
    public class _Serializar
    {
        _SrlArquivos srlarq = new _SrlArquivos();
        private string _NomeArquivo;
        private string _NomeArquivoTmp;
        private string _Path;

        public string Path { get { return _Path; } set { _Path = value; } }

        /// <summary>
        /// The name is Path + "PDV" + Sigla + "_" + ddMMyyyyHHmmss + milliseconds without padding +
        /// "." + extension. For example, Sigla "01" at 7 ms gives PDV01_&lt;14 digits&gt;7.vda,
        /// with PDV01_&lt;14 digits&gt;7.vda.tmp as the temp file. If Path is empty nothing is
        /// assigned and the previous names stay in use; a null Path throws at EndsWith.
        /// </summary>
        private void setNomeArq(string Sigla, string Extencao)
        {
            if (_Path != "")
            {
                // The backslash is appended to the stored Path itself, so the property reads back
                // with it.
                if (!_Path.EndsWith(@"\")) { _Path += @"\"; }
                _NomeArquivo = _Path + "PDV" + Sigla + "_" + DateTime.Now.ToString("ddMMyyyyHHmmss") + DateTime.Now.Millisecond.ToString() + "." + Extencao;
                _NomeArquivoTmp = (_NomeArquivo + ".tmp");
            }
            
        }
        /// <summary>
        /// Copies the source to Path\BKPFILES\BKP_&lt;name&gt;.&lt;ext&gt;, creating the folder on
        /// first use. File.Copy does not overwrite, so a repeated backup name throws; the error is
        /// caught and logged, and the main write goes on.
        /// </summary>
        private void geraBackUp(string aArquivoSource, string aNomeArquivoBackup,string Extencao)
        {
            try
            {
                if (!_Path.EndsWith(@"\")) { _Path += @"\"; }
                if (!System.IO.Directory.Exists(_Path + "BKPFILES"))
                {
                    System.IO.Directory.CreateDirectory(_Path + "BKPFILES");
                }

                String NomeArquivo = _Path + @"BKPFILES\" + "BKP_" + aNomeArquivoBackup + "." + Extencao;

                System.IO.File.Copy(aArquivoSource, NomeArquivo);
            }
            catch (Exception e)
            {
                ClsSerializar.Log.Gravar(e, "\nErro ao gerar backup!");
            }
        }
        
        /// <summary>
        /// The backup is taken from the .tmp file before the rename, because after File.Move the
        /// .tmp path no longer exists. Move fails if the final name already exists; false is then
        /// returned and the .tmp file stays where it is.
        /// </summary>
        private bool GravaArquivo(string Sigla,String Extencao,String NomeArqBackup)
        {

            try
            {
                geraBackUp(_NomeArquivoTmp, NomeArqBackup,Extencao);
                System.IO.File.Move(_NomeArquivoTmp, _NomeArquivo);
                return true;
            }
            catch { return false; }
        }
        
        public bool VDA(String Sigla, _VendaPDV Vda)
        {
            setNomeArq(Sigla,"vda");
            if (srlarq.SerializeVda(_NomeArquivoTmp, Vda))
            {
                // Needs Vda.InfoCaixa and Vda.Valores to be non-null, as they are after
                // _VendaPDV.Start. Compra is formatted with three decimals and any comma becomes a
                // dot, so 12.5 gives VLR12.500 under any culture. DtHrAtual then adds
                // yyMMddHHmmss.
                String NomeArqBack = "PDV" + Vda.InfoCaixa.PDV.ToString() + "_COO" + Vda.InfoCaixa.Coo.ToString() + "_VLR" + Vda.Valores.Compra.ToString("0.000").Replace(",", ".") + "_" 
                            + Vda.InfoCaixa.DtHrAtual.ToString("yyMMddHHmmss");
                return GravaArquivo(Sigla, "vda", NomeArqBack);
            }
            else
            {
                return false;
            }
        }

        public bool MAP(String Sigla, MapaResumo MP)
        {
            setNomeArq(Sigla, "map");

            if (srlarq.SerializeMap(_NomeArquivoTmp, MP))
            {
                // The name uses only PDV, NrECF and Data as yyMMdd, so two summaries for the same
                // PDV, NrECF and day share a backup name. The second backup copy fails and is
                // logged, but the main file is still written.
                String NomeArqBack = "PDV" + MP.PDV.ToString() + "_ECF" + MP.NrECF.ToString() + "_" + MP.Data.ToString("yyMMdd");
                return GravaArquivo(Sigla, "map", NomeArqBack);
            }
            else
            {
                return false;
            }
        }

        public bool CNC(string Sigla, Int32 Coo, Int32 PDV, Int32 Tipo, DateTime DtMovto, int codOper, string nomeOper, string assinaturaQrCodeCanc = "", string chaveCanc = "", string dataHoraCanc="")
        {
            clsCnc Cnc = new clsCnc();
            Cnc.Coo = Coo;
            Cnc.PDV = PDV;
            Cnc.Tipo = Tipo;
            Cnc.DtMovto = DtMovto;
            Cnc.codOper = codOper;
            Cnc.nomeOper = nomeOper;
            Cnc.AssinaturaQrCodeCanc = assinaturaQrCodeCanc;
            Cnc.ChaveAcessoCanc = chaveCanc;
            try
            {
                // Convert.ToDateTime parses with the current culture. The default empty string, or
                // any text it cannot parse, throws and falls back to the current time.
                Cnc.DataHoraCanc = Convert.ToDateTime(dataHoraCanc);
            }
            catch
            {
                Cnc.DataHoraCanc = DateTime.Now;
            }

            setNomeArq(Sigla, "cnc");

            if (srlarq.SerializeCnc(_NomeArquivoTmp, Cnc))
            {
                String NomeArqBack = "PDV" + Cnc.PDV.ToString() + "_COO" + Cnc.Coo.ToString() + "_" + Cnc.DtMovto.ToString("yyMMdd");
                return GravaArquivo(Sigla, "cnc", NomeArqBack);
            }
            else
            {
                return false;
            }
        }

        public bool FEC(String Sigla, _FechamentoCaixa Fec)
        {
            setNomeArq(Sigla, "fec");

            if (srlarq.SerializeFec(_NomeArquivoTmp, Fec))
            {
                // dtFechamento is taken to the second, so two closings for the same idPDV within
                // one second share a backup name.
                String NomeArqBack = "PDV" + Fec.idPDV + "_" + Fec.dtFechamento.ToString("yyMMddHHmmss");
                return GravaArquivo(Sigla, "fec", NomeArqBack);
            }
            else
            {
                return false;
            }
        }
    }
}
