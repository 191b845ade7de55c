using Xunit;

public class BuildTests
{
    [Fact]
    public void ProgramAssemblyLoads()
    {
        Assert.NotNull(typeof(CommLineIn).Assembly);
    }
}
