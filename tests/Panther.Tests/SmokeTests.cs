using Xunit;

namespace Panther.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void SolutionBuilds() => Assert.True(true);
    }
}
