/*
 * Wraps the _SrlArquivos read methods for _VendaPDV, MapaResumo, clsCnc and _FechamentoCaixa
 * objects, one call each. Each method passes the caller's ref variable and file path straight
 * through and returns the helper's result. If the helper throws, the method sets the ref variable
 * to null, writes the message to Serialize.log via Log.Gravar and returns false. Callers therefore
 * see failure as a bool, not an exception.
 */
using System;

namespace ClsSerializar
{
    public class _DeSerializar
    {
        /// <summary>
        /// One helper instance is created per _DeSerializar and shared by all four methods.
        /// </summary>
        _SrlArquivos srlarq = new _SrlArquivos();

        public bool VDA(ref _VendaPDV Venda, string Arquivo)
        {
            try
            {
                return srlarq.DeserializeVda(ref Venda, Arquivo);
            }
            catch (Exception e) 
            {
                Venda = null;
                Log.Gravar(e.Message);
                return false;
            }
        }

        public bool MAP(ref MapaResumo Mapa, string Arquivo)
        {
            try
            {
                return srlarq.DeserializaMap(ref Mapa, Arquivo);
            }
            catch (Exception e)
            {
                Mapa = null;
                Log.Gravar(e.Message);
                return false;
            }
        }

        public bool CNC(ref clsCnc Cancel, string Arquivo)
        {
            try
            {
                return srlarq.DeserializaCnc(ref Cancel, Arquivo);
            }
            catch (Exception e)
            {
                Cancel = null;
                Log.Gravar(e.Message);
                return false;
            }
        }

        public bool FEC(ref _FechamentoCaixa FEC, string Arquivo)
        {
            try
            {
                return srlarq.DeserializaFec(ref FEC, Arquivo);
            }
            catch (Exception e)
            {
                FEC = null;
                // Only this method logs the file name along with the error text.
                Log.Gravar("Falha ao deserializar arquivo de fechamento de caixa(FEC);\nNome do arquivo:" + Arquivo + "\n" + e.Message);
                return false;
            }
        }
    }
}
