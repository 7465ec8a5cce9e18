using Cyvovo.Novapoint.Properties;
using Xunit;

namespace Cyvovo.Tests
{
    /// <summary>
    /// The start of the viewer.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void TextsAndPicturesOfTheStartComeFromTheProgramsResources()
        {
            Assert.Equal("Quadri Viewer", Resources.NovapointViewerTitle);
            Assert.Contains("{0}", Resources.FolderLengthTooLongMsg);
            Assert.NotNull(Resources.Appl_Icon_48_24_16);
            Assert.NotNull(Resources.embarrassed_100_error);
        }
    }
}
