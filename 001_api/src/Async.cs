/*
 * Callback types for request results and errors, and the interface whose Execute returns an
 * enumerator for a coroutine to drive.
 */
namespace api
{
    using System.Collections;

    using system = System;

    using UnityEngine;

    public delegate void ResponseHandler (string response);

    public delegate void ErrorHandler (string message);
}

namespace api.async
{
    using System.Collections;

    public interface IRequestAction {
        IEnumerator Execute (ResponseHandler handler, ErrorHandler errHandler);
    }
}
