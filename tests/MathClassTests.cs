using System;
using System.Linq;
using Xunit;

namespace Fractal.Tests
{
    // MathClass 的規則。
    public class MathClassTests
    {
        [Theory]
        [InlineData("12", true)]
        [InlineData("10", false)]
        [InlineData("1", false)]
        [InlineData("", false)]
        [InlineData("3a", false)]
        public void IsIterTimesWantsDigitsWithOneFrom2To9(string text, bool expected)
        {
            Assert.Equal(expected, MathClass.IsIterTimes(text));
        }

        [Theory]
        [InlineData("007", true)]
        [InlineData("0", false)]
        [InlineData("", false)]
        [InlineData("-5", false)]
        public void IsNaturalNumberWantsDigitsWithOneNonzero(string text, bool expected)
        {
            Assert.Equal(expected, MathClass.IsNaturalNumber(text));
        }
    }
}
