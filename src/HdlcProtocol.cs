namespace ObdeVik
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Define a class that helps to create and read bytes in the HDLC protocol.
    /// </summary>
    public static class HdlcProtocol
    {
        /// <summary>
        /// This method returns the number of frames that are required to send the given amount of bytes.
        /// </summary>
        /// <param name="len">Amount of bytes.</param>
        /// <param name="maxBytesPerFrame">The original value might be 2030 bytes per frame.</param>
        /// <returns></returns>
        public static int GetNumberOfFrames(
            int len, 
            int maxBytesPerFrame)
        {
            int numberOfFrames;

            numberOfFrames = 1;

            // Zero or negative lengths still count as one frame, so callers always send at least
            // one.
            if (len > 0)
            {
                /*
			     * 08.10.2010
			     * Some devices might only work with 128 bytes per frame.
			     */
                if (maxBytesPerFrame > 2030)
                {
                    maxBytesPerFrame = 2030;
                }
                else
                {
                    if (maxBytesPerFrame < 128)
                    {
                        maxBytesPerFrame = 128;
                    }
                }
                // The size is clamped to 128..2030 before dividing. Example: 5000 bytes at 2030
                // give 2 full frames and 940 left, so 3. A requested size of 50 is raised to 128,
                // so 300 bytes give 3 frames.
                if (len > maxBytesPerFrame)
                {
                    numberOfFrames = (len / maxBytesPerFrame);
                    int iRest = len % maxBytesPerFrame;
                    if (iRest > 0)
                        numberOfFrames++;
                }
                else
                {
                    numberOfFrames = 1;
                }
            }

            return numberOfFrames;
        }

        /// <summary>
        /// This method gets the bytes of the frame format type based on some parameters.
        /// Frame Format Type - Byte: Bits 1 and 0: Frame Length
		///         Byte: Bit 2: Frame Length
		///         Byte: Bit 3: Frame Length
		///         Byte: Bits 4, 5, 6, 7: Format Type
        /// Define 2 bytes: "FormatHi" and "FormatLow".
        /// </summary>
        /// <param name="lengthInfoField">The length of the final info field.</param>
        /// <param name="lengthDstAddress">Length of the destination address field in bytes.</param>
        /// <param name="lengthSrcAddress">Length of the source address field in bytes.</param>
        /// <param name="segment">Is a segment of a bigger frame.</param>
        /// <param name="formatHi">Returns the upper format byte (with information about segment and FrameLength) </param>
        /// <param name="formatLow">Returns the lower format byte</param>
        /// <returns>True, if the length is smaller than maximum allowed length for this protocol (2047)</returns>
        public static bool GetFormatType(
            int lengthInfoField,
            int lengthDstAddress,
            int lengthSrcAddress,
            bool segment,
            out byte formatHi,
            out byte formatLow)
        {
            bool bRet = true;
            formatLow = 0;

            // 0xA0 puts frame format type 3 in the upper nibble; 0x08 is the segmentation bit.
            if (segment)
            {
                formatHi = 0xA8;
            }
            else
            {
                formatHi = 0xA0;
            }

            int iLength;

            /*
             * If no type0 frame.
             */
            if (lengthInfoField == 0)
            {
                // This counts format (2), both addresses with their SAP bytes, control (1) and
                // header checksum (2), excluding the two flags. Example: 1-byte addresses give 9 +
                // 1 + 1 - 2 = 9.
                long llength = 9 + lengthDstAddress + lengthSrcAddress - 2;
                iLength = (int)llength;
            }
            else
            {
                // The info bytes and the 2-byte frame checksum are added. Example: 1-byte
                // addresses and 20 info bytes give 31.
                long llength = 9 + lengthDstAddress + lengthSrcAddress + lengthInfoField + 2 - 2;
                iLength = (int)llength;
            }

            // The length has 11 bits, and bits 8..10 go into the low three bits of formatHi.
            // Example: 300 gives formatHi 0xA1 and formatLow 0x2C. At 2047 or more false is
            // returned, formatLow stays 0 and formatHi keeps only the type and segment bits.
            if (iLength < 2047)
            {
                if (iLength > 255)
                {
                    formatHi = (byte)(formatHi + (byte)(iLength / 256)) ;
                    formatLow = (byte)(iLength % 256);
                }
                else
                {
                    formatLow = (byte)iLength;
                }
            }
            else
            {
                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// This method gets the format details of the given two bytes (high and low).
        /// </summary>
        /// <param name="formatHi"></param>
        /// <param name="formatLw"></param>
        /// <returns></returns>
        public static string GetFormatBytesDetails(
            byte formatHi,
            byte formatLw)
        {
            string bRet;
            bool bValue = false;
            int iFrameLength;

            bRet = "";

            // Type 3 is reported whenever bits 7 and 5 are set; bits 6 and 4 are not tested.
            if (((formatHi & 0x80) == 0x80) && ((formatHi & 0x20) == 0x20))
                bRet = bRet + "\r\nframe format typ=3";
            else
                bRet = bRet + "\r\nframe format typ=invalid";

            bValue = ((formatHi & 0x08) == 0x08);
            if (bValue)
                bRet = bRet + "\r\nsegment=true";
            else
                bRet = bRet + "\r\nsegment=false";

            iFrameLength = 0;

            // Bits 0..2 of formatHi are length bits 8..10. Example: 0xA1, 0x2C read back as 300.
            if ((formatHi & 0x01) == 0x01)
                iFrameLength += 256;
            if ((formatHi & 0x02) == 0x02)
                iFrameLength += 512;
            if ((formatHi & 0x04) == 0x04)
                iFrameLength += 1024;

            iFrameLength += formatLw;

            bRet = bRet + "\r\nframe length=" + iFrameLength.ToString();

            return bRet;
        }

        /// <summary>
        /// This method returns a byte based on some parameters.
        /// </summary>
        /// <param name="command"> Command of the byte.</param>
        /// <param name="numberSend"> (only I-Frame) N(S): Number of the sequence to send. </param>
        /// <param name="numberReceive"> (only I/RR/RNR-Frame) N(R): Number of the sequence expected to receive. </param>
        /// <param name="poll"> Is it the last frame. </param>
        /// <param name="control"> Returns the control byte. </param>
        /// <returns></returns>
        public static bool GetControlByte(
            HdlcGlobal.FrameType command,
            byte numberSend,
            byte numberReceive,
            bool poll,
            out byte control)
        {

            // The control byte is built by addition, which acts as a bitwise or. No base code has
            // bit 4 (P/F) set, and the sequence numbers use their own bits.
            bool bRet = true;

            // Both sequence numbers must be 0..7. N(S) lands in bits 1..3 and N(R) in bits 5..7,
            // so larger values spill into other bits or are lost.
            byte btemp1 = (byte)((int)numberSend << 1);
            byte btemp2 = (byte)((int)numberReceive << 5);

            /*
             * Value of P/F bit.
             */
            if (poll)
                control = 0x10;
            else
                control = 0;

            /*
             * Big switch to decide about frame type
             * and control byte to set.
             */
            switch (command)
            {
                /*
                 * Supervisory format.
                 */
                case HdlcGlobal.FrameType.RNR:
                    // 000?1z01, RNR, receive not ready.
                    control = (byte)(control + 0x05);
                    // Supervisory frames carry only N(R), so numberSend has no effect here.
                    control = (byte)(control + btemp2);
                    break;

                case HdlcGlobal.FrameType.RR:
                    // 000?1z10, RR, receive ready.
                    control = (byte)(control + 0x01);
                    // Example: RR with N(R)=5 and poll gives 0x10 + 0x01 + 0xA0 = 0xB1.
                    control = (byte)(control + btemp2);
                    break;

                /*
                 * Unnumbered format.
                 */
                case HdlcGlobal.FrameType.UA:
                    // 011?0011, UA, Unnumbered acknowledgement
                    control = (byte)(control + 0x63);
                    break;

                case HdlcGlobal.FrameType.FRMR:
                    // 100?0111, FRMR, frame reject
                    control = (byte)(control + 0x87);
                    break;

                // DM and SARM both produce 0x0F, and GetFrameType maps it back to DM only.
                case HdlcGlobal.FrameType.DM:
                    // 000?1111, DM, disconnect mode
                    control = (byte)(control + 0x0F);
                    break;

                // RD and DISC both produce 0x43, and GetFrameType returns DISC for it.
                case HdlcGlobal.FrameType.RD:
                    // 010?f011, RD, Request disconnection
                    control = (byte)(control + 0x43);
                    break;

                // RIM and SIM both produce 0x07, and GetFrameType returns RIM for it.
                case HdlcGlobal.FrameType.RIM:
                    // 000?0111, RIM, Request information mode
                    control = (byte)(control + 0x07);
                    break;

                case HdlcGlobal.FrameType.UI:
                    // 000?0011; UI, for normal response mode 'page 43'
                    control = (byte)(control + 0x03);
                    break;

                case HdlcGlobal.FrameType.XID:
                    // 101?1111; XID, Exchange station identifier
                    control = (byte)(control + 0xAF);
                    break;

                case HdlcGlobal.FrameType.TEST:
                    // 111?f011; TEST
                    control = (byte)(control + 0xE3);
                    break;

                case HdlcGlobal.FrameType.UIH:
                    // 1110?011, UIH, Unnumbered information with header Check
                    control = (byte)(control + 0xEF);
                    break;

                /*
                 * Information format.
                 */
                case HdlcGlobal.FrameType.I:
                    // N(R)?N(S):0 information variable lookup, I
                    control = (byte)(control + btemp2);
                    // Bit 0 stays 0, which marks an I-frame. Example: N(S)=2, N(R)=3 and poll give
                    // 0x10 + 0x60 + 0x04 = 0x74.
                    control = (byte)(control + btemp1);
                    break;

                /*
                 * Command mode.
                 */
                case HdlcGlobal.FrameType.SNRM:
					// 100?0011 SNRM, set reset normal response mode
					control = (byte)(control + 0x83);
                    break;

                case HdlcGlobal.FrameType.SARM:
					// 000?1111, SARM, Set asynchronous response mode
					control = (byte)(control + 0x0F);
                    break;

                case HdlcGlobal.FrameType.SABM:
					// 001?1111, SABM, Set asynchronous balanced mode
					control = (byte)(control + 0x2F);
                    break;

                case HdlcGlobal.FrameType.DISC:
					// 010?0011, DISC, Disconnect command.
					control = (byte)(control + 0x43);
                    break;

                case HdlcGlobal.FrameType.SNRME:
					// 100?1111, SNRME, Set Reset normal response mode extended
					control = (byte)(control + 0xCF);
                    break;

                case HdlcGlobal.FrameType.SARME:
					// 000?1111, SARME, Set asynchronous response mode extended
					control = (byte)(control + 0x4F);
                    break;

                case HdlcGlobal.FrameType.SABME:
					// 011?1111, SABME, Set asynchronous balanced mode extended
					control = (byte)(control + 0x6F);
                    break;

                case HdlcGlobal.FrameType.SIM:
					// 000?0111, SIM, Set initialization mode
					control = (byte)(control + 0x07);
                    break;

                case HdlcGlobal.FrameType.UP:
					// 001?f011, UP, Unnumbered poll
					control = (byte)(control + 0x23);
                    break;


                /*
                 * 	Miscellaneous mode.
                 */
                case HdlcGlobal.FrameType.RSET:
					// 100?1111, RSET, Reset Command.
					control = (byte)(control + 0x8F);
                    break;

                case HdlcGlobal.FrameType.SM:
					// SM, Set ModeCommand.
					control = (byte)(control + 0xC3);
                    break;

                // No control byte is built for NOCOMMAND or unknown types. False is returned and
                // control holds only the P/F value.
                case HdlcGlobal.FrameType.NOCOMMAND:
                    bRet = false;
                    break;

                default:
                    bRet = false;
                    break;
            }

			return bRet;
        }

        /// <summary>
        /// This method gets the HDLC control byte from the given whole frame.
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="controlByte"></param>
        /// <returns></returns>
        public static bool GetControlByte(byte[] frame,
                                          out byte controlByte)
        {
            bool bRet = false;
            controlByte = 0;
            if (frame != null)
            {
                int iLen = frame.Length;

                // Frames under 11 bytes are rejected; 11 is the smallest frame with flags that
                // CreateSingleFrame builds.
                if (iLen >= 11)
                {
                    // Each address field ends with a byte whose bit 0 is set, so the byte after
                    // the second such byte is taken as control. The search starts at index 3, after
                    // the flag and the two format bytes, whose length bits may be odd. If no byte
                    // follows a second one, false is returned and controlByte holds the last byte
                    // of the frame.
                    bool flag1 = false;
                    bool flag2 = false;
                    /* 
                     * Control is byte index 7 at least.
                     */
                    for (int i = 3; i < iLen; i++)
                    {
                        controlByte = frame[i];
                        if (flag1 && flag2)
                        {
                            bRet = true;
                            break;
                        }
                        if ((controlByte & 0x01) == 0x01)
                        {
                            if (flag1 == false)
                            {
                                flag1 = true;
                            }
                            else if (flag2 == false)
                            {
                                flag2 = true;
                            }
                        }
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// This method returns the frame tpye,
        /// based on the control byte.
        /// </summary>
        /// <param name="controlByte"></param>
        /// <returns></returns>
        public static HdlcGlobal.FrameType GetFrameType(byte controlByte)
        {
            HdlcGlobal.FrameType iFrame;
            byte bValue = controlByte;

            /*
			 * 08.10.2010
			 * The P or F bit may be set.
			 */
			if ((controlByte & 0x10) == 0x10)
			{
                // Clearing P/F first lets one case match both the polled and the unpolled code.
                // For example, 0x93 and 0x83 both give SNRM.
                bValue = (byte)(controlByte ^ 0x10);
			}

            // The fixed unnumbered codes are matched before the bit tests below. They all have bit
            // 0 set and would otherwise be taken for RR or RNR.
            switch (bValue)
            {
                case (0x43):
                    iFrame = HdlcGlobal.FrameType.DISC;
                    break;
                case (0x0F):
                    iFrame = HdlcGlobal.FrameType.DM;
                    break;
                case (0x87):
                    iFrame = HdlcGlobal.FrameType.FRMR;
                    break;
                case (0x07):
                    iFrame = HdlcGlobal.FrameType.RIM;
                    break;
                case (0x05):
                    iFrame = HdlcGlobal.FrameType.RNR;
                    break;
                case (0x01):
                    iFrame = HdlcGlobal.FrameType.RR;
                    break;
                case (0x8F):
                    iFrame = HdlcGlobal.FrameType.RSET;
                    break;
                case (0x2F):
                    iFrame = HdlcGlobal.FrameType.SABM;
                    break;
                case (0x6F):
                    iFrame = HdlcGlobal.FrameType.SABME;
                    break;
                case (0x4F):
                    iFrame = HdlcGlobal.FrameType.SARME;
                    break;
                case (0xC3):
                    iFrame = HdlcGlobal.FrameType.SM;
                    break;
                case (0x83):
                    iFrame = HdlcGlobal.FrameType.SNRM;
                    break;
                case (0xCF):
                    iFrame = HdlcGlobal.FrameType.SNRME;
                    break;
                case (0xE3):
                    iFrame = HdlcGlobal.FrameType.TEST;
                    break;
                case (0x63):
                    iFrame = HdlcGlobal.FrameType.UA;
                    break;
                case (0x03):
                    iFrame = HdlcGlobal.FrameType.UI;
                    break;
                case (0xEF):
                    iFrame = HdlcGlobal.FrameType.UIH;
                    break;
                case (0x23):
                    iFrame = HdlcGlobal.FrameType.UP;
                    break;
                case (0xAF):
                    iFrame = HdlcGlobal.FrameType.XID;
                    break;
                default:
                    // RNR must be tested before RR because every RNR code also has bit 0 set.
                    // Example: 0xB1 becomes 0xA1 and decodes as RR; 0x74 becomes 0x64, which is
                    // even, so I.
                    if ((bValue & 0x05) == 0x05)
                    {
                        iFrame = HdlcGlobal.FrameType.RNR;
                    }
                    else if ((bValue & 0x01) == 0x01)
                    {
                        iFrame = HdlcGlobal.FrameType.RR;
                    }
                    else if ((bValue & 0x01) == 0x00)
                    {
                        iFrame = HdlcGlobal.FrameType.I;
                    }
                    else
                    {
                        iFrame = HdlcGlobal.FrameType.NOCOMMAND;
                    }
                    break;
            }

            return iFrame;
        }

        /// <summary>
        /// This method returns the send and receive numbers of send/receive frames.
        /// </summary>
        /// <param name="controlByte"></param>
        /// <param name="sendNumber"></param>
        /// <param name="receiveNumber"></param>
        public static void GetSendReceiveNumber(byte controlByte,
                                                out byte sendNumber,
                                                out byte receiveNumber)
        {
            bool sendExists;
            bool receiveExists;
            // This wrapper is for callers that do not need to know which numbers are present.
            GetSendReceiveNumber(controlByte,
                                 out sendNumber,
                                 out receiveNumber,
                                 out sendExists,
                                 out receiveExists);
        }

        /// <summary>
        /// This method returns the send and receive numbers of send/receive frames.
        /// </summary>
        /// <param name="controlByte"></param>
        /// <param name="sendNumber"></param>
        /// <param name="receiveNumber"></param>
        /// <param name="receiveExists"></param>
        /// <param name="sendExists"></param>
        public static void GetSendReceiveNumber(byte controlByte,
                                                out byte sendNumber,
                                                out byte receiveNumber,
                                                out bool sendExists,
                                                out bool receiveExists)
        {
            sendExists = false;
            receiveExists = false;
            sendNumber = 0;
            receiveNumber = 0;

            // For any type other than I, RR and RNR, both numbers stay 0 and both flags stay
            // false.
            HdlcGlobal.FrameType iFrame = GetFrameType(controlByte);

            // N(R)?N(S):0 information variable lookup, I
            if (iFrame == HdlcGlobal.FrameType.I)
            {
                // N(R) is bits 5..7 and N(S) bits 1..3. Example: 0x74 gives N(R)=3 and N(S)=2.
                if ((controlByte & 0x20) == 0x20)
                    receiveNumber = (byte)(receiveNumber + 1);

                if ((controlByte & 0x40) == 0x40)
                    receiveNumber = (byte)(receiveNumber + 2);

                if ((controlByte & 0x80) == 0x80)
                    receiveNumber = (byte)(receiveNumber + 4);

                if ((controlByte & 0x02) == 0x02)
                    sendNumber = (byte)(sendNumber + 1);

                if ((controlByte & 0x04) == 0x04)
                    sendNumber = (byte)(sendNumber + 2);

                if ((controlByte & 0x08) == 0x08)
                    sendNumber = (byte)(sendNumber + 4);

                sendExists = true;
                receiveExists = true;
            }
            else if (iFrame == HdlcGlobal.FrameType.RNR)
            {
                // 000?1z01, RNR, receive not ready.
                if ((controlByte & 0x20) == 0x20)
                    receiveNumber = (byte)(receiveNumber + 1);

                if ((controlByte & 0x40) == 0x40)
                    receiveNumber = (byte)(receiveNumber + 2);

                if ((controlByte & 0x80) == 0x80)
                    receiveNumber = (byte)(receiveNumber + 4);

                receiveExists = true;
            }
            else if (iFrame == HdlcGlobal.FrameType.RR)
            {
                // 000?1z10, RR, receive ready.
                if ((controlByte & 0x20) == 0x20)
                    receiveNumber = (byte)(receiveNumber + 1);

                if ((controlByte & 0x40) == 0x40)
                    receiveNumber = (byte)(receiveNumber + 2);

                if ((controlByte & 0x80) == 0x80)
                    receiveNumber = (byte)(receiveNumber + 4);

                receiveExists = true;
            }
        }

        /// <summary>
        /// This method gets the control byte details.
        /// </summary>
        /// <param name="controlByte"></param>
        /// <returns></returns>
        public static string GetControlByteDetails(byte controlByte)
        {
            string bRet = "";
            byte iVorMe = 0;
            byte iGelesen = 0;
            bool bValue;
            bool bValueVorhanden;
            bool bGelesenVorhanden;


            bool b00 = ((controlByte & 0x01) == 0x01);
            bool b01 = ((controlByte & 0x02) == 0x02);
            bool b02 = ((controlByte & 0x04) == 0x04);
            bool b03 = ((controlByte & 0x08) == 0x08);
            bool b04 = ((controlByte & 0x10) == 0x10);
            bool b05 = ((controlByte & 0x20) == 0x20);
            bool b06 = ((controlByte & 0x40) == 0x40);
            bool b07 = ((controlByte & 0x80) == 0x80);

            // The send and receive lines appear only for frame types that carry those numbers.
            GetSendReceiveNumber(controlByte, out iVorMe, out iGelesen,
                out bValueVorhanden, out bGelesenVorhanden);

            bRet = "control (int)=" + controlByte.ToString();
            if (bValueVorhanden == true)
                bRet = bRet + "\r\nsend number=" + iVorMe.ToString();
            if (bGelesenVorhanden == true)
                bRet = bRet + "\r\nrecv number=" + iGelesen.ToString();

            // Bits are listed from bit 7 down to bit 0. Example: 0x74 gives " 0 1 1 1 0 1 0 0".
            bRet = bRet + "\r\nbitmuster=" + (b07 ? " 1" : " 0");
            bRet = bRet + (b06 ? " 1" : " 0");
            bRet = bRet + (b05 ? " 1" : " 0");
            bRet = bRet + (b04 ? " 1" : " 0");
            bRet = bRet + (b03 ? " 1" : " 0");
            bRet = bRet + (b02 ? " 1" : " 0");
            bRet = bRet + (b01 ? " 1" : " 0");
            bRet = bRet + (b00 ? " 1" : " 0");

            bValue = ((controlByte & 0x10) == 0x10);
            bRet = bRet + "\r\npoll/final=" + bValue.ToString();

            return bRet;
        }

        /// <summary>
        /// This method gets the frame content based on the given sap and broadcast flags.
        /// </summary>
        /// <param name="sap"></param>
        /// <param name="broadcast"></param>
        /// <returns></returns>
        public static HdlcGlobal.FrameContent GetFrameContent(byte sap, bool broadcast)
        {
            HdlcGlobal.FrameContent iRet;

            // With the broadcast flag only SAP 1 has a meaning, and every other value is RESERVED.
            if (broadcast)
            {
                switch (sap)
                {
                    case 1:
                        iRet = HdlcGlobal.FrameContent.ADDRESS_BROADCAST;
                        break;

                    default:
                        iRet = HdlcGlobal.FrameContent.RESERVED;
                        break;
                }
                return iRet;
            }

            switch (sap)
            {
                case 1:
                    iRet = HdlcGlobal.FrameContent.TLS_SMLCOSEM;
                    break;
                case 2:
                    iRet = HdlcGlobal.FrameContent.TLS;
                    break;
                case 3:
                    iRet = HdlcGlobal.FrameContent.SMLCOSEM;
                    break;
                case 4:
                    iRet = HdlcGlobal.FrameContent.SMLEDL;
                    break;
                case 5:
                    iRet = HdlcGlobal.FrameContent.SMLEDLSYM2;
                    break;
				case 6:
					iRet = HdlcGlobal.FrameContent.FIRMWAREUPDATE;
					break;
				case 7:
					iRet = HdlcGlobal.FrameContent.PAIRING_PHASE1;
					break;
				case 8:
					iRet = HdlcGlobal.FrameContent.PAIRING_PHASE2;
					break;

                // SAP 0 and values above 8 are RESERVED.
                default:
                    iRet = HdlcGlobal.FrameContent.RESERVED;
                    break;
            }

            return iRet;
        }


        /// <summary>
        /// This method gets the destination address/SAP and the source address/SAP from the given frame.
        /// </summary>
        /// <param name="inputFrame"></param>
        /// <param name="destinationAddress"></param>
        /// <param name="destinationSap"></param>
        /// <param name="sourceAddress"></param>
        /// <param name="sourceSap"></param>
        /// <returns></returns>
        public static bool GetAddresses(
            byte[] inputFrame,
            out byte[] destinationAddress,
            out byte destinationSap,
            out byte[] sourceAddress,
            out byte sourceSap)
        {
            bool bRet;
            int iOffset;

            bRet = true;
            destinationAddress = null;
            destinationSap = 0;
            sourceAddress = null;
            sourceSap = 0;
            iOffset = 0;

            if (inputFrame != null)
            {
                int iLen = inputFrame.Length;

                // Indices 0..2 hold the opening flag and the two format bytes, so the destination
                // field starts at index 3. A field is accepted only as one address byte plus SAP
                // or three address bytes plus SAP. The byte with bit 0 set ends it, so a field
                // ending after one or three bytes is rejected.
                if (iLen < 5)
                {
                    bRet = false;
                }
                else if ((inputFrame[3] & 0x01) == 0x01)
                {
                    bRet = false;
                }
                else if ((inputFrame[4] & 0x01) == 0x01)
                {
                    destinationAddress = new byte[1];
                    // Shifting right drops the extension bit. Example: 0x03 0x05 give address 1
                    // and SAP 2.
                    destinationAddress[0] = (byte)(inputFrame[3] >> 1);
                    destinationSap = (byte)(inputFrame[4] >> 1);
                    // iOffset is the length of the destination field, so the source field starts
                    // at index 3 + iOffset.
                    iOffset = 2;
                }
                else if (iLen < 7)
                {
                    bRet = false;
                }
                else if ((inputFrame[5] & 0x01) == 0x01)
                {
                    bRet = false;
                }
                else if ((inputFrame[6] & 0x01) == 0x01)
                {
                    destinationAddress = new byte[3];
                    destinationAddress[0] = (byte)(inputFrame[3] >> 1);
                    destinationAddress[1] = (byte)(inputFrame[4] >> 1);
                    destinationAddress[2] = (byte)(inputFrame[5] >> 1);
                    destinationSap = (byte)(inputFrame[6] >> 1);
                    iOffset = 4;
                }
                else
                {
                    bRet = false;
                }

                // The source field follows the same rules. On a source failure the destination
                // outputs stay filled while false is returned.
                if (bRet)
                {
                    if (iLen < 5 + iOffset)
                    {
                        bRet = false;
                    }
                    else if ((inputFrame[3 + iOffset] & 0x01) == 0x01)
                    {
                        bRet = false;
                    }
                    else if ((inputFrame[4 + iOffset] & 0x01) == 0x01)
                    {
                        sourceAddress = new byte[1];
                        sourceAddress[0] = (byte)(inputFrame[3 + iOffset] >> 1);
                        sourceSap = (byte)(inputFrame[4 + iOffset] >> 1);
                    }
                    else if (iLen < 7 + iOffset)
                    {
                        bRet = false;
                    }
                    else if ((inputFrame[5 + iOffset] & 0x01) == 0x01)
                    {
                        bRet = false;
                    }
                    else if ((inputFrame[6 + iOffset] & 0x01) == 0x01)
                    {
                        sourceAddress = new byte[3];
                        sourceAddress[0] = (byte)(inputFrame[3 + iOffset] >> 1);
                        sourceAddress[1] = (byte)(inputFrame[4 + iOffset] >> 1);
                        sourceAddress[2] = (byte)(inputFrame[5 + iOffset] >> 1);
                        sourceSap = (byte)(inputFrame[6 + iOffset] >> 1);
                    }
                    else
                    {
                        bRet = false;
                    }
                }
            }
            else
            {
                bRet = false;
            }


            return bRet;
        }

        /// <summary>
        /// This method gets the destination address and SAP details.
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="sap"></param>
        /// <returns></returns>
        public static string GetDestinationAddressBytesDetails(
                byte adr,
                byte sap)
        {
            string bRet;
            HdlcGlobal.FrameContent iContent = GetFrameContent(sap, false);

            bRet = "";

            // adr is the byte as sent, extension bit included. sap is used as given and looked up
            // as non-broadcast.
            int iVal = (int)(adr >> 1);

            bRet = bRet + "\r\ndst adr=" + iVal.ToString() + " hex=" + ExtInt.AsHex(iVal, false, false, false);
            bRet = bRet + "\r\ndst content=" + iContent.ToString();
            bRet = bRet + "\r\ndst sap=" + sap.ToString();

            return bRet;
        }

        /// <summary>
        /// This method gets the source address and SAP details.
        /// </summary>
        /// <param name="adr"></param>
        /// <param name="sap"></param>
        /// <returns></returns>
        public static string GetSourceAddressBytesDetails(
                byte adr,
                byte sap)
        {
            string bRet;
            HdlcGlobal.FrameContent iContent = GetFrameContent(sap, false);

            bRet = "";

            int iVal = (int)(adr >> 1);

			bRet = bRet + "\r\nsrc adr=" + iVal.ToString() + " hex=" + ExtInt.AsHex(iVal, false, false, false);
            bRet = bRet + "\r\nsrc content=" + iContent.ToString();
            bRet = bRet + "\r\nsrc sap=" + sap.ToString();

            return bRet;
        }


        /// <summary>
        /// This method gets the key byte of the given info field parameter.
        /// For example, the Timeslot returns a "30".
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        public static byte GetInfoFieldKeyByte(HdlcGlobal.InfoFieldParameter param)
        {
            byte bRet;

            // Receive and transmit keys differ by one: 0x06/0x05 for info field length and
            // 0x08/0x07 for window size. These are the keys CreateConnectionData writes.
            switch (param)
            {
                case HdlcGlobal.InfoFieldParameter.address:
                    bRet = 0x30 + 0x02;
                    break;
                case HdlcGlobal.InfoFieldParameter.lenInfoFieldReceive:
                    bRet = 0x05 + 1;
                    break;
                case HdlcGlobal.InfoFieldParameter.lenInfoFieldTransmit:
                    bRet = 0x05;
                    break;
                case HdlcGlobal.InfoFieldParameter.okkId:
                    bRet = 0x30 + 0x04;
                    break;
                case HdlcGlobal.InfoFieldParameter.timeslot:
                    bRet = 0x30 + 0x00;
                    break;
                case HdlcGlobal.InfoFieldParameter.windowSizeReceive:
                    bRet = 0x07 + 1;
                    break;
                case HdlcGlobal.InfoFieldParameter.windowSizeTransmit:
                    bRet = 0x07;
                    break;

                // 0 marks an unknown parameter, and TryGetInfoFieldValue returns false for it.
                default:
                    bRet = 0;
                    break;
            }

            return bRet;
        }


        /// <summary>
        /// This method gets all extractable info field data in a readable representation.
        /// For example, for a UI frame the timeslot is returned as " Timeslot=..." string.
        /// </summary>
        /// <param name="controlByte"></param>
        /// <param name="infoField"></param>
        /// <returns></returns>
        public static string GetInfoFieldValues(byte controlByte, byte[] infoField)
        {
            string result;
            result = "";
            if (infoField != null)
            {
                byte[] bNumbers;
                HdlcGlobal.FrameType iFrame = GetFrameType(controlByte);

                // Only UI, I, SNRM and UA frames give any text. Other types and a null info field
                // give an empty string.
                if (iFrame == HdlcGlobal.FrameType.UI)
                {

                    if (TryGetInfoFieldValue(iFrame,
                                             infoField,
                                             HdlcGlobal.InfoFieldParameter.okkId,
                                             out bNumbers))
                    {
                        result = result + " OkkId=" + ExtBytes.AsHex(bNumbers, false);
                    }

                    if (TryGetInfoFieldValue(iFrame,
                                             infoField,
                                             HdlcGlobal.InfoFieldParameter.address,
                                             out bNumbers))
                    {
                        result = result + " Address=" + ExtBytes.AsHex(bNumbers, false);
                    }

                    if (TryGetInfoFieldValue(iFrame,
                                             infoField,
                                             HdlcGlobal.InfoFieldParameter.timeslot,
                                             out bNumbers))
                    {
                        result = result + " Timeslot=" + ExtBytes.AsHex(bNumbers, false);
                    }

                }
                else if (iFrame == HdlcGlobal.FrameType.I)
                {
                    // I-frame data is shown as hex without parsing; one fixed byte pattern gets a
                    // label.
                    result = ExtBytes.AsHex(infoField, false);

                    if (result == "1B1B1B1BB1B1B1B11B1B1B1B0A00DA4F")
                    {
                        result = "smlDummy=" + result;
                    }

                }
                else if ((iFrame == HdlcGlobal.FrameType.SNRM) ||
                         (iFrame == HdlcGlobal.FrameType.UA))
                {
                    // A parameter that cannot be found is left out instead of failing the whole
                    // text.
                    if (TryGetInfoFieldValue(iFrame,
                                             infoField,
                                             HdlcGlobal.InfoFieldParameter.lenInfoFieldReceive,
                                             out bNumbers))
                    {
                        result = result + " LenIfRecv=" + ExtBytes.AsHex(bNumbers, false);
                    }

                    if (TryGetInfoFieldValue(iFrame,
                                             infoField,
                                             HdlcGlobal.InfoFieldParameter.lenInfoFieldTransmit,
                                             out bNumbers))
                    {
                        result = result + " LenIfTransmit=" + ExtBytes.AsHex(bNumbers, false);
                    }

                    if (TryGetInfoFieldValue(iFrame,
                                             infoField,
                                             HdlcGlobal.InfoFieldParameter.windowSizeReceive,
                                             out bNumbers))
                    {
                        result = result + " WinSizeRecv=" + ExtBytes.AsHex(bNumbers, false);
                    }

                    if (TryGetInfoFieldValue(iFrame,
                                             infoField,
                                             HdlcGlobal.InfoFieldParameter.windowSizeTransmit,
                                             out bNumbers))
                    {
                        result = result + " WinSizeTransmit=" + ExtBytes.AsHex(bNumbers, false);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// This method determines whether the given byte with the given key is found in the info field.
        /// </summary>
        /// <param name="frameType">Packed types: SNRM, UA or UI only</param>
        /// <param name="infoField"></param>
        /// <param name="key">Key byte value.</param>
        /// <param name="value">Returns all bytes that were found.</param>
        /// <returns></returns>
        public static bool TryGetInfoFieldValue(
            HdlcGlobal.FrameType frameType,
            byte[] infoField,
            HdlcGlobal.InfoFieldParameter key,
            out byte[] value)
        {
            bool bRet = false;
			bool bCompatible = false;
            value = null;


            if (infoField != null)
            {
                byte bKeyValue = HdlcProtocol.GetInfoFieldKeyByte(key);
                int iLen = infoField.Length;

                // Three bytes is the minimum: two identifier bytes and one length byte. A key of 0
                // marks an unknown parameter and always gives false.
                if ((iLen >= (3)) && (bKeyValue != 0))
                {
                    if ((frameType == HdlcGlobal.FrameType.SNRM) ||
                        (frameType == HdlcGlobal.FrameType.UA))
                    {
                        // SNRM and UA parameters must start with 0x81 0x80, as
                        // CreateConnectionData writes them. UI parameters must start with 0x81
                        // 0xF0, as CreateUIDataForBroadcastAnswerOldFormat writes them. Any other
                        // frame type never matches.
                        bCompatible = (infoField[0] == 0x81 &&
                                       infoField[1] == 0x80);
                    }

                    if (frameType == HdlcGlobal.FrameType.UI)
                    {
                        bCompatible = (infoField[0] == 0x81 &&
                                       infoField[1] == 0xF0);
                    }


                    if (bCompatible)
                    {
                        int iNumber = infoField[2];
                        // The length byte must equal exactly the number of bytes after the three
                        // header bytes. A field with trailing or missing bytes is rejected as a
                        // whole.
                        if ((iNumber + 3) == iLen)
                        {

                            int iNextNumber = 0;
                            // From index 3 on, the first byte equal to the key is taken as the
                            // key, the byte after it as the value length, and that many following
                            // bytes as the value. Example: in 81 80 0E 05 02 00 80 ..., key 0x05
                            // yields 00 80.
                            for (int i = 4; i < iLen; i++)
                            {
                                iNextNumber = infoField[i];
                                if (infoField[i - 1] == bKeyValue)
                                {
                                    // The value must end inside the field; otherwise the scan
                                    // moves on to the next byte equal to the key.
                                    if (iLen > (iNextNumber + i))
                                    {
                                        value = new byte[iNextNumber];

                                        for (int j = 0; j < iNextNumber; j++)
                                        {
                                            value[j] = infoField[i + 1 + j];
                                        }

                                        bRet = true;

                                        break;
                                    } 
                                }
                            }
                        }
                    }
                }
            }

            return bRet;
        }


        /// <summary>
        /// This method creates a complete single HDLC frame.
        /// </summary>
        /// <param name="command">Command type.</param>
        /// <param name="infoData">Information.</param>
        /// <param name="poll">Is the last frame.</param>
        /// <param name="segment">Is a part of a packet.</param>
        /// <param name="numberSend">Number of this frame.</param>
        /// <param name="numberReceive">Number of the frame that this frame can or cannot receive.</param>
        /// <param name="destinationAddress"></param>
        /// <param name="destinationSap"></param>
        /// <param name="sourceAddress"></param>
        /// <param name="sourceSap"></param>
        /// <param name="temp"></param>
        /// <returns></returns>
        public static bool CreateSingleFrame(
            HdlcGlobal.FrameType command,
            byte[] infoData,
            bool poll,
            bool segment,
            byte numberSend,
            byte numberReceive,
            byte[] destinationAddress,
            byte destinationSap,
            byte[] sourceAddress,
            byte sourceSap,
            out byte[] temp)
        {
            // ------------------------------------------
            // ---------------DEFINES--------------------
            // ------------------------------------------
            // START------FORMAT-----DST---SRC----CN---- 
            // 7 bytes:  F MH ML DA DA SA SA C1 C2
            // 9 bytes:  F MH ML DA DA DA D D SA SA SA S C1 C2
            // END-------------------
            // IN BETWEEN INFORMATION
            // 2 bytes:  INFORMATION                  C1 C2                  7
            // ------------------------------------------
            // F  = 01111110 = 0x7E = '~'
            // MH = 10100xxx = 0xA0                      - MH = most significant 3 bits and 5 bits for format, but format > 32 and length < 255; if format > 255, MH + 1; if length > 255, MH + 4
            // ML = xxxxxxxx = 0x07                      - ML = least significant 8 bits of format bitmask
            // DA = xxxxxxx0 =                           - address, at least 7 bits for optional 21 bits; least significant bit is '0' = extension bit'
            // DA = xxxxxxx1 =                           - If the least significant bit is '1', we assume that this address is the last byte
            //                                           - NOTE: This implementation only supports up to 21 bit address; an '0' bit would mean that there would be another byte
            // --
            // D  =                                      - The same for sap/SAP = service-access-point
            // --
            // SA =                                      - source address
            // SA = xxxxxxx1                             - If '1' we have to stop
            // --
            // S  =                                      - source sap
            // --
            // C1 = ?xxxxx01 = 0x03                      - RR Receiver Ready
            // C1 = ?xxxxx11 = 0x13
            // C1 = ?xxxxx11 = 0x63?                     - UI Unnumbered = 0xF0
            // C1 = ?xxxxxxx - I Frame
            // --
            // C1 = ?xxxxxx1 = 0x01.1                    - RR, Receiver ready                                    (3)
            // C1 = ?xxx0001 = 0x11                    - RNR, Receiver not ready                                (3)
            // C1 = 100?0011 = 0x83                      - SNRM, Set Normal Response/Asynchronous Balanced Mode  (7)
            // ------------------------------------------
            // FEC = 2 bytes                             - 
            // 
            // n*2030 bytes                              - up to 2030 bytes
            // 
            // FEC = 4 bytes                             - 
            // ------------------------------------------
            // F  = 01111110 = 0x7E
            // ------------------------------------------

            bool bRet = false;
            temp = null;

            // Both address arrays are required; with either one null, temp stays null and false is
            // returned.
            if ((destinationAddress != null) &&
                (sourceAddress != null))
            {
                int iTotLen = 0;
                int iLenDstAdr = destinationAddress.Length;
                int iLenSrcAdr = sourceAddress.Length;
                int iLenInfoData = 0;

                // A null infoData and an empty one both build a frame without an info field.
                if (infoData != null)
                    iLenInfoData = infoData.Length;


                // Without info there is no frame checksum, so the frame ends with the header
                // checksum and the closing flag. GetFormatType counts the length the same way, so
                // both must change together.
                if (iLenInfoData > 0)
                {
                    // The leading 3 is the opening flag plus the two format bytes, and the first 2
                    // after Control is the header checksum. With 1-byte addresses this gives 11
                    // bytes without info and 13 plus the info length with it. The length later
                    // written into the format field is always this total minus the two flags.
                    iTotLen = 3                      // Flags
                        + iLenDstAdr + 1        // Length of destination address and SAP
                        + iLenSrcAdr + 1        // Length of source address and SAP
                        + 1                     // Control
                        + 2                     // Two CRC checksum bytes
                        + iLenInfoData
                        + 2     /* CRC */
                        + 1;                    // Flag
                }
                else
                {
                    iTotLen = 3                       // Flags
                        + iLenDstAdr + 1      // Length of destination address and SAP
                        + iLenSrcAdr + 1      // Length of source address and SAP
                        + 1                   // Control
                        + 2     /* CRC */
                        + 1;                  // Flag
                }

                // Frame only with control field C1
                // For letters please see description above.
                /*
                 * Allocate final memory.
                 */

                temp = new byte[iTotLen];

                int iOffset = 0;

                // Frame start flags
                temp[iOffset] = 0x7E;

                // Format type
                bRet = GetFormatType(iLenInfoData,
                                     iLenDstAdr,
                                     iLenSrcAdr,
                                     segment,
                                     out temp[iOffset + 1],
                                     out temp[iOffset + 2]);
                // GetFormatType gets the same lengths used for iTotLen, which keeps the format
                // length equal to the array length minus the two flags.
                iOffset = 3;

                /*
                 * Add addresses.
                 */
                for (int i = 0; i < iLenDstAdr; i++)
                {
                    // Each address byte is shifted left to free bit 0 as the extension bit, so
                    // values must fit in 7 bits. GetAddresses reads back only address arrays of
                    // length 1 or 3.
                    temp[iOffset + i] = (byte)(destinationAddress[i] << 1);
                }

                temp[iOffset + iLenDstAdr] = (byte)(destinationSap << 1);
                // Setting bit 0 on the SAP byte ends the address field. Example: SAP 2 goes out as
                // 0x05.
                temp[iOffset + iLenDstAdr] = (byte)(temp[iOffset + iLenDstAdr] + 0x01);

                iOffset = iOffset + iLenDstAdr + 1;

                /*
                 * Add source addresses.
                 */
                for (int i = 0; i < iLenSrcAdr; i++)
                {
                    temp[iOffset + i] = (byte)(sourceAddress[i] << 1);
                }

                temp[iOffset + iLenSrcAdr] = (byte)(sourceSap << 1);
                temp[iOffset + iLenSrcAdr] = (byte)(temp[iOffset + iLenSrcAdr] + 0x01);

                iOffset = iOffset + iLenSrcAdr + 1;

                /*
                 * Add HDLC control byte.
                 */
                // A length that GetFormatType refused keeps the result false.
                bRet = GetControlByte(command,
                                      numberSend,
                                      numberReceive,
                                      poll,
                                      out temp[iOffset]) && bRet;

                /*
                 * Add HDLC checksum.
                 */
                byte[] bHdlcCrc = HdlcChecksum.GetBytes(ref temp, 1, iOffset);

                // The header checksum was taken over temp from index 1 up to the control byte, so
                // the format, address and control bytes had to be in place before that call. Its
                // two bytes follow the control byte in the order returned.
                iOffset = iOffset + 1;
                temp[iOffset] = bHdlcCrc[0];
                iOffset = iOffset + 1;
                temp[iOffset] = bHdlcCrc[1];

                /*
                 * Add Info Data if available.
                 */
                if (iLenInfoData > 0)
                {
                    /*
                     * Add info field data.
                     */
                    for (int i = 0; i < iLenInfoData; i++)
                    {
                        iOffset = iOffset + 1;
                        temp[iOffset] = infoData[i];
                    }

                    /*
                     * Add info field checksum.
                     */
                    byte[] bInfoCRC = HdlcChecksum.GetBytes(ref temp, 1, temp.Length - 4);
                    // The frame checksum covers everything from index 1 through the last info
                    // byte, header checksum included. The last three positions are the two
                    // checksum bytes and the closing flag.
                    temp[temp.Length - 3] = bInfoCRC[0];
                    temp[temp.Length - 2] = bInfoCRC[1];
                }

                /*
                 * Add closing flag.
                 */
                temp[temp.Length - 1] = 0x7E;
            }

            return bRet;
        }

        /// <summary>
        /// This method creates a Broadcast Answer Frame for the device alive frame
        /// in the old format.
        /// </summary>
        /// <param name="okkId"></param>
        /// <param name="dataToSend"></param>
        public static void CreateUIDataForBroadcastAnswerOldFormat(byte[] okkId, out byte[] dataToSend)
        {
            dataToSend = null;

            if (okkId != null)
            {
                int iIdLen = okkId.Length;

                // Layout: 81 F0, then a length byte counting everything after the first three
                // bytes, then key 0x34 with its own length covering the rest. Example: a 4-byte
                // okkId gives 15 bytes with length bytes 12 and 10. TryGetInfoFieldValue for okkId
                // then returns the last 10 bytes. okkId may be at most 247 bytes so that 8 plus
                // its length fits in a byte.
                dataToSend = new byte[11 + iIdLen];
                dataToSend[0] = 0x81;
                dataToSend[1] = 0xF0;
                dataToSend[2] = (byte)(8 + iIdLen);        /* length */
                dataToSend[3] = 0x30 + 0x04;              /* okkID */
                dataToSend[4] = (byte)(6 + iIdLen);
                dataToSend[5] = 0x01;
                dataToSend[6] = (byte)'F';                /* FRO string +0 */
                dataToSend[7] = (byte)'R';
                dataToSend[8] = (byte)'O';
                dataToSend[9] = 0;
                dataToSend[10] = 0x01;
                for (int i = 0; i < iIdLen; i++)
                {
                    dataToSend[11 + i] = okkId[i];
                }
            }
        }


        /// <summary>
        /// This method creates a Broadcast Answer Frame for the device alive frame
        /// in the new format.
        /// </summary>
        /// <param name="okkId"></param>
        /// <param name="meterId"></param>
        /// <param name="hdlcAddress"></param>
        /// <param name="dataToSend"></param>
        public static void CreateUIDataForBroadcastAnswerNewFormat(byte[] okkId, 
                                                                   byte[] meterId, 
                                                                   byte[] hdlcAddress,
                                                                   out byte[] dataToSend)
        {
           dataToSend = null;

           if (okkId != null)
           {
                // meterId and hdlcAddress must not be null; only okkId is checked. If either ID is
                // longer than 14 bytes or hdlcAddress is empty, dataToSend stays null.
                if ((hdlcAddress.Length != 0) && 
                    (okkId.Length <= 14) && 
                    (meterId.Length <= 14))
                {
                    /*
                     * 1 + 1 + 14 + 14 + 1 + 1 = 32
                     */
                    dataToSend = new byte[32];

                    int iPointer = 0;
                    // Only the first byte of hdlcAddress is used.
                    dataToSend[iPointer++] = hdlcAddress[0];
                    dataToSend[iPointer++] = 0;

                    // Each ID is right-aligned in a 14-byte slot with leading zeros. Example: a
                    // 10-byte okkId fills indexes 6..15, after zeros at 2..5.
                    int iZero = 14 - okkId.Length;
                    while (iZero > 0)
                    {
                        dataToSend[iPointer++] = 0;
                        iZero--;
                    }
                    for (int i = 0; i < okkId.Length; i++)
                    {
                        dataToSend[iPointer++] = okkId[i];
                    }

                    iZero = 14 - meterId.Length;
                    while (iZero > 0)
                    {
                        dataToSend[iPointer++] = 0;
                        iZero--;
                    }
                    for (int i = 0; i < meterId.Length; i++)
                    {
                        dataToSend[iPointer++] = meterId[i];
                    }

                    dataToSend[iPointer++] = 0;
                    dataToSend[iPointer] = 0;

                }
            }
        }


        /// <summary>
        /// This method creates the info field
        /// that make nego the window size.
        /// </summary>
        /// <param name="windowSize"></param>
        /// <param name="numberInfoFieldBytes"></param>
        /// <param name="dataToSend"></param>
        public static void CreateConnectionData(
            byte windowSize,
            int numberInfoFieldBytes,
            out byte[] dataToSend)
        {
            dataToSend = new byte[17];
            int iOffset = 0;

            /*
             * 17 bytes
             */
            dataToSend[iOffset] = 0x81;
            iOffset++;
            dataToSend[iOffset] = 0x80;
            iOffset++;
            // 14 counts the bytes after this one: four parameters of 4, 4, 3 and 3 bytes.
            dataToSend[iOffset] = 14;     /* length */
            iOffset++;
            dataToSend[iOffset] = 0x05;
            iOffset++;
            dataToSend[iOffset] = 0x02;
            iOffset++;

            // The info field length goes out high byte first and must be in 0..65535. Example:
            // 2030 gives 07 EE.
            byte hi = (byte)(numberInfoFieldBytes / 256);
            byte lw = (byte)(numberInfoFieldBytes % 256);

            dataToSend[iOffset] = hi;              /* info */
            iOffset++;
            dataToSend[iOffset] = lw;              /* num */
            iOffset++;
            // Keys 0x05 and 0x06 carry the same length, and 0x07 and 0x08 the same window size, so
            // both directions get identical values.
            dataToSend[iOffset] = 0x06;
            iOffset++;
            dataToSend[iOffset] = 0x02;
            iOffset++;
            dataToSend[iOffset] = hi;              /* info */
            iOffset++;
            dataToSend[iOffset] = lw;              /* num */
            iOffset++;
            dataToSend[iOffset] = 0x07;
            iOffset++;
            dataToSend[iOffset] = 0x01;
            iOffset++;
            dataToSend[iOffset] = windowSize;           /* window */
            iOffset++;
            dataToSend[iOffset] = 0x08;
            iOffset++;
            dataToSend[iOffset] = 0x01;
            iOffset++;
            dataToSend[iOffset] = windowSize;           /* window */
        }

        /// <summary>
        /// This method creates an I-Frame.
        /// </summary>
        /// <param name="bData">Data to be added in the info field.</param>
        /// <param name="numSend">Number of frame.</param>
        /// <param name="numRecv">Number of frame that the counter part could receive.</param>
        /// <param name="targetDev"></param>
        /// <param name="sourceDev"></param>
        /// <returns></returns>
        public static byte[] CreateIFrame(
            byte[] bData,
            byte numSend,
            byte numRecv,
            Device targetDev, 
            Device sourceDev)
        {
            // sourceDev must not be null, since only targetDev is checked. The frame is built with
            // poll set and without segmentation.
            if (targetDev == null)
                return null;
            else
            {
                byte[] bRet;
                CreateSingleFrame(HdlcGlobal.FrameType.I,
                                  bData,
                                  true,
                                  false,
                                  numSend,
                                  numRecv,
                                  targetDev.Address,
                                  targetDev.Sap,
                                  sourceDev.Address,
                                  sourceDev.Sap,
                                  out bRet);
                return bRet;
            }
        }

        /// <summary>
        /// This method creates a broadcast unnumbered frame with info data
        /// (to find devices).
        /// </summary>
        /// <param name="bBroadcastData">Broadcast data.</param>
        /// <param name="sourceDev"></param>
        /// <returns></returns>
        public static byte[] CreateUIAliveFrame(
                        byte[] bBroadcastData, 
                        Device sourceDev)
        {
            if (sourceDev == null)
                return null;
            else
            {
                byte[] bRet;
                // The destination address 0x7F goes out as 0xFE. Both SAPs are forced to 2
                // regardless of sourceDev.Sap. CreateUIFrame differs only in using SAP 1.
                CreateSingleFrame(HdlcGlobal.FrameType.UI, 
                                  bBroadcastData,
                                  true, 
                                  false, 
                                  0, 
                                  0,
                                  new byte[] { 0x7F }, 
                                  0x02,
                                  sourceDev.Address, 
                                  0x02,
                                  out bRet);
                return bRet;
            }
        }

        /// <summary>
        /// This method creates a broadcast unnumbered frame with info data
        /// (to find devices).
        /// </summary>
        /// <param name="bBroadcastData">Broadcast data.</param>
        /// <param name="sourceDev"></param>
        /// <returns></returns>
        public static byte[] CreateUIFrame(
            byte[] bBroadcastData, 
            Device sourceDev)
        {
            if (sourceDev == null)
                return null;
            else
            {
                byte[] bRet;
                // This is the same as CreateUIAliveFrame but with SAP 1 at both ends.
                CreateSingleFrame(HdlcGlobal.FrameType.UI,
                                  bBroadcastData,
                                  true,
                                  false,
                                  0,
                                  0,
                                  new byte[] { 0x7F },
                                  0x01,
                                  sourceDev.Address,
                                  0x01,
                                  out bRet);
                return bRet;
            }
        }

        /// <summary>
        /// This method creates an SNRM frame (HDLC Protocol).
        /// </summary>
        /// <param name="targetDev"></param>
        /// <param name="sourceDev"></param>
        /// <returns></returns>
        public static byte[] CreateSNRMFrame(
                        Device targetDev, 
                        Device sourceDev)
        {
            if (targetDev == null)
                return null;
            else
            {
                byte[] bRet;
                // SNRM is sent here without an info field, so the frame has no frame checksum.
                // With poll set, its control byte is 0x93.
                CreateSingleFrame(HdlcGlobal.FrameType.SNRM, 
                                  null,
                                  true, 
                                  false, 
                                  0, 
                                  0, 
                                  targetDev.Address,
                                  targetDev.Sap, 
                                  sourceDev.Address, 
                                  sourceDev.Sap, 
                                  out bRet);
                return bRet;
            }
        }

        /// <summary>
        /// This method creates an RR frame (HDLC Protocol).
        /// </summary>
        /// <param name="numSend"></param>
        /// <param name="numRecv"></param>
        /// <param name="targetDev"></param>
        /// <param name="sourceDev"></param>
        /// <returns></returns>
        public static byte[] CreateRRFrame(
                byte numSend, 
                byte numRecv,
                Device targetDev, 
                Device sourceDev)
        {
            if (targetDev == null)
                return null;
            else
            {
                byte[] bRet;
                // numSend is passed on, but the RR control byte holds only N(R). Example: numRecv
                // 1 gives 0x31.
                CreateSingleFrame(HdlcGlobal.FrameType.RR, 
                                  null,
                                  true, 
                                  false, 
                                  numSend, 
                                  numRecv,
                                  targetDev.Address, 
                                  targetDev.Sap, 
                                  sourceDev.Address, 
                                  sourceDev.Sap, 
                                  out bRet);
                return bRet;
            }
        }

        #region ESCAPE

        /// <summary>
        /// This method adds stuffing characters, if necessary.
        /// </summary>
        /// <param name="inputFrame"></param>
        /// <param name="inputFrameHasFlags"></param>
        /// <param name="outputFrameWithFlags"></param>
        /// <param name="outputFrame"></param>
        /// <returns></returns>
        public static bool ApplyEscapeSequence(
            byte[] inputFrame,
            bool inputFrameHasFlags,
            bool outputFrameWithFlags,
            out byte[] outputFrame)
        {
            bool bRet = true;
            int iInputFrameLen;

            if (inputFrame != null)
                iInputFrameLen = inputFrame.Length;
            else
                iInputFrameLen = 0;

            int iIndex = 0;
            int iOutputIndex = 0;

            if (inputFrameHasFlags)
            {
                // With flags present, the first and last bytes are skipped without checking that
                // they are 0x7E. 11 and 9 are the sizes of the smallest frame CreateSingleFrame
                // builds, with and without flags.
                if (iInputFrameLen >= 11)
                {
                    iInputFrameLen--;
                    iIndex++;
                }
                else
                {
                    bRet = false;
                }
            }
            else
            {
                if (iInputFrameLen < 9)
                {
                    bRet = false;
                }
            }



            // Each escaped byte takes two output bytes, and the array is trimmed to the written
            // length at the end.
            if (bRet)
            {
                /*
                 * Allocate 100% more memory at first.
                 */
                outputFrame = new byte[iInputFrameLen * 2];

                if (outputFrameWithFlags)
                {
                    outputFrame[iOutputIndex] = 0x7E;
                    iOutputIndex++;
                }

                while (bRet && iIndex < iInputFrameLen)
                {
                    switch (inputFrame[iIndex])
                    {
                        // 0x7D and 0x7E are sent as 0x7D followed by the byte with bit 5 cleared.
                        // Example: 01 7E 02 becomes 01 7D 5E 02.
                        case (0x7D):
                            /* ESC */
                            outputFrame[iOutputIndex] = 0x7D;
                            iOutputIndex++;
                            outputFrame[iOutputIndex] = 0x5D;
                            iOutputIndex++;
                            break;

                        case (0x7E):
                            /* HDLC flag */
                            outputFrame[iOutputIndex] = 0x7D;
                            iOutputIndex++;
                            outputFrame[iOutputIndex] = 0x5E;
                            iOutputIndex++;
                            break;

                        default:
                            outputFrame[iOutputIndex] = inputFrame[iIndex];
                            iOutputIndex++;
                            break;
                    }
                    iIndex++;
                }

                if (outputFrameWithFlags)
                {
                    outputFrame[iOutputIndex] = 0x7E;
                    iOutputIndex++;
                }
                
                Array.Resize(ref outputFrame, iOutputIndex);
            }
            else
            {
                // On failure the input array itself is handed back, not a new one.
                outputFrame = inputFrame;
            }

            return bRet;
        }


        /// <summary>
        /// This method removes stuffing characters based on an input frame
        /// that could have escape sequences.
        /// </summary>
        /// <param name="inputFrame"></param>
        /// <param name="inputFrameHasFlags"></param>
        /// <param name="outputFrameWithFlags"></param>
        /// <param name="outputFrame"></param>
        /// <returns></returns>
        public static bool RemoveEscapeSequence(
            byte[] inputFrame,
            bool inputFrameHasFlags,
            bool outputFrameWithFlags,
            out byte[] outputFrame)
        {
            bool bRet = true;
            int iInputFrameLen;

            if (inputFrame != null)
                iInputFrameLen = inputFrame.Length;
            else
                iInputFrameLen = 0;

            int iIndex = 0;
            int iOutputIndex = 0;

            if (inputFrameHasFlags)
            {
                if (iInputFrameLen >= 11)
                {
                    iInputFrameLen--;
                    iIndex++;
                    // Unlike ApplyEscapeSequence, this checks both flag bytes.
                    if ((inputFrame[0] != 0x7E) || (inputFrame[iInputFrameLen] != 0x7E))
                    {
                        bRet = false;
                    }
                }
                else
                {
                    bRet = false;
                }
            }
            else
            {
                if (iInputFrameLen < 9)
                {
                    bRet = false;
                }
            }



            if (bRet)
            {
                // Removing escapes never makes the data longer, so the input length plus two flag
                // bytes is enough.
                outputFrame = new byte[iInputFrameLen + 2];

                if (outputFrameWithFlags)
                {
                    outputFrame[iOutputIndex] = 0x7E;
                    iOutputIndex++;
                }

                while (bRet && iIndex < iInputFrameLen)
                {
                    switch (inputFrame[iIndex])
                    {
                        case (0x7D):
                            if ((iIndex + 1) < iInputFrameLen)
                            {
                                switch (inputFrame[iIndex + 1])
                                {
                                    case 0x5D:
                                        outputFrame[iOutputIndex] = 0x7D;
                                        iOutputIndex++;
                                        iIndex += 2;
                                        break;
                                    case 0x5E:
                                        outputFrame[iOutputIndex] = 0x7E;
                                        iOutputIndex++;
                                        iIndex += 2;
                                        break;
                                    // Any partner byte other than 0x5D or 0x5E is rejected.
                                    default:
                                        bRet = false;
                                        break;
                                }
                            }
                            else
                            {
                                bRet = false;
                            }
                            break;
                        // A raw 0x7E inside the data cannot occur after stuffing, so it stops the
                        // loop with false.
                        case (0x7E):
                            bRet = false;
                            break;
                        default:
                            outputFrame[iOutputIndex] = inputFrame[iIndex];
                            iOutputIndex++;
                            iIndex++;
                            break;
                    }
                }

                // When the loop stopped on bad input, the partial result is still given flags if
                // requested, trimmed and returned with false.
                if (outputFrameWithFlags)
                {
                    outputFrame[iOutputIndex] = 0x7E;
                    iOutputIndex++;
                }
                
                Array.Resize(ref outputFrame, iOutputIndex);
            }
            else
            {
                outputFrame = inputFrame;
            }

            return bRet;
        }


        /// <summary>
        /// This method removes all escape bytes.
        /// Hopefully we are fast.
        /// </summary>
        /// <param name="bInput"></param>
        /// <returns></returns>
        public static string RemoveEscapeQuick(byte[] bInput)
        {
            // This works on the hex text, not on bytes. The result is a string, and flag bytes
            // stay in it. The pairs are replaced while the "-" still marks the byte boundaries,
            // and 7D-5E first, so that a 7D made from 7D-5D is not paired with a following 5E.
            string sRet = ExtBytes.AsHex(bInput, false);
            sRet = sRet.Replace("7D-5E", "7E");
            sRet = sRet.Replace("7D-5D", "7D");
            sRet = sRet.Replace("-", "");
            return sRet;
        }

        #endregion
    }

}
