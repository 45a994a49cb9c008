/*
 * Round-trips PDV sale data through files. _Serializar writes a sale (.vda) and a cancellation
 * (.cnc) into a unique temp folder, and _DeSerializar reads each one back so its key fields can be
 * compared with what was written. A second test puts a started sale through BinaryFormatter and
 * back in memory.
 */
using System;
using System.IO;
using System.Linq;
using ClsSerializar;
using Draberix.Solus;
using Xunit;

namespace Enterprise.Tests.ErpLibs
{
    /// <summary>003: the PDV writes its sale and cancellation record files and the integrator reads them back.</summary>
    public class RecordFileTests
    {
        [Fact]
        public void SaleAndCancellationRecordFilesRoundTrip()
        {
            // The PDV runs with the Brazilian culture its dates are written in.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("pt-BR");
            // A random eight-character suffix keeps runs from seeing each other's files. The
            // Single calls below depend on the folder holding exactly one file of each kind.
            string dir = Path.Combine(Path.GetTempPath(), "pdvrec_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            var vda = new _VendaPDV();
            vda.Start();
            vda.InfoCaixa.PDV = 3;
            vda.InfoCaixa.Coo = 1234;
            vda.InfoCaixa.DtHrAtual = new DateTime(2026, 12, 13, 10, 30, 15);
            vda.InfoVenda.TipoVda = 1;
            vda.InfoVenda.DadosCliente.CPF = "12345678909";
            vda.Valores.Compra = 34.5m;
            var p = new Prod();
            p.CodBarra = "7891000100103";
            p.Ativo = true;
            vda.ItensCupom.Add(p);

            var srl = new _Serializar { Path = dir };
            Assert.True(srl.VDA("VDA", vda));
            // 1234 matches the sale's Coo; the record read back below must carry it together with
            // the operator name.
            Assert.True(srl.CNC("CNC", 1234, 3, 1, new DateTime(2026, 12, 13), 7, "MARIA"));

            string arqVda = Directory.GetFiles(dir, "*.vda").Single();
            var lida = new _VendaPDV();
            Assert.True(new _DeSerializar().VDA(ref lida, arqVda));
            Assert.Equal(1234, lida.InfoCaixa.Coo);
            Assert.Equal(34.5m, lida.Valores.Compra);
            Assert.Equal("12345678909", lida.InfoVenda.DadosCliente.CPF);
            // The timestamp must survive down to the second after being written under the pt-BR
            // culture set above.
            Assert.Equal(new DateTime(2026, 12, 13, 10, 30, 15), lida.InfoCaixa.DtHrAtual);
            Assert.Equal("7891000100103", lida.ItensCupom.Single().CodBarra);

            var cnc = new clsCnc();
            Assert.True(new _DeSerializar().CNC(ref cnc, Directory.GetFiles(dir, "*.cnc").Single()));
            Assert.Equal(1234, cnc.Coo);
            Assert.Equal("MARIA", cnc.nomeOper);
            // A backup of each record is kept.
            Assert.Equal(2, Directory.GetFiles(Path.Combine(dir, "BKPFILES")).Length);
        }

        // A started sale is saved to a binary file and read back.
        [Fact]
        public void StartedSaleSavedAsBinary()
        {
            var vda = new _VendaPDV();
            vda.Start();
            vda.InfoCaixa.Coo = 1234;
            var ms = new MemoryStream();
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(ms, vda);
            ms.Position = 0;
            // BinaryFormatter only accepts types marked serializable, so this fails if _VendaPDV
            // or any object it holds is not.
            Assert.Equal(1234, ((_VendaPDV)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(ms)).InfoCaixa.Coo);
        }
    }
}
