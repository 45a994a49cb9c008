using Xunit;

namespace Enterprise.Tests.Devices1
{
    /// <summary>
    /// Tests that open WinForms windows or change the working directory run alone, after the others.
    /// </summary>
    [CollectionDefinition("Devices1 serial", DisableParallelization = true)]
    public class SerialCollection { }
}
