/*
 * Serializes the consent record and its post body with System.Text.Json, then parses the JSON back
 * to check each property's name, value and JSON type. The parse-back step fixes the wire contract,
 * such as Agreement being the string "true" while LegalAgeAgreement is the number 1.
 */
using System;
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using Xunit;

namespace ErrorReporter.Tests
{
    public class ConsentRecordTests
    {
        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

        [Fact]
        public void RecordSerializesWithConsentAndTime()
        {
            using JsonDocument doc = JsonDocument.Parse(JsonSerializer.Serialize(new PPAgreementClass(), Options));
            JsonElement record = doc.RootElement;
            Assert.Equal("PPACErrorLogReporter-V01", record.GetProperty("PPType").GetString());
            Assert.Equal("true", record.GetProperty("Agreement").GetString());
            Assert.Equal(1, record.GetProperty("LegalAgeAgreement").GetInt32());
            // ParseExact throws if LocalTime deviates from this invariant-culture pattern, which
            // fails the test without an explicit assertion.
            DateTime.ParseExact(record.GetProperty("LocalTime").GetString(), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        [Fact]
        public void TestModeMarksRecordAsDebug()
        {
            Assert.Equal("PPACErrorLogReportDebug", new PPAgreementClass(true).PPType);
        }

        [Fact]
        public void PostBodyCarriesContentAndKey()
        {
            using JsonDocument doc = JsonDocument.Parse(JsonSerializer.Serialize(new PPAgreementPostClass("content+/=", "key+/="), Options));
            JsonElement body = doc.RootElement;
            Assert.Equal("PPWrite", body.GetProperty("Type").GetString());
            Assert.Equal("content+/=", body.GetProperty("Content").GetString());
            Assert.Equal("key+/=", body.GetProperty("Data").GetString());
        }
    }
}
