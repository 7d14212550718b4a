/*
 * Builds the byte frames for an HDLC link and keeps Analyser's static link state in step with
 * them. SNRM resets the send and receive counters and stores the broadcast response. I-frames use
 * the send counter and then advance it. Each builder records the frame type and the data it last
 * sent.
 */
namespace ObdeVik
{
    public static class HdlcFrame
    {
        public static byte[] CreateSNRMFrame(byte[] bBroadcastResponse)
        {
            // Zeroes both counters so the I-frames after this SNRM start numbering from 0. The
            // stored response is what the broadcast builders later record or modify.
            Analyser.bBroadcastData = bBroadcastResponse;
            Analyser.iNumSend = 0;
            Analyser.iNumReceive = 0;

            byte[] bFrameData = HdlcProtocol.CreateSNRMFrame(Analyser.deviceOKK, Analyser.deviceMaster);

            Analyser.lastSendFrameType = HdlcGlobal.FrameType.SNRM;
            Analyser.bLastSendData = null;

            return bFrameData;
        }

        public static byte[] CreateRRFrame()
        {
            // Uses the counters as they stand and changes neither; no payload is recorded.
            byte[] bFrameData = HdlcProtocol.CreateRRFrame(Analyser.iNumSend, Analyser.iNumReceive, Analyser.deviceOKK, Analyser.deviceMaster);

            Analyser.lastSendFrameType = HdlcGlobal.FrameType.RR;
            Analyser.bLastSendData = null;

            return bFrameData;
        }

        public static byte[] CreateDataBlock(byte func, byte[] bData)
        {
            // The length field counts 3 plus the payload, written as four hex digits: 5 payload
            // bytes give 8, "0008". The checksum covers the length field, function byte and
            // payload, and is appended last.
            int lenData = 3 + (bData != null ? bData.Length : 0);
            byte[] lblLen = ExtString.HexStringToBytes(lenData.ToString("X4"), "");
            lblLen = ExtBytes.AppendBytes(lblLen, new byte[] { func });
            lblLen = ExtBytes.AppendBytes(lblLen, bData);
            lblLen = ExtBytes.AppendBytes(lblLen, HdlcChecksum.GetCRC(lblLen, true));
            return lblLen;
        }

        public static byte[] CreateIFrame(byte[] bData)
        {
            byte[] bFrameData = HdlcProtocol.CreateIFrame(bData, Analyser.iNumSend, Analyser.iNumReceive, Analyser.deviceOKK, Analyser.deviceMaster);

            Analyser.lastSendFrameType = HdlcGlobal.FrameType.I;
            Analyser.bLastSendData = bData;
            // The send counter rises only after the frame is built, so this frame carries the old
            // value and the next frame the new one.
            Analyser.iNumSend++;

            return bFrameData;
        }

        public static byte[] CreateBroadcast()
        {
            // The frame is built without data, while the stored broadcast response is recorded as
            // the last sent data.
            byte[] bFrameData = HdlcProtocol.CreateUIFrame(null, Analyser.deviceMaster);

            Analyser.lastSendFrameType = HdlcGlobal.FrameType.UI;
            Analyser.bLastSendData = Analyser.bBroadcastData;

            return bFrameData;
        }

        public static byte[] CreateAliveBroadcast()
        {
            // A copy is changed, so the stored broadcast response and the buffer it came from keep
            // their bytes. Before any SNRM stored a response, the frame goes out without data.
            byte[] bAliveData = Analyser.bBroadcastData.SubBytes(0);
            //Test on testbench as SREAL 1, UserPre = 1
            if (bAliveData != null) bAliveData[1] = 1;
            // The copy, with its changed second byte, is both sent and recorded as the last sent
            // data.
            byte[] bFrameData = HdlcProtocol.CreateUIAliveFrame(bAliveData, Analyser.deviceMaster);

            Analyser.lastSendFrameType = HdlcGlobal.FrameType.UI;
            Analyser.bLastSendData = bAliveData;

            return bFrameData;
        }
    }
}
