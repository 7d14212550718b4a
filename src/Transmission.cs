/*
 * Opens one serial port for the main form, sends raw or HDLC frames over it and collects the
 * replies. A send starts the response-timeout timer. Incoming bytes, seen through either the
 * DataReceived event or the poll timer, restart the read timer, so a reply is read only once no
 * new bytes have arrived for TimeoutRead ms. The read tick stops the timeout, takes all waiting
 * bytes, undoes 7D escape pairs and logs the frame through the parent form; if it never comes, the
 * timeout tick logs "timeout" instead. OpenPort must succeed before any send, and ClosePort stops
 * every timer and clears the receive state.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;

namespace ObdeVik
{
    /// <summary>
    /// Wraps one SerialPort for the main form. All timers are Windows Forms timers and tick on the
    /// UI thread.
    /// </summary>
    internal class Transmission
    {
        #region Members

        /// <summary>
        /// Stays null until the first OpenPort; each later OpenPort closes it if open and replaces
        /// it with a new instance.
        /// </summary>
        SerialPort m_serialPort;

        /// <summary>
        /// Highest BytesToRead count seen since the last read tick; only growth above it restarts
        /// the read timer, and the read tick resets it to 0.
        /// </summary>
        int m_NumBytes;
        /// <summary>
        /// Raw bytes taken by the last read tick, before unescaping.
        /// </summary>
        byte[] m_Buffer;
        System.Windows.Forms.Timer m_timerRead;
        System.Windows.Forms.Timer m_timerTimeout;
        /// <summary>
        /// Mono never raises SerialPort.DataReceived, so while the port is open this timer calls
        /// DataReceviedHandler every TimeoutRead ms instead.
        /// </summary>
        System.Windows.Forms.Timer m_timerPoll;

        /// <summary>
        /// Form that receives every log line and whose thread runs the timer restarts posted by the
        /// receive handler.
        /// </summary>
        FMain m_Parent;

        bool _disposed;

        #endregion
        #region Properties

        public int Baud { get; private set; }
        public int DataBits { get; private set; }
        public int StopBit { get; private set; }
        public string ParityText { get; private set; }
        /// <summary>
        /// Milliseconds; sets the read and poll intervals and the port ReadTimeout, and is
        /// multiplied by 40 for the response timeout.
        /// </summary>
        public int TimeoutRead { get; private set; }
        public string PortMame { get; private set; }
        #endregion



        #region Constructor

        public Transmission(FMain parent,string portName, int baud, int dataBits, int stopBits, string parity, int timeoutRead)
        {
            m_Parent = parent;

            this.Baud = baud;
            this.DataBits = dataBits;
            this.StopBit = stopBits;
            this.ParityText = parity;
            this.TimeoutRead = timeoutRead;
            this.PortMame = portName;


            this.m_timerRead = new System.Windows.Forms.Timer();
            this.m_timerRead.Interval = TimeoutRead;
            m_timerRead.Tick += new EventHandler(m_timerRead_Tick);

            this.m_timerTimeout = new System.Windows.Forms.Timer();
            // Example: a TimeoutRead of 50 gives 2000 ms to wait for a reply after a send.
            this.m_timerTimeout.Interval = TimeoutRead * 40;
            m_timerTimeout.Tick += new EventHandler(m_timerTimeout_Tick);

            this.m_timerPoll = new System.Windows.Forms.Timer();
            this.m_timerPoll.Interval = TimeoutRead;
            // The handler never reads its event arguments, so passing null works the same as a
            // real DataReceived event.
            m_timerPoll.Tick += (sender, e) => DataReceviedHandler(sender, null);

            this.m_NumBytes = 0;
            this.m_Buffer = null;

        }


        #endregion

        #region Methods

        /// <summary>
        /// Replaces any previous entries with the port names present now.
        /// </summary>
        public static void UpdateAvailablePorts(ComboBox cb)
        {
            cb.Items.Clear();
            cb.Items.AddRange(SerialPort.GetPortNames());
        }

        public bool OpenPort()
        {
            try
            {
                if (this.m_serialPort != null)
                {
                    if (this.m_serialPort.IsOpen)
                    {
                        this.m_serialPort.Close();
                    }
                }
                // SerialPort refuses StopBits.None, so 0 and unknown values open with one stop bit.
                StopBits sb = StopBits.One;

                switch (this.StopBit)
                {
                    case 0:
                        sb = StopBits.One;
                        break;
                    case 1:
                        sb = StopBits.One;
                        break;
                    case 2:
                        sb = StopBits.Two;
                        break;
                    default:
                        sb = StopBits.One;
                        break;
                }
                Parity party = Parity.None;
                // Matching is exact and case-sensitive, so "odd" or an empty string opens with no
                // parity.
                if (this.ParityText.Equals("SPACE"))
                    party = Parity.Space;
                else if (this.ParityText.Equals("MARK"))
                    party = Parity.Mark;
                else if (this.ParityText.Equals("ODD"))
                    party = Parity.Odd;
                else if (this.ParityText.Equals("EVEN"))
                    party = Parity.Even;
                else
                    party = Parity.None;

                this.m_serialPort = new SerialPort(this.PortMame, this.Baud, party, this.DataBits, sb);
                this.m_timerRead.Interval = this.TimeoutRead;
                // The port read timeout reuses the read-timer interval, which was just set back to
                // TimeoutRead.
                this.m_serialPort.ReadTimeout = this.m_timerRead.Interval;
                this.m_serialPort.Encoding = Encoding.ASCII;
                this.m_serialPort.DataReceived += new SerialDataReceivedEventHandler(DataReceviedHandler);
                this.m_serialPort.Open();
                this.m_timerPoll.Start();
                this.m_Parent.PrintToLog("OPEN " + this.PortMame);
            }
            catch (Exception ex)
            {
                // Open errors are only shown to the user; the return value then reports whether a
                // port is still open.
                MessageBox.Show(ex.Message);
            }
            return (this.m_serialPort != null) ? this.m_serialPort.IsOpen : false;
        }

        public bool ClosePort()
        {
            // All three timers stop before the port closes, so no tick can read from a closed
            // port.
            if (this.m_serialPort.IsOpen)
            {
                this.m_timerPoll.Stop();
                this.m_timerRead.Stop();
                this.m_timerTimeout.Stop();
                this.m_serialPort.Close();
                this.m_Parent.PrintToLog("CLOSE " + this.PortMame);
                // Resetting the count lets the first bytes of the next reception count as growth
                // again.
                this.m_NumBytes = 0;
                this.m_Buffer = null;
            }
            return (!this.m_serialPort.IsOpen);
        }

        public void Send(ref HdlcObject obj)
        {
            // If the object produces no frame, nothing is sent or logged.
            byte[] ogout = obj.ToFrame();
            if (ogout != null)
            {
                Send(ref ogout);
                this.m_Parent.PrintToLog("HDLC SEND len=" + ogout.Length.ToString());
            }
        }

        public bool Send(ref byte[] data)
        {
            if (data == null) return false;

            // Unsent output from an earlier write is dropped so that only this frame goes out.
            this.m_serialPort.DiscardOutBuffer();
            this.m_Parent.PrintSerialToLog(data, true, "");
            // The timer starts before the write, so the wait for a reply includes the time spent
            // writing.
            this.m_timerTimeout.Start();
            this.m_serialPort.Write(data, 0, data.Length);
            return true;
        }
        /// <summary>
        /// Takes the same steps as Send(ref byte[]), but takes the array by value.
        /// </summary>
        public bool Sende(byte[] data)
        {
            if (data == null) return false;

            this.m_serialPort.DiscardOutBuffer();
            this.m_Parent.PrintSerialToLog(data, true, "");
            this.m_timerTimeout.Start();
            this.m_serialPort.Write(data, 0, data.Length);
            return true;
        }


        private void m_timerRead_Tick(object sender, EventArgs e)
        {
            // Stopping the timeout here means a reply that arrives in time never produces a
            // "timeout" log.
            this.m_timerRead.Stop();
            this.m_timerTimeout.Stop();
            if (this.m_serialPort != null)
            {
                // A local count: the receive handler may set m_NumBytes while this tick runs.
                int numBytes = this.m_serialPort.BytesToRead;
                this.m_Buffer = new byte[numBytes];
                this.m_serialPort.Read(this.m_Buffer, 0, numBytes);

                // Clears the input buffer so the next reception starts empty.
                this.m_serialPort.DiscardInBuffer();


                // The loop covers all but the last byte, so m_Buffer[i + 1] stays in range; the
                // last byte is appended unchanged afterwards, unless an escape pair took it. With a
                // single byte received the count drops to 0, and only "no data" is logged.
                numBytes--; //remove CR symbol?

                if (numBytes > 0)
                {
                    int _index = 0;
                    // Twice the count is more than the loop can ever write, because unescaping
                    // only shrinks the data; the array is trimmed to the real length afterwards.
                    byte[] textBuffer = new byte[numBytes * 2];
                    byte data;
                    int i;

                    for (i = 0; i < numBytes; i++)
                    {
                        data = this.m_Buffer[i];

                        if (data == ObdeVik.HdlcGlobal.ESCAPEBYTE)
                        {
                            //-> remove escape byte and replace next by same or 0x7e replacement

                            if (this.m_Buffer[i + 1] == ObdeVik.HdlcGlobal.REPLACEBYTE_FOR_7D)
                            {
                                // Example: 7D 5D yields one 7D, since data already holds 7D; a 7D
                                // followed by any other byte is kept, and that next byte goes
                                // through the loop as usual.
                                i++; //skip next byte
                            }
                            else if (this.m_Buffer[i + 1] == ObdeVik.HdlcGlobal.REPLACEBYTE_FOR_7E)
                            {
                                data = ObdeVik.HdlcGlobal.FLAGBYTE;
                                i++; //skip next byte
                            }
                        }


                        textBuffer[_index] = data;
                        _index++;
                    }
                    // Example: 7E 01 7D 5E 7E received gives 7E 01 7E from the loop, then the last
                    // 7E is appended, so 7E 01 7E 7E. When the loop ends past numBytes, an escape
                    // pair has already taken the last byte.
                    if (i == numBytes)
                    {
                        textBuffer[_index] = this.m_Buffer[numBytes];
                        _index++;
                    }

                    Array.Resize<byte>(ref textBuffer, _index);

                    // Only buffers longer than two bytes are checked, so a short reply made only
                    // of flags is logged as it is.
                    if (textBuffer.Length > 2)
                    {
                        if ((textBuffer[0] == ObdeVik.HdlcGlobal.FLAGBYTE) && (textBuffer[1] == ObdeVik.HdlcGlobal.FLAGBYTE))
                            textBuffer = ExtBytes.RemoveBytes(textBuffer, 0, 1);  //remove duplicated FLAG, starting frame
                    }

                    // The buffer holds at least one byte here, because numBytes was positive and
                    // the loop writes at least one byte.
                    if (textBuffer[textBuffer.Length-1] == 0x7f)
                        textBuffer[textBuffer.Length - 1] = ObdeVik.HdlcGlobal.FLAGBYTE;  //adapt ISO EN CCITT CORRECTION to BBG Syntax


                    this.m_Parent.PrintSerialToLog(textBuffer, false, "");
                }
                else
                {
                    this.m_Parent.PrintSerialToLog(null, false, "no data");
                }
                this.m_NumBytes = 0;           
            }
        }

        /// <summary>
        /// Stops itself, so each send logs at most one timeout, and only when no read tick came
        /// first.
        /// </summary>
        private void m_timerTimeout_Tick(object sender, EventArgs e)
        {
            this.m_timerTimeout.Stop();
            this.m_Parent.PrintSerialToLog(null, false, "timeout");           
        }

        private delegate void SetTextDeleg(string text);
        /// <summary>
        /// Runs on the form's thread; Stop followed by Start restarts the countdown, so the read
        /// tick comes TimeoutRead ms after the last growth in the byte count.
        /// </summary>
        private void DataReceived(string empty)
        {
            this.m_timerRead.Stop();
            this.m_timerRead.Start();
        }


        private void DataReceviedHandler(object sender, SerialDataReceivedEventArgs e)
        {
            // This can be called from the serial event thread or from the poll timer; comparing
            // with the last count means a tick with no new bytes does not push the read back.
            if (this.m_NumBytes < this.m_serialPort.BytesToRead)
            {
                this.m_NumBytes = this.m_serialPort.BytesToRead;
                // Example: with TimeoutRead 20 and bytes growing over 60 ms, each growth re-arms
                // the read timer, and the read happens about 20 ms after the last byte.
                this.m_Parent.BeginInvoke(new SetTextDeleg(DataReceived), new object[] { "" });
            }          
        }

        #endregion


    }
}
