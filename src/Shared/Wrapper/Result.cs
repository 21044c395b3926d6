namespace admin_web.Shared.Wrapper
{
    /// <summary>
    /// The app API's answer: whether it succeeded, and its messages.
    /// </summary>
    public interface IResult
    {
        List<string> Messages { get; }

        bool Succeeded { get; }
    }

    public interface IResult<out T> : IResult
    {
        T Data { get; }
    }

    public class Result : IResult
    {
        public List<string> Messages { get; set; } = new();

        public bool Succeeded { get; set; }
    }

    public class Result<T> : Result, IResult<T>
    {
        public T Data { get; set; }
    }

    /// <summary>
    /// The answer of the backend or the admin API: success from the HTTP status, and the failure's
    /// text as its message.
    /// </summary>
    public interface IBackendResult
    {
        bool Succeeded { get; }

        string Message { get; }
    }

    public interface IBackendResult<out T> : IBackendResult
    {
        T Data { get; }
    }

    public class BackendResult : IBackendResult
    {
        public bool Succeeded { get; set; }

        public string Message { get; set; }
    }

    public class BackendResult<T> : BackendResult, IBackendResult<T>
    {
        public T Data { get; set; }
    }
}
