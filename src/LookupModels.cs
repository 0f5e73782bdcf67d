/*
 * Plain data shapes with settable properties: a single country code, and a status paired with a
 * list of region, age and type entries.
 */
using System.Collections.Generic;

namespace ErrorReporter
{
    class CountryCodeModel
    {
        public string country_code2 { get; set; }
    }

    public class AgeLimitList
    {
        public string Status { get; set; }
        public List<Result> Result { get; set; }
    }
    public class Result
    {
        public string Region { get; set; }
        public int age { get; set; }
        public int type { get; set; }
    }
}
