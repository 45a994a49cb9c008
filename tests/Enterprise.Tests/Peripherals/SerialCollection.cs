using Xunit;

namespace Enterprise.Tests.Peripherals
{
    /// <summary>
    /// Tests that open WinForms windows or change the working directory run alone, after the others.
    /// </summary>
    [CollectionDefinition("Peripherals serial", DisableParallelization = true)]
    public class SerialCollection { }
}
