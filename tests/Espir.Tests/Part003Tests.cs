/*
 * Checks that DOFunctions.Clean uppercases a value, keeps only its letters and digits, and cuts
 * the result to a maximum length.
 */
using Espir_Data;
using Xunit;

namespace Espir.Tests
{
    public class Part003Tests
    {
        /// <summary>
        /// With -1 the whole cleaned value AB12C3 stays, while a maximum of 4 keeps only AB12.
        /// </summary>
        [Theory]
        [InlineData("ab-12 c/3", -1, "AB12C3")]
        [InlineData("ab-12 c/3", 4, "AB12")]
        public void CleanKeepsLettersAndDigitsUpToTheMaximum(string value, int maxLength, string expected)
        {
            Assert.Equal(expected, DOFunctions.Clean(value, maxLength));
        }
    }
}
