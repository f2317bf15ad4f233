using MIVENOR.Web;
using Xunit;

namespace Tests.MIVENOR
{
    public class WebUtilsTests
    {
        [Fact]
        public void FileNameFromUrl()
        {
            Assert.Equal("update.ini", WebUtils.GetFileNameFromUrl("http://127.0.0.1:8080/files/update.ini?x=1"));
        }
    }
}
