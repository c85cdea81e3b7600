using Xunit;

namespace Uninst.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void RFunctIsThere()
        {
            Assert.NotNull(typeof(psluninst.frm_pslUninstall));
        }
    }
}
