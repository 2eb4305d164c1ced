/*
 * Declares the delegate type for handlers that receive one string parameter.
 */
namespace SerialPortWebSocketAdapter
{
    public delegate void ReadParamEventHandler(string sParam);
}
