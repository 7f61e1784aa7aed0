/*
 * Talks to a POP3 server over one TCP connection: Connect opens the socket and checks the
 * greeting, Login sends USER and then PASS, and Close sends QUIT and releases the connection. Each
 * exchange goes through WriteLine and ReadLine on the stream that Connect stores in netStream, so
 * Connect must succeed before Login or Close is called. Every public method catches its exceptions
 * and returns an SMTP_RESULT code instead, so callers must check the returned value. A server
 * reply counts as success only when it starts with "+OK".
 */
using System;
using System.Text;
using System.Net.Sockets;
using SMTPThreads;

namespace PcCtlUtPro4
{
    public class CPop3Client : IDisposable
    {
        #region Members

        /// <summary>
        /// Set by Connect and null until then. Close checks it and returns SR_POP3_NOT_TCP when no
        /// connection was ever opened.
        /// </summary>
        private TcpClient tcpClientB = null;
        /// <summary>
        /// Shared by Login and Close, which pass it to WriteLine and ReadLine. If Connect never ran
        /// it stays null. Login then gets SR_POP3_NOT_WRITE from WriteLine and SR_POP3_NOT_READ
        /// from ReadLine, and it ends with SR_POP3_NOT_USERNAME.
        /// </summary>
        private NetworkStream netStream = null;


        #endregion Members




        #region Constructon/Destructor

        public CPop3Client()
        {
        }


        #endregion Constructor/Destructor




        public SMTP_RESULT Connect(string strServerName, int Port)
        {
            SMTP_RESULT stRet;

            try
            {
                tcpClientB = new TcpClient(strServerName, Port);

                // Each Read and Write waits at most 10000 ms, which is 10 seconds. A greeting that
                // takes longer makes ReadLine report SR_POP3_NOT_RESPONSE, which this method turns
                // into SR_POP3_NOT_OK.
                tcpClientB.ReceiveTimeout = 10000;
                tcpClientB.SendTimeout    = 10000;

                NetworkStream strm = tcpClientB.GetStream();

                netStream = strm;

                string strBuf = null;

                // The && keeps StartsWith from running when the read failed. In that case strBuf
                // may still be null.
                if (ReadLine(strm, ref strBuf) == SMTP_RESULT.SR_COMPLETED &&
                    strBuf.StartsWith("+OK", StringComparison.CurrentCultureIgnoreCase))
                {
                    stRet = SMTP_RESULT.SR_COMPLETED;
                }
                else
                {
                    stRet = SMTP_RESULT.SR_POP3_NOT_OK;
                    System.Diagnostics.Debug.Print("POP3 Connect Error:{0}", strBuf);
                }
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                // Thrown by the TcpClient constructor, for example when the host name cannot be
                // resolved or the connection is refused.
                stRet = SMTP_RESULT.SR_POP3_NOT_FOUND;
                System.Diagnostics.Debug.Print("POP3 Connect Failed:{0}\r\n    SocketErrorCode:{1}\r\n          ErrorCode:{2}\r\n"
                                                  , ex.Message, ex.SocketErrorCode, ex.ErrorCode);
            }
            catch (System.IO.IOException ex)
            {
                stRet = SMTP_RESULT.SR_POP3_NOT_RESPONSE;
                System.Diagnostics.Debug.Print("POP3 Connect Failed:{0}", ex.Message);
            }
            catch (Exception ex)
            {
                stRet = SMTP_RESULT.SR_POP3_NOT_CONNECT;
                System.Diagnostics.Debug.Print("POP3 Connect Failed:{0}", ex.Message);
            }

            return stRet;
        }





