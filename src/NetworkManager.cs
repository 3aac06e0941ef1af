using System;
using DCCore.Network;
using PelbeLor.Library;

/// <summary>
/// Hands requests to the game server and calls back with its answer: the result, or the error.
/// </summary>
public class NetworkManager : TMonoSingleton<NetworkManager>
{
    private GameServer m_server;

    public override void Initialize()
    {
        m_server = new GameServer();
    }

    public void RequestMessage<TRequest, TResult>(TRequest request, Action<TResult> success, Action<RequestErrorType> fail)
    {
        object result;
        RequestErrorType error;

        if (m_server.Handle(request, out result, out error))
            success((TResult)result);
        else
            fail(error);
    }

    public void RequestMessage<TRequest>(TRequest request, Action success, Action<RequestErrorType> fail)
    {
        RequestMessage<TRequest, object>(request, (object result) => success(), fail);
    }
}
