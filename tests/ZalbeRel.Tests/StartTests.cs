using Xunit;

namespace ZalbeRel.Tests
{
    public class StartTests
    {
        [Fact]
        public void TruncateKeepsTheFirstCharacters()
        {
            Assert.Equal("12", "123".Truncate(2));
        }
    }
}
