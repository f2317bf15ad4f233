using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace MIVENOR.Web
{
    /// <summary>
    /// Time server functions
    /// From http://stackoverflow.com/questions/1193955/how-to-query-an-ntp-server-using-c
    /// </summary>
    public static class TimeServer
    {
        /// <summary>
        /// Gets an accurate network time from a network reference server. It uses DNS to load balance multiple servers.
        /// </summary>
        /// <remarks>
        /// See http://en.wikipedia.org/wiki/Network_Time_Protocol
        /// See http://tf.nist.gov/tf-cgi/servers.cgi  (For a list of time servers)
        /// </remarks>
        /// <returns>An accurate UTC DateTime.</returns>
        public static async Task<DateTime?> GetNetworkTime()
        {
            DateTime utcNow;

            // Try most reliable first
            try
            {
                utcNow = await GetNetworkTime("time.windows.com");
                return utcNow;
            }
            catch { }

            try
            {
                utcNow = await GetNetworkTime("pool.ntp.com");
                return utcNow;
            }
            catch { }

            try
            {
                utcNow = await GetNetworkTime("time.windows.com");
                return utcNow;
            }
            catch { }

            try
            {
                // now some italian servers
                utcNow = await GetNetworkTime("ntp1.inrim.com");
                return utcNow;
            }
            catch { }

            try
            {
                // now some italian servers
                utcNow = await GetNetworkTime("ntp2.inrim.com");
                return utcNow;
            }
            catch { }

            // fallback to local time
            utcNow = DateTime.Now;
            return utcNow.ToUniversalTime();
        }

        /// <summary>
        /// Parses the Network Time Protocol (NTP) data packet, which is returned from the NTP Server.
        /// </summary>
        /// <param name="ntpServer">The NTP server to ask for UTC real time.</param>
        /// <returns>An UTC DateTime with the time returned from the specified NTP server.</returns>
        /// <remarks>See https://www.meinbergglobal.com/english/faq/faq_33.htm for details about the NT protocol</remarks>
        private static async Task<DateTime> GetNetworkTime(string ntpServer)
        {
            // NTP message size - 16 bytes of the digest (RFC 2030)
            var ntpData = new byte[48];

            //Setting the Leap Indicator, Version Number and Mode values
            ntpData[0] = 0x1B; //LI = 0 (no warning), VN = 3 (IPv4 only), Mode = 3 (Client Mode)

            //The UDP port number assigned to NTP is 123
            var ipEndPoint = new IPEndPoint(Dns.GetHostEntry(ntpServer).AddressList.First(a => a.AddressFamily == AddressFamily.InterNetwork), 123);

            //NTP uses UDP; the socket is closed also when the server does not answer
            using var socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

            socket.Connect(ipEndPoint);

            //Stops code hang if NTP is blocked
            socket.ReceiveTimeout = 250;

            socket.Send(ntpData);
            socket.Receive(ntpData);
            socket.Close();

            //Offset to get to the "Transmit Timestamp" field (time at which the reply 
            //departed the server for the client, in 64-bit timestamp format."

            //Get the seconds part
            ulong intPart = BitConverter.ToUInt32(ntpData.Skip(40).Take(4).Reverse().ToArray(), 0);

            //Get the seconds fraction
            ulong fractPart = BitConverter.ToUInt32(ntpData.Skip(44).Take(4).Reverse().ToArray(), 0);

            var milliseconds = (intPart * 1000) + ((fractPart * 1000) / 0x100000000L);

            //**UTC** time
            var networkDateTime = (new DateTime(1900, 1, 1)).AddMilliseconds((long)milliseconds);

            return networkDateTime;
        }
    }
}
