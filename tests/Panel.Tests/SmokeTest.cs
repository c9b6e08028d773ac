using Xunit;
namespace Panel.Tests
{
    public class SmokeTest
    {
        [Fact]
        public void Runs() { Assert.Equal(4, 2 + 2); }
    }
}
