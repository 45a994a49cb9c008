using System;
using System.IO;
using Draberix.Functions;
using Xunit;

namespace Enterprise.Tests.OldStack
{
    public class FunctionsTests
    {
        [Fact]
        public void ValidatesCpfCnpjAndStateRegistration()
        {
            Assert.True(Utils.ValidCPF("52998224725"));
            Assert.False(Utils.ValidCPF("52998224724"));
            Assert.False(Utils.ValidCPF("11111111111"));
            Assert.True(Utils.ValidCNPJ("11222333000181"));
            Assert.False(Utils.ValidCNPJ("11222333000182"));
            Assert.True(Utils.ValidIE("110042490114", "SP"));
            Assert.False(Utils.ValidIE("110042490115", "SP"));
        }

        [Fact]
        public void ZipsAndUnzipsAFolder()
        {
            string raiz = Path.Combine(Path.GetTempPath(), "oldstack_zip_" + Guid.NewGuid().ToString("N"));
            string origem = Path.Combine(raiz, "origem");
            Directory.CreateDirectory(Path.Combine(origem, "sub"));
            File.WriteAllText(Path.Combine(origem, "a.txt"), "conteudo A");
            File.WriteAllText(Path.Combine(origem, "sub", "b.txt"), "conteudo B");
            string zip = Path.Combine(raiz, "pacote.zip");
            try
            {
                Assert.True(Files.Compress(origem, zip));
                Assert.True(Files.DeCompress(zip, Path.Combine(raiz, "destino")));
                Assert.Equal("conteudo A", File.ReadAllText(Path.Combine(raiz, "destino", "a.txt")));
                Assert.Equal("conteudo B", File.ReadAllText(Path.Combine(raiz, "destino", "sub", "b.txt")));
            }
            finally
            {
                Directory.Delete(raiz, true);
            }
        }

        [Fact]
        public void MovesAndCopiesATmpFile()
        {
            string raiz = Path.Combine(Path.GetTempPath(), "oldstack_tmp_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(raiz, "destino"));
            File.WriteAllText(Path.Combine(raiz, "pedido.tmp"), "pedido 1");
            File.WriteAllText(Path.Combine(raiz, "copia.tmp"), "copia 1");
            try
            {
                Assert.True(Files.Move(Path.Combine(raiz, "pedido.tmp"), Path.Combine(raiz, "destino")));
                Assert.Equal("pedido 1", File.ReadAllText(Path.Combine(raiz, "destino", "pedido.tmp")));
                Assert.True(Files.Copy(Path.Combine(raiz, "copia.tmp"), Path.Combine(raiz, "destino")));
                Assert.Equal("copia 1", File.ReadAllText(Path.Combine(raiz, "destino", "copia.tmp")));
            }
            finally
            {
                Directory.Delete(raiz, true);
            }
        }

        [Fact]
        public void WritesAndReadsTheRegistry()
        {
            Regedit reg = new Regedit("Software\\DraberixTeste\\" + Guid.NewGuid().ToString("N"), enmTypeKeyRegistry.CURRENT_USER);
            reg.Write("Porta", "COM3");
            Assert.Equal("COM3", reg.Read("Porta").ToString());
            reg.Remove("Porta");
            Assert.Equal("", reg.Read("Porta").ToString());
        }
    }
}
