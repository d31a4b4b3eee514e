/*
 * Checks the number formatter through its shared instance. Values keep at most three significant
 * digits and take a letter per power of a thousand; 1e15 and 1e18 are told apart by letter case,
 * and negatives keep their sign.
 */
using Xunit;

public class ConverterTests
{
    [Fact]
    public void NumbersShortenToThreeDigitsAndASuffixPerThousand()
    {
        Converter converter = Converter.Instance;
        Assert.Equal("999", converter.GetNumberIntoString(999.7f));
        Assert.Equal("1.5K", converter.GetNumberIntoString(1500f));
        // 12399 gives 12.3K, not 12.4K, so extra digits are cut off rather than rounded, as 999.7
        // giving 999 also shows.
        Assert.Equal("12.3K", converter.GetNumberIntoString(12399f));
        Assert.Equal("123M", converter.GetNumberIntoString(123456789f));
        Assert.Equal("1q", converter.GetNumberIntoString(1e15f));
        Assert.Equal("1Q", converter.GetNumberIntoString(1e18f));
        Assert.Equal("-2B", converter.GetNumberIntoString(-2e9f));
        Assert.Equal("0.5", converter.GetNumberIntoString(0.5f, true));
        Assert.Equal("4.56T", converter.GetNumberIntoStringDouble(4.567e12));
    }
}
