namespace ErrorReporter
{
    /// <summary>
    /// Windows system error codes that the program returns as its exit code.
    /// </summary>
    public class Native
    {
        public enum ResultCode
        {
            ERROR_SUCCESS = 0,
            ERROR_INVALID_PARAMETER = 87,
            ERROR_CANCELLED = 1223,
        }
    }
}
