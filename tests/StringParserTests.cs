/*
 * Checks how StringParser splits maps on '|', splits pieces on '^', and joins pieces back into a
 * map.
 */
using Xunit;

namespace MSDynamicsLinker.Tests
{
    public class StringParserTests
    {
        [Fact]
        public void DivideAndUniteRoundTripWithHeader()
        {
            StringParser Parser = new StringParser();
            string[] Items = Parser.DivideString("|1^String^name^Acme|2^Integer^size^1^2");
            // The leading '|' yields an empty first element, and input without '|' stays as one
            // element.
            Assert.Equal(new[] { "", "1^String^name^Acme", "2^Integer^size^1^2" }, Items);
            Assert.Equal(new[] { "empty" }, Parser.DivideString("empty"));
            // Each piece gets a '|' in front, so an empty array joins to "".
            Assert.Equal("|1^String^name^Acme|2^Integer^size^1^2", Parser.UniteString(new[] { Items[1], Items[2] }));
            Assert.Equal("", Parser.UniteString(new string[0]));

            int Index; string Type, Name, Value;
            Assert.True(Parser.DivideINVString(Items[2], out Index, out Type, out Name, out Value));
            // Only the first three '^' split the piece, so the value keeps the rest, "1^2".
            Assert.Equal(new object[] { 2, "Integer", "size", "1^2" }, new object[] { Index, Type, Name, Value });
            // This form puts the name first and has no index.
            Parser.DivideNPString("name^String^Acme", out Name, out Type, out Value);
            Assert.Equal(new[] { "name", "String", "Acme" }, new[] { Name, Type, Value });
        }

        [Theory]
        [InlineData("2^String^name")]
        [InlineData("x^String^name^Acme")]
        public void MalformedInvPieceIsRefused(string Piece)
        {
            int Index; string Type, Name, Value;
            Assert.False(new StringParser().DivideINVString(Piece, out Index, out Type, out Name, out Value));
        }
    }
}
