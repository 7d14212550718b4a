/*
 * Represents one HDLC frame, either built from parameters for sending or parsed from received
 * bytes. The parameter constructor gets the format and control bytes from HdlcProtocol and stores
 * everything else. ToFrame later rebuilds the complete frame from those stored properties and can
 * escape it. FromFrame, also reached through the byte-array constructor, resets every property and
 * then reads the bytes in order: format field, addresses, control byte, header check, information
 * field and frame check. Any failed step sets Valid false. When the information field is a
 * parameter group, its entries go into a private map read through TryGetInfoFieldValue, and
 * address entries go into AddressList.
 */
using System.Collections.Generic;

namespace ObdeVik
{
    public class HdlcObject
    {
        /// <summary>
        /// Set only by FromFrame, and true when the header check bytes match the header.
        /// </summary>
        public bool HcsValid { get; private set; }
        /// <summary>
        /// Stays false for a parsed frame without an information field, because no frame check
        /// bytes are read then.
        /// </summary>
        public bool FcsValid { get; private set; }
        /// <summary>
        /// Two format bytes. As parsed, the first holds the format-type bits, the segmentation bit
        /// 0x08 and the three high bits of the frame length.
        /// </summary>
        public byte[] FormatField { get; private set; }
        public byte[] DestinationAddress { get; private set; }
        public byte DestinationSap { get; private set; }
        public byte[] SourceAddress { get; private set; }
        public byte SourceSap { get; private set; }
        public byte ControlByte { get; private set; }
        public byte[] HcsBytes { get; private set; }
        public byte[] InfoField { get; private set; }
        public byte[] FcsBytes { get; private set; }
        public byte NumberReceive { get; private set; }
        public byte NumberSend { get; private set; }
        public bool PFBit { get; private set; }
        public bool SegmentationBit { get; private set; }
        public HdlcGlobal.FrameType FrameType { get; private set; }
        /// <summary>
        /// Filled from the 0x32 entries of a parsed parameter group, in the order they appear; null
        /// when there were none.
        /// </summary>
        public List<byte[]> AddressList { get; private set; }
        /// <summary>
        /// Result of the last constructor, FromFrame or ToFrame call, each of which overwrites it.
        /// </summary>
        public bool Valid { get; private set; }
        public bool UseEscaping { get; private set; }


        /// <summary>
        /// Parameter values keyed by name. Only FromFrame builds this map, from an information
        /// field laid out as a parameter group; otherwise it is null.
        /// </summary>
        private Dictionary<string, byte[]> m_keyValueMap;


        /// <summary>
        /// Builds an outgoing frame. If either address is null the body is skipped, so all
        /// properties keep their defaults and Valid stays false. Checksums, AddressList and the
        /// parameter map stay empty here, and Valid reflects only whether HdlcProtocol accepted the
        /// format and control inputs.
        /// </summary>
        public HdlcObject(HdlcGlobal.FrameType type, byte[] dataToSend, bool poll, bool segment, byte numberSend, byte numberReceive, byte[] destinationAddress, byte destinationSap, byte[] sourceAddress, byte sourceSap, bool useEscaping)
        {
            if (destinationAddress != null && sourceAddress != null)
            {
                bool formatOK = false;
                bool controlOK = false;

                FrameType = type;
                FormatField = null;

                int dataLen = 0;
                if (dataToSend != null)
                {
                    dataLen = dataToSend.Length;
                    InfoField = dataToSend;
                }
                else
                {
                    InfoField = null;
                }

                byte b1 = 0;
                byte b2 = 0;
                SegmentationBit = segment;
                // The format bytes depend on the payload length, both address lengths and
                // segmentation. A null payload counts as length zero.
                formatOK = HdlcProtocol.GetFormatType(dataLen, destinationAddress.Length, sourceAddress.Length, segment, out b1, out b2);
                FormatField = new byte[] { b1, b2 };

                DestinationAddress = destinationAddress;
                DestinationSap = destinationSap;
                SourceAddress = sourceAddress;
                SourceSap = sourceSap;

                ControlByte = 0;
                NumberReceive = numberReceive;
                NumberSend = numberSend;
                PFBit = poll;
                byte b3;
                // The control byte is derived from the frame type, both sequence numbers and the
                // poll flag, and its success flag feeds Valid.
                controlOK = HdlcProtocol.GetControlByte(type, NumberSend, NumberReceive, poll, out b3);
                ControlByte = b3;

                HcsBytes = null;
                HcsValid = false;

                FcsBytes = null;
                FcsValid = false;

                AddressList = null;
                m_keyValueMap = null;

                Valid = formatOK && controlOK;
                UseEscaping = useEscaping;
            }
        }

