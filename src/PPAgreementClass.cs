/*
 * Builds the payload for writing a privacy agreement. PPAgreementClass fills every field in its
 * constructor, reading the BIOS and baseboard serial numbers through WMI queries.
 * PPAgreementPostClass only wraps already encrypted content and an encrypted AES key under a fixed
 * type tag.
 */
using System;
using System.Globalization;
using System.Management;
using System.Reflection;

namespace ErrorReporter
{
    internal class PPAgreementPostClass
    {
        public string Type { get; set; }
        public string Content { get; set; }
        public string Data { get; set; }
        /// <summary>
        /// Type is always PPWrite; the encrypted content goes into Content and the encrypted key
        /// into Data, both stored unchanged.
        /// </summary>
        public PPAgreementPostClass(string EncryptedJSONContent, string encryptedAESKey)
        {
            Type = "PPWrite";
            Content = EncryptedJSONContent;
            Data = encryptedAESKey;
        }
    }

    internal class PPAgreementClass
    {
        public string Cusid { get; set; }
        public string SSN { get; set; }
        public string PPType { get; set; }
        public string Agreement { get; set; }
        public string LocalTime { get; set; }
        public string TrackID { get; set; }
        public string CallerName { get; set; }
        public string CallerVersion { get; set; }
        public string Mac1 { get; set; }
        public string Mac2 { get; set; }
        public int LegalAgeAgreement { get; set; }
        /// <summary>
        /// isTestMode only switches PPType between a debug tag and a release tag; every other field
        /// is set the same way, and each construction runs two WMI queries.
        /// </summary>
        public PPAgreementClass(bool isTestMode = false)
        {
            Cusid = "";

            SSN = GetSystemSerialNumber();
            if (isTestMode) { PPType = "PPACErrorLogReportDebug"; }
            else { PPType = "PPACErrorLogReporter-V01"; }
            Agreement = "true";

            // Despite the field name this is UTC time; the fixed format and en-US culture keep the
            // text the same whatever the machine's regional settings.
            LocalTime = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", new CultureInfo("en-US"));

            TrackID = "YOUR_TRACK_ID";
            CallerName = "ACErrorLogReporter";
            CallerVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            Mac1 = GetBaseBoardSerialNumber();
            Mac2 = "";

            LegalAgeAgreement = 1;
        }
        /// <summary>
        /// Any failure, such as WMI being unavailable or a null SerialNumber value throwing on
        /// ToString, is caught, and the value read so far, often empty, is returned.
        /// </summary>
        private static string GetSystemSerialNumber()
        {
            string serialNumber = "";
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BIOS"))
                using (var rows = searcher.Get())
                {
                    // With several rows the last row's serial wins; with no rows the empty string
                    // is returned.
                    foreach (var row in rows)
                    {
                        serialNumber = row["SerialNumber"].ToString();
                    }
                }
                return serialNumber;
            }
            catch (Exception ) { return serialNumber; }
        }
        /// <summary>
        /// Same pattern as GetSystemSerialNumber but queries Win32_BaseBoard; the result fills
        /// Mac1.
        /// </summary>
        private static string GetBaseBoardSerialNumber()
        {
            string serialNumber = "";
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT SerialNumber FROM Win32_BaseBoard"))
                using (var rows = searcher.Get())
                {
                    foreach (var row in rows)
                    {
                        serialNumber = row["SerialNumber"].ToString();
                    }
                }
                return serialNumber;
            }
            catch (Exception ) { return serialNumber; }
        }
    }
}
