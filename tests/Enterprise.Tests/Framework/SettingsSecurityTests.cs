using System;
using System.IO;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using Draberix.Framework.IO;
using Draberix.Framework.Security;
using Draberix.Framework.Security.Cryptography;
using Draberix.Framework.Security.Hashing;
using Xunit;

namespace Enterprise.Tests.Framework
{
    public class SettingsSecurityTests
    {
        /// <summary>
        /// The database settings go to a readable XML file (the default format) in a folder that
        /// does not exist yet, and come back equal; without overwrite the file is kept.
        /// </summary>
        [Fact]
        public void XmlFileHelperSavesAndLoadsSettings()
        {
            string file = Path.Combine(Path.GetTempPath(), "draberix_cfg_" + Guid.NewGuid().ToString("N"), "db.xml");
            DraberixDbSetting setting = new DraberixDbSetting { Provider = "POSTGRE", Server = "127.0.0.1", Database = "pdv", User = "postgres", Password = "postgres" };

            Assert.True(XmlFileHelper.Serialize(file, setting));
            Assert.Contains("<Server>127.0.0.1</Server>", File.ReadAllText(file));

            DraberixDbSetting back = XmlFileHelper.Deserialize<DraberixDbSetting>(file);
            Assert.Equal("POSTGRE", back.Provider);
            Assert.Equal("pdv", back.Database);
            Assert.Equal("postgres", back.Password);

            Assert.False(XmlFileHelper.TrySerialize(file, new DraberixDbSetting { Server = "outro" }, SerializeFormat.Xml, false));
            Assert.Equal("127.0.0.1", XmlFileHelper.Deserialize<DraberixDbSetting>(file).Server);
        }

        /// <summary>
        /// A save over the settings file that fails (binary, for a class that isn't [Serializable])
        /// leaves the file as it was.
        /// </summary>
        [Fact]
        public void XmlFileHelperKeepsTheFileWhenTheSaveFails()
        {
            string file = Path.Combine(Path.GetTempPath(), "draberix_cfg_" + Guid.NewGuid().ToString("N"), "db.xml");
            Assert.True(XmlFileHelper.Serialize(file, new DraberixDbSetting { Server = "127.0.0.1" }));

            Assert.False(XmlFileHelper.TrySerialize(file, new DraberixDbSetting { Server = "outro" }, SerializeFormat.Binary, true));
            Assert.Equal("127.0.0.1", XmlFileHelper.Deserialize<DraberixDbSetting>(file).Server);
        }

        [Fact]
        public void EncryptDecryptAndHash()
        {
            string secret = Crypto.Encrypt("senha do caixa 01", "chave-da-loja", CryptoServiceAlgorithm.Rinjdael);
            Assert.NotEqual("senha do caixa 01", secret);
            Assert.Equal("senha do caixa 01", Crypto.Decrypt(secret, "chave-da-loja", CryptoServiceAlgorithm.Rinjdael));
            Assert.Equal("senha do caixa 01", Crypto.Decrypt(Crypto.Encrypt("senha do caixa 01", "k", CryptoServiceAlgorithm.TripleDES), "k", CryptoServiceAlgorithm.TripleDES));

            Assert.Equal("ungWv48Bz+pBQUDeXa4iI7ADYaOWF3qctBD/YfIAFa0=", Hash.ToHash("abc", HashServiceAlgorithm.SHA256));
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Hash.ToHash("abc", HashServiceAlgorithm.MD5));
        }
    }
}