        /// <summary>
        /// Parses a received frame. See FromFrame for the steps and for the state left after a
        /// failure.
        /// </summary>
        public HdlcObject(byte[] inputFrame)
        {
            FromFrame(inputFrame);
        }

        /// <summary>
        /// Creates an empty NOCOMMAND frame that counts as valid. UseEscaping keeps its default of
        /// false.
        /// </summary>
        public HdlcObject()
        {
            FormatField = null;
            DestinationAddress = null;
            DestinationSap = 0;
            SourceAddress = null;
            SourceSap = 0;
            AddressList = null;
            ControlByte = 0;
            FcsBytes = null;
            FcsValid = false;
            FrameType = HdlcGlobal.FrameType.NOCOMMAND;
            HcsBytes = null;
            HcsValid = false;
            InfoField = null;
            m_keyValueMap = null;
            NumberReceive = 0;
            NumberSend = 0;
            PFBit = false;
            SegmentationBit = false;
            Valid = true;
        }

        /// <summary>
        /// Returns false with a null value whenever the last parse found no parameter group, which
        /// includes every object built for sending.
        /// </summary>
        public bool TryGetInfoFieldValue(string key, out byte[] value)
        {
            if (m_keyValueMap != null)
            {
                return m_keyValueMap.TryGetValue(key, out value);
            }
            else
            {
                value = null;
            }
            return false;
        }

        /// <summary>
        /// Maps the enum to the key names FromFrame stores. Unlisted values fall back to
        /// "undefined", the shared key for unrecognised parameter ids, so they yield the last such
        /// value parsed. Address entries are kept in AddressList rather than in the map.
        /// </summary>
        public bool TryGetInfoFieldValue(HdlcGlobal.InfoFieldParameter ifp, out byte[] value)
        {
            string name = "";
            switch (ifp)
            {
                case HdlcGlobal.InfoFieldParameter.address:
                    name = "address";
                    break;
                case HdlcGlobal.InfoFieldParameter.lenInfoFieldReceive:
                    name = "lenInfoFieldReceive";
                    break;
                case HdlcGlobal.InfoFieldParameter.lenInfoFieldTransmit:
                    name = "lenInfoFieldTransmit";
                    break;
                case HdlcGlobal.InfoFieldParameter.okkId:
                    name = "okkId";
                    break;
                case HdlcGlobal.InfoFieldParameter.timeslot:
                    name = "timeslot";
                    break;
                case HdlcGlobal.InfoFieldParameter.windowSizeReceive:
                    name = "windowSizeReceive";
                    break;
                case HdlcGlobal.InfoFieldParameter.windowSizeTransmit:
                    name = "windowSizeTransmit";
                    break;
                default:
                    name = "undefined";
                    break;
            }
            return TryGetInfoFieldValue(name, out value);
        }

        /// <summary>
        /// True only for a UI frame whose first destination address byte is 0x7F and whose
        /// destination SAP is 1. Other frame types never count as broadcast.
        /// </summary>
        public bool IsBroadcast()
        {
            bool broadcast = false;
            if (FrameType == HdlcGlobal.FrameType.UI)
            {
                if (DestinationAddress[0] == 0x7F && DestinationSap == 1)
                {
                    broadcast = true;
                }
            }
            return broadcast;
        }


        /// <summary>
        /// Rebuilds the frame from the current property values instead of reusing FormatField or
        /// ControlByte, and overwrites Valid with the build result. Returns null when the build
        /// fails. Otherwise it returns the raw frame, or an escaped copy when UseEscaping is set.
        /// </summary>
        public byte[] ToFrame()
        {
            byte[] frame;
            byte[] escapedFrame = null;

            Valid = HdlcProtocol.CreateSingleFrame(FrameType,
                InfoField,
                PFBit,
                SegmentationBit,
                NumberSend,
                NumberReceive,
                DestinationAddress,
                DestinationSap,
                SourceAddress,
                SourceSap,
                out frame);
            if (Valid)
            {
                if (UseEscaping)
                {
                    HdlcProtocol.ApplyEscapeSequence(frame, true, true, out escapedFrame);
                }
                else
                {
                    escapedFrame = frame;
                }
            }
            return escapedFrame;
        }

