/*
 * Tests the SKU-label SQL function. The first argument selects a subsystem, the second is an
 * optional ISBN, the third a SKU number and the fourth a division. The five flags pick the kind of
 * label and its suffix letter. Valid input yields a label, and invalid input yields an empty
 * string rather than an error.
 */
extern alias sqlclr;
using Xunit;
using UserDefinedFunctions = sqlclr::UserDefinedFunctions;

namespace WELTEREN.Tests
{
    public class SkuTests
    {
        [Fact]
        public void K1_SqlFunctionBuildsLabelsByKind()
        {
            // With no ISBN, subsystem 2 joins division, a hyphen, the eight-digit SKU and a letter
            // chosen by the set flag: 12 and 12345678 give "12-12345678N".
            Assert.Equal("12-12345678N", UserDefinedFunctions.GenerateWelterenSku(2, null, 12345678, 12, false, false, true, false, false).Value);
            // With an ISBN and the first flag, the ISBN takes the place of division and SKU, its
            // trailing space is dropped, and "US" follows it.
            Assert.Equal("9781234567890US", UserDefinedFunctions.GenerateWelterenSku(2, "9781234567890 ", 12345678, 12, true, false, false, false, false).Value);
            // Subsystem 1 gives the bare SKU with no division prefix, and it ignores the ISBN it
            // is passed.
            Assert.Equal("12345678G", UserDefinedFunctions.GenerateWelterenSku(1, "9781234567890", 12345678, 12, false, true, false, false, false).Value);
            Assert.Equal("12-12345678D", UserDefinedFunctions.GenerateWelterenSku(3, null, 12345678, 12, false, false, false, true, false).Value);
            // When no flag is set, the suffix is T.
            Assert.Equal("12-12345678T", UserDefinedFunctions.GenerateWelterenSku(3, null, 12345678, 12, false, false, false, false, false).Value);
        }

        [Fact]
        public void K1_InvalidInputGivesEmptyLabel()
        {
            // supplemental general merchandise, a bad ISBN, division 0, a short SKU, an unknown subsystem
            Assert.Equal("", UserDefinedFunctions.GenerateWelterenSku(1, null, 12345678, 12, true, false, false, false, false).Value);
            Assert.Equal("", UserDefinedFunctions.GenerateWelterenSku(2, "1231234567890", 12345678, 12, false, false, true, false, false).Value);
            Assert.Equal("", UserDefinedFunctions.GenerateWelterenSku(2, null, 12345678, 0, false, false, true, false, false).Value);
            Assert.Equal("", UserDefinedFunctions.GenerateWelterenSku(2, null, 1234567, 12, false, false, true, false, false).Value);
            Assert.Equal("", UserDefinedFunctions.GenerateWelterenSku(7, null, 12345678, 12, false, false, true, false, false).Value);
        }
    }
}
