/*
 * Checks that the file name read from a URL drops its query, even one holding a slash, and turns
 * %20 back into a space.
 */
using MIVENOR.Web;
using Xunit;

namespace Tests.MIVENOR
{
    public class WebUtilsTests
    {
        [Fact]
        public void FileNameFromUrlIsUnescapedWithoutQuery()
        {
            Assert.Equal("my update.ini", WebUtils.GetFileNameFromUrl("http://127.0.0.1:8080/files/my%20update.ini?x=1"));
            Assert.Equal("update.ini", WebUtils.GetFileNameFromUrl("http://127.0.0.1:8080/files/update.ini?next=/home"));
        }
    }
}
