using System;

namespace ObdeVik
{
    /// <summary>
    /// Shared HDLC constants. Transmission's receive path uses FLAGBYTE, ESCAPEBYTE and both
    /// replacement bytes.
    /// </summary>
    public static class HdlcGlobal
    {
        #region Members

        //frame definitions
        public const int LENGTH_MIN_FRAME = 11;
        /// <summary>
        /// 2047 is 0x7FF, the largest 11-bit value.
        /// </summary>
        public const int LENGTH_MAX_FRAME = 2047;
        public const int LENGTH_DEFAULT_INFOFIELD = 128;
        /// <summary>
        /// 17 below LENGTH_MAX_FRAME.
        /// </summary>
        public const int LENGTH_MAX_INFOFIELD = 2030;
        public const int LENGTH_DEFAULT_WINDOWSIZE = 1;
        public const int LENGTH_SNRM_INFOFIELD = 17;
        public const int NUM_DEVICES = 32;
        #endregion


        #region Special Defintions
        public const byte FLAGBYTE = 0x7E;  //delimiter 7E
        /// <summary>
        /// Inside a frame 7E is sent as 7D 5E and 7D as 7D 5D. Each replacement is the original XOR
        /// 0x20, e.g. 0x7E ^ 0x20 = 0x5E.
        /// </summary>
        public const byte REPLACEBYTE_FOR_7E = 0x5E;
        public const byte ESCAPEBYTE = 0x7D;
        public const byte REPLACEBYTE_FOR_7D = 0x5D;
        public const byte FRAME_FORMAT_HIBYTE = 0xA0;
        /// <summary>
        /// Differs from FRAME_FORMAT_HIBYTE only in bit 0x08.
        /// </summary>
        public const byte FRAME_FORMAT_HIBYTE_WITH_SEGMENTATION = 0xA8;
        /// <summary>
        /// Bit 0x10 of a control byte; for example SNRM 0x83 with it set is 0x93.
        /// </summary>
        public const byte CONTROL_POLL_FINAL = 0x10;
        #endregion

        #region standard defined globals



        /// <summary>
        /// HDLC address definitions
        /// </summary>
        public struct AddressByte
        {
            public const byte BROADCAST = 0x7F;
            public const byte DEFAULT = 0x01;
        }


        #region all frame types and controlbyte definitions
        /// <summary>
        /// Enum for all relevant HDLC frame types and indizes for framelists
        /// </summary>
        public enum FrameType
        {
            I, UI, UA, DM, RR, RNR, FRMR, SNRM, DISC, RD, RIM, XID, TEST, UIH, SARM,
            SABM,
            SNRME,
            SARME,
            SABME,
            SIM, UP, RSET, SM,
            NOCOMMAND = 0xFF
        }

        /// <summary>
        ///  Control byte constants
        /// </summary>
        public struct ControlByte
        {
            public const byte I = 0x00;
            public const byte RNR = 0x05;
            public const byte RR = 0x01;
            public const byte UA = 0x63;
            public const byte FRMR = 0x87;
            public const byte DM = 0x0F;
            public const byte RD = 0x43;
            public const byte RIM = 0x07;
            public const byte UI = 0x03;
            public const byte XID = 0xAF;
            public const byte TEST = 0xE3;
            public const byte UIH = 0xEF;
            public const byte SNRM = 0x83;
            public const byte SARM = 0x0F;
            public const byte SABM = 0x2F;
            //   DISC: C/R - /P / F = 1
            public const byte DISC = 0x43;
            //   SNRME: C/R - W / P / 1 = 1
            public const byte SNRME = 0xCF;
            //   SARME: C/R - W / P / 1 = 1
            public const byte SARME = 0x4F;
            //   SABME: C/R - W / P / 1 = 1
            public const byte SABME = 0x6F;
            //   SIM: C/R - W / P / F = 1
            public const byte SIM = 0x07;
            //   UP: C/R - P / F = 0
            public const byte UP = 0x23;
            //   RSET: C/R - P / F = 1
            public const byte RSET = 0x8F;
            //   SM: C/R - P / F = 1
            public const byte SM = 0xC3;
            //   NOCOMMAND 
            public const byte NOCOMMAND = 0x00;

        }