        public SMTP_RESULT Login(string strUserName, string strPassword)
        {
            SMTP_RESULT stRet;

            try
            {
                //  User Name Request
                string strBuf = null;
                // The result of the USER write is not checked here; it is replaced by the result
                // of the reply check that follows.
                stRet = WriteLine(netStream, "USER " + strUserName);

                // A failed read and a "-ERR" reply both end as SR_POP3_NOT_USERNAME. Because of
                // the ||, StartsWith is not called on a null buffer.
                if (ReadLine(netStream, ref strBuf) != SMTP_RESULT.SR_COMPLETED ||
                    !strBuf.StartsWith("+OK", StringComparison.CurrentCultureIgnoreCase))
                {
                    stRet = SMTP_RESULT.SR_POP3_NOT_USERNAME;
                    System.Diagnostics.Debug.Print("POP3 Login Error:{0}", strBuf);
                }
                else
                {
                    //  Password Request
                    stRet = WriteLine(netStream, "PASS " + strPassword);

                    // strBuf still holds the USER reply at this point, but ReadLine overwrites it
                    // whenever a read succeeds.
                    if (ReadLine(netStream, ref strBuf) == SMTP_RESULT.SR_COMPLETED)
                    {
                        if (strBuf.StartsWith("+OK", StringComparison.CurrentCultureIgnoreCase))
                        {
                            stRet = SMTP_RESULT.SR_COMPLETED;
                        }
                        else    // -ERR, or a reply that is neither: not logged in
                        {
                            stRet = SMTP_RESULT.SR_POP3_NOT_PASSWORD;
                            System.Diagnostics.Debug.Print("POP3 Login Error:Password={0}", strBuf);
                        }
                    }
                    else
                    {
                        // Reached when the server closed the connection or the read failed after
                        // PASS was sent.
                        stRet = SMTP_RESULT.SR_POP3_NOT_RESPONSE;
                        System.Diagnostics.Debug.Print("POP3 Login Error:{0}", "Receive Data None");
                    }
                }
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                stRet = SMTP_RESULT.SR_POP3_NOT_SOCKET;
                System.Diagnostics.Debug.Print("POP3 Login Failed:{0}\r\n  SocketErrorCode:{1}\r\n        ErrorCode:{2}\r\n"
                                                  , ex.Message, ex.SocketErrorCode, ex.ErrorCode);
            }
            catch (System.IO.IOException ex)
            {
                stRet = SMTP_RESULT.SR_POP3_NOT_RESPONSE;
                System.Diagnostics.Debug.Print("POP3 Login Failed:{0}", ex.Message);
            }
            catch (Exception ex)
            {
                stRet = SMTP_RESULT.SR_POP3_NOT_LOGIN;
                System.Diagnostics.Debug.Print("POP3 Login Failed:{0}", ex.Message);
            }

            return stRet;
        }


        /// <summary>
        /// Appends CR LF and encodes the text as ASCII. Characters outside ASCII are replaced with
        /// '?', so user names or passwords that contain them reach the server altered.
        /// </summary>
        public SMTP_RESULT WriteLine(NetworkStream netStream, string strText)
        {
            SMTP_RESULT stRet;

            try
            {
                // Masks the argument of a PASS command so the password does not appear in the
                // debug output.
                System.Diagnostics.Debug.Print("POP3 WriteLine:{0}",
                    (strText != null && strText.StartsWith("PASS ", StringComparison.OrdinalIgnoreCase)) ? "PASS ****" : strText);
                byte[] aryData = System.Text.Encoding.ASCII.GetBytes(strText + "\r\n");

                netStream.Write(aryData, 0, aryData.Length);

                stRet = SMTP_RESULT.SR_COMPLETED;
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                stRet = SMTP_RESULT.SR_POP3_NOT_SOCKET;
                System.Diagnostics.Debug.Print("POP3 WriteLine Failed:{0}\r\n    SocketErrorCode:{1}\r\n          ErrorCode:{2}\r\n"
                                                  , ex.Message, ex.SocketErrorCode, ex.ErrorCode);
            }
            catch (System.IO.IOException ex)
            {
                stRet = SMTP_RESULT.SR_POP3_NOT_RESPONSE;
                System.Diagnostics.Debug.Print("POP3 WrteLine Failed:{0}", ex.Message);
            }
            catch (Exception ex)
            {
                stRet = SMTP_RESULT.SR_POP3_NOT_WRITE;
                System.Diagnostics.Debug.Print("POP3 WriteLine Failed:{0}", ex.Message);
            }
            return stRet;
        }


