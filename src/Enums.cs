/*
 * Status codes for connecting, for capture progress, and for whether a function ran or was
 * aborted.
 */
namespace EntornoDesarrolloAlgoritmo
{
    public enum CONNECT_RESULT
    {
        ConnectOK = 0,
        ConnectFailed,
        NoComPort
    }

    public enum CAPTURE_STATE
    {
        NotStarted = 0,
        InProccess,
        Finished
    }

    public enum FUNCTION_RESULT
    {
        FunctionOK,
        FunctionAbort
    }
}
