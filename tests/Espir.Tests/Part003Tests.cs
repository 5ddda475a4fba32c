using Espir_Data;
using Xunit;

namespace Espir.Tests
{
    public class Part003Tests
    {
        private const string Key = "YOUR_ENCRYPTION_KEY";

        [Fact]
        public void StoredConnectionStringIsEncryptedAndReadBackWithTheKey()
        {
            const string connection = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source= C:\db\shop.mdb;User ID=<access-user>;";
            string stored = DOFunctions.EncryptString(connection, Key);

            Assert.DoesNotContain("shop", stored);
            string read = DOFunctions.DecryptString(stored, Key);
            Assert.Equal(connection, read);
            Assert.Equal(@"C:\db\shop.mdb", DOFunctions.retrieveFileNameFromConnectionString(read));
        }

        [Theory]
        [InlineData("ab-12 c/3", -1, "AB12C3")]
        [InlineData("ab-12 c/3", 4, "AB12")]
        public void CleanKeepsLettersAndDigitsUpToTheMaximum(string value, int maxLength, string expected)
        {
            Assert.Equal(expected, DOFunctions.Clean(value, maxLength));
        }
    }
}
