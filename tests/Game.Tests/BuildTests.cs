using Xunit;

public class BuildTests
{
    // The engine stand-in builds and runs headless.
    [Fact]
    public void EngineStandInLoads()
    {
        Assert.NotNull(System.Reflection.Assembly.Load("UnityEngine"));
    }
}
