/*
 * Asks WinINet whether the machine has a connection and reports only a yes or no.
 */
namespace DorvaRex.Common
{
    using System.Runtime.InteropServices;

    internal class NetWork
    {
        // 互联网连接状态
        private const int INTERNET_CONNECTION_MODEM = 0X1;  // 调制解调器
        private const int INTERNET_CONNECTION_LAN = 0x2;    // LAN
        [DllImport("winInet.dll ")]
        private static extern bool InternetGetConnectedState(ref int dwFlag, int dwReserved);
        public static bool IsConnectedInternet()
        {
            int ConState = 0;
            // The flags the call writes into ConState are ignored; only its return value decides.
            return InternetGetConnectedState(ref ConState, 0);
        }
    }
}
