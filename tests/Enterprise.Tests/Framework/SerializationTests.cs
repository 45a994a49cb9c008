/*
 * Round-trips a two-field object through Srl in the Soap format using a temporary file. It checks
 * that Serialize reports success and that Deserialize gives back the same name and count.
 */
using System.IO;
using Draberix.Serialization;
using Xunit;

namespace Enterprise.Tests.Framework
{
    public class SerializationTests
    {
        public class Sample { public string Name; public int Count; }

        [Fact]
        public void XmlRoundTripThroughSrl()
        {
            var file = Path.GetTempFileName();
            Assert.True(Srl.Serialize(file, typeof(Sample), new Sample { Name = "abc", Count = 3 }, SerializeFormats.Soap));
            var back = (Sample)Srl.Deserialize(file, typeof(Sample), SerializeFormats.Soap);
            Assert.Equal("abc", back.Name);
            Assert.Equal(3, back.Count);
        }
    }
}