        #endregion
        #region PDU struct indizes
        /// <summary>
        /// Also used as indices, timeslot 0 through address 6, so order fixes the values.
        /// </summary>
        public enum InfoFieldParameter
        {
            /// <summary>
            /// time needed for descovery port
            /// </summary>
            timeslot,   //OI 1
            /// <summary>
            /// optical interface identifier
            /// </summary>
            okkId,      //OI 2
            /// <summary>
            /// length of transmit info field
            /// </summary>
            lenInfoFieldTransmit,
            lenInfoFieldReceive,
            windowSizeTransmit,
            windowSizeReceive,
            address
        };
        #endregion

        /// <summary>
        /// internal sap defintions
        /// </summary>
        public struct SapByte
        {
            public const byte TLS_SMLCOSEM = 0x01;
            public const byte TLS = 0x02;
            public const byte SMLCOSEM = 0x03;
            public const byte SMLEDL = 0x04;//might be never used
            public const byte SMLEDLSYM2 = 0x05;//active meters
            public const byte FIRMWAREUPDATE = 0x06; //internal firmware update
            public const byte PAIRINGPHASE1 = 0x07; //internal pairing service phase 1
            public const byte PAIRINGPHASE2 = 0x08; //internal pairing service phase 2

            /// <summary>
            /// These reuse bytes from the list above: ADDRESS_BROADCAST equals TLS_SMLCOSEM (0x01)
            /// and ALIVE equals TLS (0x02), so context decides which group a byte belongs to.
            /// </summary>
            public const byte ADDRESS_BROADCAST = 0x01;
            public const byte ALIVE = 0x02;
            public const byte RESERVED = 0x00;

        }
        #region function descriptions

        /// <summary>
        /// access codes for the various commands
        /// </summary>
        public struct FuncCode
        {
            public const byte INIT_CONNECTION = 0x10; //passwordcheck
            public const byte GET_BOOTLOADER_VERSION = 0x11;
            public const byte GET_LOGBOOK_STATUS = 0x1C;
            public const byte GET_LOGBOOK_ENTRIES = 0x1D;

            public const byte GET_OKK_VERSION = 0x12;


            public const byte INIT_FIRMWARE_UPLOAD = 0x13;
            public const byte FIRMWARE_DATABLOCK = 0x14;
            public const byte FIRMWARE_TRANSFER_END = 0x15;

            public const byte ACTIVATE_FIRMWARE = 0x16;
            public const byte REBOOT = 0x17;

            public const byte SET_EERPORM_DATA = 0x50;
            public const byte SEND_DATA_OVER_IR = 0x52;
            public const byte WRITE_EEPROM_DATA = 0x53;
            public const byte READ_EEPROM_DATA = 0x54;

            /// <summary>
            /// ACKNOWLEDGE and ERROR take the top two byte values.
            /// </summary>
            public const byte ACKNOWLEDGE = 0xFE;
            public const byte ERROR = 0xFF; //procedure failed
        }
        #endregion

        #region Frame descriptions

        /// <summary>
        /// For the first eight entries each ordinal is one below the matching SapByte, e.g.
        /// TLS_SMLCOSEM is 0 here and 0x01 there, PAIRING_PHASE2 is 7 against 0x08. A direct cast
        /// between them is off by one. ADDRESS_BROADCAST (8) and RESERVED (9) do not follow that
        /// pattern.
        /// </summary>
        public enum FrameContent
        {
            TLS_SMLCOSEM,
            TLS,
            SMLCOSEM,
            SMLEDL,
            SMLEDLSYM2,
            FIRMWAREUPDATE,
            PAIRING_PHASE1,
            PAIRING_PHASE2,
            ADDRESS_BROADCAST,
            RESERVED
        }


        /// <summary>
        /// Send task status
        /// </summary>
        public enum TaskStatus
        {
            /// <summary>
            /// failed is the only negative value; the rest count up from pending = 0 to done = 4.
            /// </summary>
            failed = -1,
            pending = 0,
            transmit,
            repeat,
            shift,
            done
        }
        #endregion
        #endregion
    }
}
