/*
 * Wraps the outcome of a gRPC call as a result with a success flag, a message and an optional
 * exception, and takes its status from that exception when it is an RpcException. Implicit
 * conversions let callers return a BaseResponse, an exception or, in the generic form, a bare data
 * value directly.
 */
#region

using Google.Rpc;
using Grpc.Core;
using JalsaDex.Service.Proto.Response;
using Exception = System.Exception;

#endregion

namespace JalsaDex.Service.Proto;

public class RpcResponse : Yue3.Model.Result.Result
{
    /// <summary>
    /// Fallback status, used only when Exception is not an RpcException; it starts as Unknown.
    /// </summary>
    private StatusCode _statusCode = Grpc.Core.StatusCode.Unknown;

    public Exception? Exception { get; set; }

    public Google.Rpc.Status? Status => Exception is RpcException e ? e.GetRpcStatus() : null;

    public StatusCode? StatusCode
    {
        // An RpcException's own code wins over the stored one, so a response built from it reports
        // that code (for example NotFound), while a plain Exception leaves Unknown.
        get => Exception is RpcException e ? e.StatusCode : _statusCode;
        protected set => _statusCode = value ?? Grpc.Core.StatusCode.Unknown;
    }

    /// <summary>
    /// Shared instances: FailedResponse has Flag false and status Unknown.
    /// </summary>
    public static readonly RpcResponse FailedResponse     = new();
    public static readonly RpcResponse SuccessResponse = new() { Flag = true };

    // Message
    public bool Flag { get; set; }

    public string Message { get; set; } = null!;

    /// <summary>
    /// Copies only Flag and Message, so StatusCode stays Unknown even when the BaseResponse reports
    /// success.
    /// </summary>
    public static implicit operator RpcResponse(BaseResponse response) => new() { Flag = response.Flag, Message = response.Message };

    public static implicit operator RpcResponse(Exception ex) => new() { Exception = ex };
}

public class RpcResponse<TData> : RpcResponse
{
    /// <summary>
    /// Hides the base fields so the generic type offers shared instances of its own type.
    /// </summary>
    public static new readonly RpcResponse<TData> FailedResponse     = new();
    public static new readonly RpcResponse<TData> SuccessResponse = new() { Flag = true };

    // Data
    public TData? Data { get; set; }

    public static implicit operator RpcResponse<TData>(BaseResponse response) => new() { Flag = response.Flag, Message = response.Message };

    /// <summary>
    /// A bare value counts as success, with Flag true and status OK.
    /// </summary>
    public static implicit operator RpcResponse<TData>(TData data) => new()
    {
        Data        = data,
        Flag        = true,
        StatusCode = Grpc.Core.StatusCode.OK
    };

    public static implicit operator RpcResponse<TData>(Exception ex) => new() { Exception = ex };
}
