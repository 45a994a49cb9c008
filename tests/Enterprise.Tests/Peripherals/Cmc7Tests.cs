/*
 * Checks that clsCmc7.startCmc7 validates a cheque's magnetic line and splits it into bank,
 * branch, clearing, cheque and account fields, and that a failed check leaves the fields empty.
 */
using Cmc7;
using Xunit;

namespace Enterprise.Tests.Peripherals
{
    public class Cmc7Tests
    {
        [Fact]
        public void SplitsAChequeLineIntoItsFields()
        {
            var cmc7 = new clsCmc7("<34112341<0180001235>200001234566:");

            Assert.True(cmc7.startCmc7());
            Assert.Equal("341", cmc7.Banco);
            Assert.Equal("1234", cmc7.Agencia);
            Assert.Equal("018", cmc7.Comp);
            Assert.Equal("000123", cmc7.Cheque);
            Assert.Equal("0123456", cmc7.Conta);
        }

        [Fact]
        public void RejectsALineWithAWrongCheckDigit()
        {
            // This line differs from the valid one only in its last digit before ':'. That one
            // change is enough for startCmc7 to return false.
            var cmc7 = new clsCmc7("<34112341<0180001235>200001234567:");

            Assert.False(cmc7.startCmc7());
            // After a rejection the fields stay as empty strings, not null.
            Assert.Equal("", cmc7.Banco);
        }
    }
}
