/*
 * Wraps an operation's outcome: Ok sets Success and Data, while Fail clears Success and sets
 * ErrorMessage. The field that is not set keeps its default value.
 */
namespace EigenbelegToolAlpha.APIHandler
{
    public class ApiResult<T>
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public T Data { get; set; }

        public static ApiResult<T> Ok(T data) =>
            new ApiResult<T> { Success = true, Data = data };

        public static ApiResult<T> Fail(string message) =>
            new ApiResult<T> { Success = false, ErrorMessage = message };
    }
}
