/*
 * Collects shared BestHTTP declarations: callbacks for request headers, redirects, progress and
 * completion; protocol, authentication and form-encoding kinds; future states and callbacks; log
 * levels; and statistics query flags. IProtocol exposes a closed flag and an event-handling
 * method.
 */
using System;
using System.Collections.Generic;

namespace BestHTTP
{
    /// <summary>
    /// Internal callback that receives a ConnectionBase when a connection is recycled.
    /// </summary>
    internal delegate void HTTPConnectionRecycledDelegate(ConnectionBase conn);

    public interface IProtocol
    {
        bool IsClosed { get; }
        void HandleEvents();
    }

    public delegate void OnBeforeHeaderSendDelegate(HTTPRequest req);
    /// <summary>
    /// Returns a bool, so a handler can give a yes-or-no answer about a redirect to redirectUri.
    /// </summary>
    public delegate bool OnBeforeRedirectionDelegate(HTTPRequest originalRequest, HTTPResponse response, Uri redirectUri);
    public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, long downloaded, long downloadLength);
    public delegate void OnHeaderEnumerationDelegate(string header, List<string> values);
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);
    public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);

    /// <summary>
    /// None is 0, so a default RetryCauses means no retry cause.
    /// </summary>
    internal enum RetryCauses {
        None, Reconnect, Authenticate, ProxyAuthenticate
    }

    public enum SupportedProtocols {
        Unknown, HTTP, WebSocket, ServerSentEvents
    }
}

namespace BestHTTP.Authentication
{
    public enum AuthenticationTypes {
        Unknown, Basic, Digest
    }
}

namespace BestHTTP.Extensions
{
    public interface IHeartbeat
    {
        void OnHeartbeatUpdate(TimeSpan dif);
    }
}

namespace BestHTTP.Forms
{
    public enum HTTPFormUsage {
        Automatic, UrlEncoded, Multipart, RawJSon, Unity
    }
}

namespace BestHTTP.Futures
{
    public delegate void FutureCallback<T>(IFuture<T> future);
    public delegate void FutureErrorCallback(Exception error);

    public enum FutureState {
        Pending, Processing, Success, Error
    }

    public delegate void FutureValueCallback<T>(T value);
}

namespace BestHTTP.Logger
{
    /// <summary>
    /// Backed by a byte and ordered from All (0) up to None (5), so a level compares numerically
    /// against the others.
    /// </summary>
    public enum Loglevels : byte {
        All, Information, Warning, Error, Exception, None
    }
}

namespace BestHTTP.Statistics
{
    /// <summary>
    /// Flags enum whose values combine with bitwise OR. All is 255, which sets every bit of the
    /// byte, including bits that no other member names.
    /// </summary>
    [Flags]
    public enum StatisticsQueryFlags : byte {
        Connections = 1,
        Cache = 2,
        Cookies = 4,
        All = 255
    }
}