        /// <summary>
        /// Resets every property except UseEscaping, so nothing from an earlier frame survives,
        /// then parses step by step. A failed check sets Valid false and leaves the later
        /// properties at their reset values. The byte at index 0 and the last byte fall outside the
        /// declared length.
        /// </summary>
        public void FromFrame(byte[] inputFrame)
        {
            FormatField = null;
            DestinationAddress = null;
            DestinationSap = 0;
            SourceAddress = null;
            SourceSap = 0;
            AddressList = null;
            ControlByte = 0;
            FcsBytes = null;
            FcsValid = false;
            FrameType = HdlcGlobal.FrameType.NOCOMMAND;
            HcsBytes = null;
            HcsValid = false;
            InfoField = null;
            m_keyValueMap = null;
            NumberReceive = 0;
            NumberSend = 0;
            PFBit = false;
            SegmentationBit = false;
            Valid = true;

            if (inputFrame != null)
            {
                // Eleven bytes is the shortest input accepted before any field is read. Shorter
                // input, like null input, leaves Valid false.
                if (inputFrame.Length >= 11)
                {
                    FormatField = new byte[2];
                    FormatField[0] = inputFrame[1];
                    FormatField[1] = inputFrame[2];
                    // The first format byte must contain the 0xA0 bits. A mismatch is remembered,
                    // but parsing continues so the other fields are still filled.
                    if ((FormatField[0] & 0xA0) != 0xA0) Valid = false;

                    if ((FormatField[0] & 8) == 8) SegmentationBit = true;

                    // The length uses 11 bits, with the low three bits of the first format byte as
                    // the high part. For example, format bytes 0xA0 0x19 give 0*256+25 = 25, so
                    // the input must be 27 bytes long.
                    byte lenHigh = (byte)(FormatField[0] & 7);
                    int frameLen = FormatField[1] + (lenHigh * 256);
                    if (frameLen <= 2047)
                    {
                        if (frameLen == inputFrame.Length - 2)
                        {
                            byte[] dstAdr;
                            byte dstSap;
                            byte[] srcAdr;
                            byte srcSap;
                            // A frame that already failed the format-type check stays invalid.
                            Valid = HdlcProtocol.GetAddresses(inputFrame, out dstAdr, out dstSap, out srcAdr, out srcSap) && Valid;

                            DestinationAddress = dstAdr;
                            DestinationSap = dstSap;
                            SourceAddress = srcAdr;
                            SourceSap = srcSap;

                            // Parsing goes on only if both addresses were decoded, the format
                            // check passed, and the input reaches past the control byte and its
                            // two header check bytes.
                            if (Valid && DestinationAddress != null && SourceAddress != null
                                && 3 + DestinationAddress.Length + 1 + SourceAddress.Length + 1 + 2 < inputFrame.Length)
                            {
                                // Each address is followed by its SAP byte. For example, one-byte
                                // destination and source addresses give 3+1+1+1+1 = 7, which puts
                                // the control byte at index 7 and the header check at indexes 8
                                // and 9.
                                int ctrlIdx = 3 + DestinationAddress.Length + 1 + SourceAddress.Length + 1;

                                ControlByte = inputFrame[ctrlIdx];
                                FrameType = HdlcProtocol.GetFrameType(ControlByte);
                                byte sn;
                                byte rn;
                                HdlcProtocol.GetSendReceiveNumber(ControlByte, out sn, out rn);
                                NumberReceive = rn;
                                NumberSend = sn;

                                // The poll/final flag is bit 4 (0x10) of the control byte.
                                if ((ControlByte & 0x10) == 0x10) PFBit = true;

                                HcsBytes = new byte[2];
                                HcsBytes[0] = inputFrame[ctrlIdx + 1];
                                HcsBytes[1] = inputFrame[ctrlIdx + 2];
                                // The header check runs from index 1 through the control byte, and
                                // its result replaces Valid.
                                HcsValid = HdlcChecksum.Verify(ref inputFrame, 1, ctrlIdx, HcsBytes);
                                Valid = HcsValid;
                                if (Valid)
                                {
                                    int idxInfoStart = ctrlIdx + 3;
                                    // The information field ends just before the two frame check
                                    // bytes and the final byte. With the control byte at 7 in an
                                    // 11-byte input, the start is 10 and the end is 8, so there is
                                    // no information field. No frame check is read, and Valid
                                    // stays the header check result.
                                    int idxInfoEnd = inputFrame.Length - 3;

                                    if ((idxInfoEnd - idxInfoStart) > 0)
                                    {
                                        InfoField = new byte[idxInfoEnd - idxInfoStart];
                                        int idxWrite = 0;
                                        for (int i = idxInfoStart; i < idxInfoEnd; i++)
                                        {
                                            InfoField[idxWrite] = inputFrame[i];
                                            idxWrite++;
                                        }
                                        // Only an information field that starts with 0x81 0xF0,
                                        // and whose third byte equals the count of remaining
                                        // bytes, is parsed as parameters. Any other content stays
                                        // raw in InfoField.
                                        if (idxWrite >= 3)
                                        {
                                            if (InfoField[0] == 0x81 && InfoField[1] == 0xf0)
                                            {
                                                int lenInfoField = InfoField[2];
                                                if (lenInfoField + 3 == InfoField.Length)
                                                {
                                                    // Each parameter is an id byte, a length byte and
                                                    // that many value bytes. For example, 81 F0 06 05 01
                                                    // 80 06 01 80 stores lenInfoFieldTransmit and
                                                    // lenInfoFieldReceive, each as the single byte 0x80,
                                                    // and the loop ends when the index reaches 9.
                                                    m_keyValueMap = new Dictionary<string, byte[]>();
                                                    // A group of length zero holds no parameter.
                                                    bool cont = InfoField.Length > 3;
                                                    idxWrite = 3;
                                                    int len = 0;
                                                    while (cont)
                                                    {
                                                        string value = "";
                                                        switch(InfoField[idxWrite])
                                                        {
                                                            case 0x05:
                                                                value = "lenInfoFieldTransmit";
                                                                break;
                                                            case 0x06:
                                                                value = "lenInfoFieldReceive";
                                                                break;
                                                            case 0x07:
                                                                value = "windowSizeTransmit";
                                                                break;
                                                            case 0x08:
                                                                value = "windowSizeReceive";
                                                                break;
                                                            case 0x30:
                                                                value = "timeslot";
                                                                break;
                                                            case 0x32:
                                                                // Address entries go to AddressList, so several can
                                                                // be kept. The value stays empty here, which skips
                                                                // the generic read below.
                                                                if (AddressList == null) AddressList = new List<byte[]>();
                                                                idxWrite++;
                                                                if (InfoField.Length > idxWrite)
                                                                {
                                                                    len = InfoField[idxWrite];
                                                                    // The last value byte sits at idxWrite + len, so the
                                                                    // array must be longer than that. A truncated entry
                                                                    // ends the loop, and earlier entries are kept.
                                                                    if (InfoField.Length > (idxWrite + len))
                                                                    {
                                                                        byte[] adrField = new byte[len];
                                                                        for (int k = 0; k < len; k++)
                                                                        {
                                                                            idxWrite++;
                                                                            adrField[k] = InfoField[idxWrite];
                                                                        }
                                                                        AddressList.Add(adrField);
                                                                        idxWrite++;
                                                                    }
                                                                    else
                                                                    {
                                                                        cont = false;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    cont = false;
                                                                }
                                                                break;
                                                            case 0x34:
                                                                value = "okkId";
                                                                break;
                                                            default:
                                                                // All unrecognised ids share this key, so a later
                                                                // one overwrites an earlier one.
                                                                value = "undefined";
                                                                break;
                                                        }


                                                        if (!string.IsNullOrEmpty(value))
                                                        {
                                                            idxWrite++;
                                                            if (InfoField.Length > idxWrite)
                                                            {
                                                                len = InfoField[idxWrite];
                                                                // A value that runs past the end stops parsing, but
                                                                // entries already stored remain in the map.
                                                                if (InfoField.Length > idxWrite + len)
                                                                {
                                                                    byte[] fieldValue = new byte[len];
                                                                    for (int k = 0; k < len; k++)
                                                                    {
                                                                        idxWrite++;
                                                                        fieldValue[k] = InfoField[idxWrite];
                                                                    }
                                                                    idxWrite++;
                                                                    // A repeated id overwrites its earlier value.
                                                                    m_keyValueMap[value] = fieldValue;
                                                                }
                                                                else
                                                                {
                                                                    cont = false;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                cont = false;
                                                            }
                                                        }

                                                        // Ends the loop once the index reaches the end of
                                                        // the information field.
                                                        if (InfoField.Length <= idxWrite) cont = false;
                                                    }
                                                }
                                            }
                                        }

                                        // The frame check is read whenever an information field
                                        // exists, whether or not it held a parameter group.
                                        FcsBytes = new byte[2];
                                        FcsBytes[0] = inputFrame[inputFrame.Length - 3];
                                        FcsBytes[1] = inputFrame[inputFrame.Length - 2];
                                        // The frame check covers index 1 through the last
                                        // information byte, and its result alone decides Valid.
                                        FcsValid = HdlcChecksum.Verify(ref inputFrame, 1, inputFrame.Length - 4, FcsBytes);
                                        Valid = FcsValid;
                                    }
                                }
                                else
                                {
                                    // Reached when the header check fails. InfoField and FcsBytes
                                    // stay null.
                                    Valid = false;
                                }
                            }
                            else
                            {
                                // Reached when address decoding or the format check failed, or
                                // when the input ends before the header check bytes.
                                Valid = false;
                            }
                        }
                        else
                        {
                            // The declared length must equal the input length minus the two outer
                            // bytes.
                            Valid = false;
                        }
                    }
                    else
                    {
                        Valid = false;
                    }
                }
                else
                {
                    // Input shorter than 11 bytes.
                    Valid = false;
                }
            }
            else
            {
                // Null input leaves only the reset values.
                Valid = false;
            }
        }
    }
}