        /// <summary>
        /// Performs a single Read of at most 256 bytes, so strText holds whatever arrived in that
        /// one call. This can be part of a reply or several lines, and it includes the trailing CR
        /// LF. Callers only test the start of the text with StartsWith.
        /// </summary>
        public SMTP_RESULT ReadLine(NetworkStream netStream, ref string strText)
        {
            SMTP_RESULT stRet;

            try
            {
                // A reply longer than 256 bytes leaves the remainder in the stream, where the next
                // ReadLine call picks it up.
                byte[] aryData = new byte[256];
                int intSize = netStream.Read(aryData, 0, aryData.Length);
                string str = System.Text.Encoding.GetEncoding("utf-8").GetString(aryData, 0, intSize);
                strText = str;

                System.Diagnostics.Debug.Print("POP3 ReadLine:{0}", str);
                // A reply was read, or the server closed the connection.
                stRet = intSize > 0 ? SMTP_RESULT.SR_COMPLETED : SMTP_RESULT.SR_POP3_NOT_RESPONSE;
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                stRet = SMTP_RESULT.SR_POP3_NOT_SOCKET;
                System.Diagnostics.Debug.Print("POP3 ReadLine Failed:{0}\r\n     SocketErrorCode:{1}\r\n           ErrorCode:{2}\r\n"
                                                  , ex.Message, ex.SocketErrorCode, ex.ErrorCode);
            }
            catch (System.IO.IOException ex)
            {
                stRet = SMTP_RESULT.SR_POP3_NOT_RESPONSE;
                System.Diagnostics.Debug.Print("POP3 ReadLine Failed:{0}", ex.Message);
            }
            catch (Exception ex)
            {
                stRet = SMTP_RESULT.SR_POP3_NOT_READ;
                System.Diagnostics.Debug.Print("POP3 ReadLine Failed:{0}", ex.Message);
            }
            return stRet;
        }


        /// <summary>
        /// Sends QUIT, checks the reply and then disposes the stream and the client. Both fields
        /// keep their references afterwards.
        /// </summary>
        public SMTP_RESULT Close()
        {
            SMTP_RESULT stRet;

            if (tcpClientB == null)
            {
                return SMTP_RESULT.SR_POP3_NOT_TCP;
            }

            try
            {
                string strBuf = null;

                // Quit
                WriteLine(netStream, "QUIT");

                // A missing "+OK" gives SR_POP3_NOT_QUIT but does not stop the disconnect below.
                // It is a returned code, not an exception.
                if (ReadLine(netStream, ref strBuf) == SMTP_RESULT.SR_COMPLETED &&
                    strBuf.StartsWith("+OK", StringComparison.CurrentCultureIgnoreCase))
                {
                    stRet = SMTP_RESULT.SR_COMPLETED;
                }
                else
                {
                    stRet = SMTP_RESULT.SR_POP3_NOT_QUIT;
                    System.Diagnostics.Debug.Print("POP3 Close Error:{0}", strBuf);
                }

                // Disconnect
                netStream.Close();
                // The disposal steps run only when nothing above threw. After an exception the
                // connection stays open until Dispose is called.
                netStream.Dispose();
                ((IDisposable)tcpClientB).Dispose();
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                stRet = SMTP_RESULT.SR_POP3_NOT_SOCKET;
                System.Diagnostics.Debug.Print("POP3 Quit Failed:{0}\r\n     SocketErrorCode:{1}\r\n           ErrorCode:{2}\r\n"
                                                  , ex.Message, ex.SocketErrorCode, ex.ErrorCode);
            }
            catch (System.IO.IOException ex)
            {
                stRet = SMTP_RESULT.SR_POP3_NOT_RESPONSE;
                System.Diagnostics.Debug.Print("POP3 Quit Failed:{0}", ex.Message);
            }
            catch (Exception ex)
            {
                stRet = SMTP_RESULT.SR_POP3_NOT_QUIT;
                System.Diagnostics.Debug.Print("POP3 Quit Failed:{0}", ex.Message);
            }

            return stRet;
        }


        #region Unmanaged resource disposal

        /// <summary>
        /// Releases only the TCP client, which also closes its stream. No QUIT is sent, so call
        /// Close first for an orderly logout. When disposing is false, nothing happens.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Closing the client also closes its network stream.
            if (disposing && tcpClientB != null)
            {
                ((IDisposable)tcpClientB).Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);

            // Tells the runtime that finalization is unnecessary, since the resources were
            // released explicitly.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
