/*
 * Checks the two lookup replies: the age-limit list read by System.Text.Json and the country-code
 * reply read by Newtonsoft.Json.
 */
using Xunit;

namespace ErrorReporter.Tests
{
    public class LookupReplyTests
    {
        [Fact]
        public void AgeLimitReplyGivesRegionAge()
        {
            // System.Text.Json matches names case-sensitively by default, so "Region" and
            // lowercase "age" must match the member names exactly.
            AgeLimitList list = System.Text.Json.JsonSerializer.Deserialize<AgeLimitList>("{\"Status\":\"OK\",\"Result\":[{\"Region\":\"DEU\",\"age\":16,\"type\":1}]}");
            Assert.Equal("DEU", list.Result[0].Region);
            Assert.Equal(16, list.Result[0].age);
        }

        [Fact]
        public void AgeLimitReplyWithoutResultLeavesItNull()
        {
            Assert.Null(System.Text.Json.JsonSerializer.Deserialize<AgeLimitList>("{\"Status\":\"Fail\"}").Result);
        }

        [Fact]
        public void CountryCodeReplyGivesTwoLetterCode()
        {
            // Newtonsoft ignores unmatched JSON properties by default, so country_name does not
            // break the read.
            CountryCodeModel model = Newtonsoft.Json.JsonConvert.DeserializeObject<CountryCodeModel>("{\"country_code2\":\"TW\",\"country_name\":\"Taiwan\"}");
            Assert.Equal("TW", model.country_code2);
        }
    }
}
