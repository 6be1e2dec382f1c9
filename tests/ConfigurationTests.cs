/*
 * Checks that XmlSerializer maps TestFormats.Xml onto Format and Argument objects, and that the
 * configuration's indexers find formats by ID and arguments by name.
 */
using Xunit;
using Zentevik.Obtedex.TherapyParsing.BitArgumentParser;

namespace BitArgumentParser.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void LoadsFormatsFromXml()
        {
            // formats[0] is a list position, while configuration[n] in the next test looks a
            // format up by its ID.
            Format format = TestFormats.Load().formats[0];

            Assert.Equal(1u, format.ID);
            Assert.Equal(3u, format.Size);
            Assert.Equal("Single record", format.Description);
            Assert.Equal(new[] { 1 }, format.skippedBytes);
            Argument value = format.Arguments[1];
            Assert.Equal(2, value.MinReturnedBytes);
            Assert.Equal(2u, value.ByteDefinitions[1].Ordinal);
            Assert.Equal(new byte[] { 0xF0 }, value.ByteDefinitions[1].BitMask);
        }

        [Fact]
        public void LooksUpFormatByIdAndArgumentByName()
        {
            FormatConfiguration configuration = TestFormats.Load();

            Assert.Equal(2u, configuration[2].ID);
            Assert.Equal("value", configuration[1]["value"].name);
            // An unknown ID or argument name gives null, not an exception.
            Assert.Null(configuration[7]);
            Assert.Null(configuration[1]["missing"]);
        }
    }
}
