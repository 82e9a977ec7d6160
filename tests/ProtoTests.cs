/*
 * Checks the gRPC service descriptor and the implicit conversions into RpcResponse. The descriptor
 * must list exactly these nine methods, with their message types and streaming. An RpcResponse
 * built from a BaseResponse, from plain data or from an exception must carry the expected Flag,
 * Message, Data, StatusCode and Status.
 */
using Grpc.Core;
using JalsaDex.Service.Proto;
using JalsaDex.Service.Proto.Response;
using JalsaDex.Service.Proto.Service;
using Xunit;

namespace JalsaDex.Service.Tests;

public class ProtoTests
{
    [Fact]
    public void ServiceDescriptor_HoldsItsMethods()
    {
        var service = Assert.Single(ServiceReflection.Descriptor.Services);

        // Renders each method as 'Name(Input[ stream]) Output[ stream]', so TunnelStream shows
        // stream on both sides and LogStream only on the output.
        var methods = service.Methods.Select(m =>
            $"{m.Name}({m.InputType.FullName}{(m.IsClientStreaming ? " stream" : "")}) {m.OutputType.FullName}{(m.IsServerStreaming ? " stream" : "")}");

        Assert.Equal(new[]
        {
            "Sync(google.protobuf.Empty) SyncResponse",
            "SyncWithLaunch(SyncWithLaunchRequest) BaseResponse",
            "SyncWithSetting(SyncWithSettingRequest) BaseResponse",
            "Login(LoginRequest) BaseResponse",
            "Logout(google.protobuf.Empty) BaseResponse",
            "ClearLog(ClearLogRequest) BaseResponse",
            "TunnelStream(TunnelStreamRequest stream) TunnelStreamResponse stream",
            "LogStream(LogStreamRequest) LogStreamResponse stream",
            "NotificationStream(google.protobuf.Empty) NotificationStreamResponse stream",
        }, methods);
    }

    [Fact]
    public void RpcResponse_FromBaseResponse_KeepsFlagAndMessage()
    {
        RpcResponse<int> response = new BaseResponse { Flag = true, Message = "saved" };

        Assert.True(response.Flag);
        Assert.Equal("saved", response.Message);
        // A BaseResponse sets no status, so StatusCode stays Unknown even with Flag true.
        Assert.Equal(StatusCode.Unknown, response.StatusCode);
    }

    [Fact]
    public void RpcResponse_FromData_IsOk()
    {
        RpcResponse<string> response = "data";

        Assert.Equal("data", response.Data);
        Assert.True(response.Flag);
        Assert.Equal(StatusCode.OK, response.StatusCode);
    }

    [Fact]
    public void RpcResponse_FromException_TakesTheRpcStatus()
    {
        // An RpcException made from a Google.Rpc.Status gives its code and keeps the status. Any
        // other exception gives Unknown and no Status.
        RpcResponse rpc = new Google.Rpc.Status { Code = (int)StatusCode.NotFound, Message = "gone" }.ToRpcException();
        RpcResponse plain = new InvalidOperationException();

        Assert.False(rpc.Flag);
        Assert.Equal(StatusCode.NotFound, rpc.StatusCode);
        Assert.Equal("gone", rpc.Status?.Message);
        Assert.Equal(StatusCode.Unknown, plain.StatusCode);
        Assert.Null(plain.Status);
    }
}
