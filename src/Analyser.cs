/*
 * Drives an HDLC exchange with a device over a serial link as a static state machine.
 * StartConnectSequence opens the port and sends a broadcast, and every reply then goes to Analyse.
 * Analyse steps a handshake counter through the connect states and then starts a firmware upload,
 * reads the logbook, or enables the UI buttons. All state lives in shared static fields. Init
 * resets that state and copies BLOCK_SIZE, MAX_REPEATS and SAP_BYTE into it, so those properties
 * are set first. During an upload, Analyse hands replies to the block-by-block upload loop
 * instead.
 */
using System;
using System.Windows.Forms;

namespace ObdeVik
{
	public static class Analyser
	{
		#region Private und Protected Felder

		/// <summary>
		/// Serial link used for every send; null until StartConnectSequence creates it, and null
		/// again after CloseConnection.
		/// </summary>
		private static Transmission transmission = null;

		#endregion Private und Protected Felder

		#region Private und Protected Konstanten

		/// <summary>
		/// Starting values for iBlockSize and iNumRepeat until Init replaces them with BLOCK_SIZE
		/// and MAX_REPEATS.
		/// </summary>
		public const int DEFAULT_BLOCK_SIZE = 1024;

		public const int DEFAULT_MAX_REPEATS = 8;

		public const byte DEFAULT_SAP_BYTE = 0x70;

		#endregion Private und Protected Konstanten

		#region Felder

		public static byte[] bBroadcastData = null;

		public static byte[] bLastSendData = null;

		public static Device deviceMaster = null;

		public static Device deviceOKK = null;

		/// <summary>
		/// Number of firmware blocks, rounded up so a shorter last block counts as one; compared
		/// with iNumActualBlock to recognise the closing acknowledgements of an upload.
		/// </summary>
		public static int iBlockCount = 1;

		public static HdlcGlobal.FrameType lastSendFrameType = HdlcGlobal.FrameType.NOCOMMAND;

		#endregion Felder

		#region	Vom Analyser bearbeitete ( farbig markierte ) Speicherbereiche

		/// <summary>
		/// Send and receive sequence numbers, wrapped from 7 to 0 by the setters of iNumSend and
		/// iNumReceive.
		/// </summary>
		private static byte	m_NRecv		= 0;
		private static byte	m_NSend		= 0;

		public	static byte[]	bChallenge			= null;
		private static byte[]	bFirmwareData		= null;
		private static byte[]	bInfoFieldBackup	= null;
		private static byte[]	bInitUploadData		= null;

		private static bool		InActivationMode	= false;
		private static bool		InLogbookMode		= false;
		private static bool		InUploadMode		= false;
		private static bool		UploadWithAutoReconnect = false;
		/// <summary>
		/// Index of the block being uploaded; StartFWUpload sets it to -1 before the first
		/// acknowledgement.
		/// </summary>
		private static int		m_NumBlock			= 0;

		/// <summary>
		/// Payload bytes per firmware block and length of the remainder block; iEndBlockSize is 0
		/// when the image divides evenly.
		/// </summary>
		private static int		iBlockSize			= Analyser.DEFAULT_BLOCK_SIZE;
		private static int		iEndBlockSize		= 0;

		/// <summary>
		/// iConnectSequenceId is the handshake state read by AnalyseReceive: 0 to 5 during connect,
		/// 6 and above once connected or while reading the logbook.
		/// </summary>
		private static int		iChallenge			= 0;
		private static int		iConnectSequenceId	= 0;
		/// <summary>
		/// Retries left for the current frame; reset to MAX_REPEATS whenever a good reply arrives.
		/// </summary>
		private static int		iNumRepeat			= Analyser.DEFAULT_MAX_REPEATS;
		/// <summary>
		/// Logbook report built up in states 7 and 8 and printed when the read ends.
		/// </summary>
		private static string	logtext				= "";

		#endregion Vom Analyser bearbeitete ( farbig markierte ) Speicherbereiche

		#region Öffentliche Eigenschaften

		/// <summary>
		/// Block size.
		/// </summary>
		/// <value>The block size.</value>
		public static int	BLOCK_SIZE
		{
			get;
			set;
		}

		/// <summary>
		/// Maximum number of repeats sending a frame.
		/// </summary>
		/// <value>The max repeats.</value>
		public static int MAX_REPEATS
		{
			get;
			set;
		}

		/// <summary>
		/// Service access point ( HDLC addressing scheme ).
		/// </summary>
		/// <value>The sap byte.</value>
		public static byte SAP_BYTE
		{
			get;
			set;
		}

		/// <summary>
		/// Wird im Expert Mode verwendet.
		/// Damit der letzte Frame mit einen anderen SAP als 0x70 gesendet werden kann.
		/// </summary>
		public static bool IS_EXPERTMODE
		{
			get;
			set;
		} = false;

		/// <summary>
		/// Number receive
		/// </summary>
		/// <value>The i number receive.</value>
		public static byte iNumReceive
		{
			get { return Analyser.m_NRecv; }
			set
			{
				// Only the step from 7 to 8 wraps, so ++ on 7 gives 0; any other value, including
				// a direct assignment, is stored as is.
				if( Analyser.m_NRecv == 0x07 && value == 0x08 )
					Analyser.m_NRecv = 0;
				else
					Analyser.m_NRecv = value;
			}
		}

		/// <summary>
		/// Number send
		/// </summary>
		/// <value>The i number send.</value>
		public static byte iNumSend
		{
			get { return Analyser.m_NSend; }
			set
			{
				if( Analyser.m_NSend == 0x07 && value == 0x08 )
					Analyser.m_NSend = 0;
				else
					Analyser.m_NSend = value;
			}
		}

		/// <summary>
		/// The actual actual i block.
		/// </summary>
		/// <value>The i num actual block.</value>
		public static int iNumActualBlock
		{
			get { return Analyser.m_NumBlock; }
			private set
			{
				Analyser.m_NumBlock = value;
				// Every assignment refreshes the progress display, including the resets in Init
				// and StartFWUpload, so Main.ui has to exist before either runs.
				Main.ui.DoProgressBlock( );
			}
		}

		#endregion Öffentliche Eigenschaften

		#region Öffentliche Methoden

		#region Protokoll Analyse

		// local call because of bad PE200-OKK
		public static void	DoAliveBroadcast( )
		{
			// Polls only after the handshake has passed state 5 and while no upload or activation
			// is running, so it stays out of block transfer.
			if( Analyser.iConnectSequenceId > 5 )
				if( ! Analyser.InUploadMode )
					if( !Analyser.InActivationMode )
							Analyser.transmission.Sende( HdlcFrame.CreateAliveBroadcast( ) );
		}

		/// <summary>
		/// HDLC-Protocol with simple framing
		/// </summary>
		public static void	Analyse( byte[] bData )
		{
			// InUploadMode is set by AnalyseReceive once a connect completes with
			// UploadWithAutoReconnect, and cleared when activation ends or is declined.
			if( Analyser.InUploadMode )
				Analyser.AnalyseUploadSequence( bData );
			else
				Analyser.AnalyseReceive( bData );
		}

		#endregion Protokoll Analyse

		#region Allgemeine Utility-Methoden

		public static void	CloseConnection( )
		{
			// Dropping the Transmission makes the next StartConnectSequence create and open a new
			// one.
			if( Analyser.transmission != null )
			{
				Analyser.transmission.ClosePort( );
				Analyser.transmission = null;
			}
			// Without a link the handshake is no longer done, so the alive broadcast waits for the
			// next one.
			Analyser.iConnectSequenceId	= 0;
		}

		#endregion Allgemeine Utility-Methoden

		#region Firmware laden und schreiben

		public static void	Init( )
		{
			logtext				= "";

			bBroadcastData		= null;
			bLastSendData		= null;

			bChallenge			= null;
			bFirmwareData		= null;
			bInfoFieldBackup	= null;
			bInitUploadData		= null;

			// BLOCK_SIZE and MAX_REPEATS are copied here, so later changes to them take effect
			// only with the next Init.
			Analyser.iBlockSize			= Analyser.BLOCK_SIZE;
			Analyser.iEndBlockSize		= 0;

			iBlockCount					= 1;
			Analyser.iNumActualBlock	= 0;
			Analyser.iNumRepeat			= Analyser.MAX_REPEATS;

			Analyser.iChallenge			= 0;
			Analyser.iConnectSequenceId	= 0;
			Analyser.iNumSend			= 0;
			Analyser.iNumReceive		= 0;

			InUploadMode				    = false;
			InActivationMode			    = false;
			InLogbookMode				    = false;
			UploadWithAutoReconnect		= false;

			// The master device always gets address 0x01 and takes its SAP from SAP_BYTE as it
			// stands at this call.
			Analyser.deviceMaster		    = new Device( new byte[ 1 ] { 0x01 }, Analyser.SAP_BYTE );
			Analyser.deviceOKK			    = null;
			Analyser.lastSendFrameType	= HdlcGlobal.FrameType.NOCOMMAND;
		}

		/// <summary>
		/// Starts the FW upload.
		/// </summary>
		/// <param name="data">The firmware data as byte-array.</param>
		/// <param name="isApp">True, when firmware is "KeyGenLogger application", false when "DLMS/COSEM update firmware".</param>
		public static void	StartFWUpload( byte[] data, bool isApp )
		{
			bFirmwareData		= data;
			int		BinLen		= bFirmwareData.Length;
			// Example: 2500 bytes with 1024-byte blocks give iEndBlockSize 452 and 2 full blocks,
			// so iBlockCount becomes 3.
			Analyser.iEndBlockSize	= BinLen % Analyser.iBlockSize;
			iBlockCount				= BinLen / Analyser.iBlockSize;
			iBlockCount				= (Analyser.iEndBlockSize != 0) ? iBlockCount + 1 : iBlockCount;
			byte[]	L_BinLen		= ExtInt.AsBytes( BinLen, true, 4 );

			byte[]	L_BlockCount	= ExtInt.AsBytes( iBlockCount, true, 2 );
			byte[]	L_BlockSize		= ExtInt.AsBytes( (int) Analyser.iBlockSize, true, 2	 );

			// Header payload, most significant byte first: 2-byte block size, 2-byte block count,
			// 4-byte image length, and for non-app firmware one extra 0x01 byte.
			byte[]	bData			= L_BlockSize;
			bData					= ExtBytes.AppendBytes( bData, L_BlockCount );
			bData					= ExtBytes.AppendBytes( bData, L_BinLen );
			if( ! isApp )
				bData				= ExtBytes.AppendBytes( bData, new byte[] { 0x01 } );

			// Kept until the handshake finishes; AnalyseReceive sends it as the first I-frame of
			// the upload.
			bInitUploadData			= HdlcFrame.CreateDataBlock( 0x13 , bData );

			// Starting at -1 makes the acknowledgement of the header step the index to 0, so the
			// first data block sent is block 0.
			Analyser.iNumActualBlock	= -1;
			InUploadMode				= false;
			InActivationMode			= false;
			Main.ui.EnDisableUI( false );
			// The upload starts through a fresh connect; the flag tells AnalyseReceive to switch
			// to upload mode once the handshake is done.
			Analyser.UploadWithAutoReconnect	= true;
			Analyser.StartConnectSequence( );
		}

		#endregion Firmware laden und schreiben

		#region HDLC-Sonderfunktionen

		public static void	RebootDevice( )
		{
			// Needs an open connection: with transmission null this call throws.
			Analyser.transmission.Sende( HdlcFrame.CreateIFrame( HdlcFrame.CreateDataBlock( 0x17 , null ) ) );
		}

		#endregion HDLC-Sonderfunktionen

		#endregion Öffentliche Methoden

		#region Private Hilfsmethoden

		#region Offline u. Online ProtokollAnalyse

		private static void AnalyseReceive( byte[] bInputFrame )
		{
			// States 0 to 5 act only on the frame types they list and ignore the rest, so an
			// unexpected frame leaves the state unchanged.
			HdlcObject hdlc = new HdlcObject( bInputFrame );
			//Starten der HDLC Connect-Sequenz
			if( Analyser.iConnectSequenceId == 0 )
			{
				if( hdlc.FrameType == HdlcGlobal.FrameType.UI )
				{
					// The broadcast answer carries the device information; it is saved because
					// with SAP 0x01 a second SNRM is built from it after the first UA.
					Analyser.iConnectSequenceId++;
					Main.ui.FillDeviceInformation( hdlc.InfoField );
					bInfoFieldBackup = hdlc.InfoField;
					Analyser.transmission.Sende( HdlcFrame.CreateSNRMFrame( hdlc.InfoField ) );
				}
			}
			else if( Analyser.iConnectSequenceId == 1 )
			{
				if( hdlc.FrameType == HdlcGlobal.FrameType.UA )
				{
					Analyser.iConnectSequenceId++;
					// With SAP 0x01 the link goes through two SNRM/UA rounds before polling; other
					// SAPs send the 0x11 request right after the first UA.
					if( Analyser.SAP_BYTE == 0x01 )
					{
						Main.ui.FillDeviceInformation( bInfoFieldBackup );
						Analyser.transmission.Sende( HdlcFrame.CreateSNRMFrame( bInfoFieldBackup ) );
					}
					else
					{
						Analyser.transmission.Sende( HdlcFrame.CreateIFrame( HdlcFrame.CreateDataBlock( 0x11, null ) ) );
					}
				}
			}
			else if( Analyser.iConnectSequenceId == 2 )
			{
				if( Analyser.SAP_BYTE == 0x01 )
				{
					if( hdlc.FrameType == HdlcGlobal.FrameType.UA )
					{
						Analyser.iConnectSequenceId++;
						Analyser.transmission.Sende( HdlcFrame.CreateRRFrame( ) );
					}
				}
				else if( hdlc.FrameType == HdlcGlobal.FrameType.RR )
				{
					Analyser.iConnectSequenceId++;
					Analyser.transmission.Sende( HdlcFrame.CreateRRFrame( ) );
				}
			}
			else if( Analyser.iConnectSequenceId == 3 )
			{
				if( hdlc.FrameType == HdlcGlobal.FrameType.I )
				{
					Analyser.iConnectSequenceId++;
					// The first I-frame is shown as bootloader version and answered with the 0x12
					// request; the I-frame in state 5 is shown as firmware version.
					Analyser.ParseOkkInfoData( hdlc.InfoField, Main.ui.TB_BootloaderVer );
					Analyser.iNumReceive++;
					Analyser.transmission.Sende( HdlcFrame.CreateIFrame( HdlcFrame.CreateDataBlock( 0x12, null ) ) );
				}
				else if( hdlc.FrameType == HdlcGlobal.FrameType.RR )
				{
					// An RR here is only answered, keeping the link polled until the I-frame
					// arrives.
					Analyser.transmission.Sende( HdlcFrame.CreateRRFrame( ) );
				}
			}
			else if( Analyser.iConnectSequenceId == 4 )
			{
				if( hdlc.FrameType == HdlcGlobal.FrameType.RR )
				{
					Analyser.iConnectSequenceId++;
					Analyser.transmission.Sende( HdlcFrame.CreateRRFrame( ) );
				}
			}
			else if( Analyser.iConnectSequenceId == 5 )
			{
				if( hdlc.FrameType == HdlcGlobal.FrameType.I )
				{
					Analyser.iConnectSequenceId++;
					Analyser.ParseOkkInfoData( hdlc.InfoField, Main.ui.TB_FirmwareVer );
					Analyser.iNumReceive++;
					Analyser.transmission.Sende( HdlcFrame.CreateRRFrame( ) );
				}
			}
			else // Info by Firmware-Update / Logbook AND EOC for waiting post on PE
			{
				// From state 6 on, every frame lands here; UploadWithAutoReconnect takes
				// precedence over logbook mode and is cleared after this frame in every case.
				if( Analyser.UploadWithAutoReconnect )
				{
					InUploadMode	= true;
					Analyser.transmission.Sende( HdlcFrame.CreateIFrame( Analyser.bInitUploadData ) );
				}
				else if( InLogbookMode )
				{
					if( Analyser.iConnectSequenceId == 6 )
					{
						if( hdlc.FrameType == HdlcGlobal.FrameType.RR )
						{
							// Sends the challenge and moves to state 7.
							Analyser.SendReadLogbookStatus( );
						}
					}
					else if( Analyser.iConnectSequenceId == 7 )
					{
							if( hdlc.FrameType == HdlcGlobal.FrameType.RR )
							{
								//EOC für Countdown ignoreren
								Analyser.transmission.Sende( HdlcFrame.CreateRRFrame( ) );
							}
							else if( hdlc.FrameType == HdlcGlobal.FrameType.I )
							{
								// With no entries the state jumps straight to 9, so the next frame
								// ends the read; otherwise the entry at ELogbook.iCurrentEntry is
								// requested.
								logtext = ELogbook.ParseLogBookStatus( hdlc.InfoField );
								Analyser.iConnectSequenceId++;
								Analyser.iNumReceive++;
								if( ELogbook.iTotalEntries > 0 )
									Analyser.transmission.Sende( HdlcFrame.CreateIFrame( HdlcFrame.CreateDataBlock( 0x1D, Analyser.GetLogbookIndex( ELogbook.iCurrentEntry ) ) ) );
								else
								{
									Analyser.iConnectSequenceId++;
									Analyser.transmission.Sende( HdlcFrame.CreateRRFrame( ) );
								}
							}
							else if ( hdlc.FrameType == HdlcGlobal.FrameType.DM )
							{
								// DM restarts the connect from state 0 with logbook mode still
								// set, so the read runs again once the handshake reaches state 6
								// and an RR arrives.
								Analyser.StartConnectSequence( );
							}
							else
							{
								Main.ui.ErrorOccured( ERR_WRONG_ANSWER );
							}
					}
					else if( Analyser.iConnectSequenceId == 8 )
					{
							if( hdlc.FrameType == HdlcGlobal.FrameType.RR )
							{
								Analyser.transmission.Sende( HdlcFrame.CreateRRFrame( ) );
							}

							else if( hdlc.FrameType == HdlcGlobal.FrameType.I )
							{
								logtext += ELogbook.ParseLogBookEntries( hdlc.InfoField );
								Analyser.iNumReceive++;
								// Entries are requested one by one until ELogbook.iCurrentEntry
								// reaches iTotalEntries; then the signature check result is
								// appended and the state moves to 9.
								if( ELogbook.iCurrentEntry < ELogbook.iTotalEntries )
								{
									Analyser.transmission.Sende( HdlcFrame.CreateIFrame( HdlcFrame.CreateDataBlock( 0x1D, Analyser.GetLogbookIndex( ELogbook.iCurrentEntry ) ) ) );
								}
								else
								{
									Analyser.iConnectSequenceId++;
									logtext += ELogbook.VerifyEntriesSignature( );
									Analyser.transmission.Sende( HdlcFrame.CreateRRFrame( ) );
								}
							}
							else
							{
								Main.ui.ErrorOccured( ERR_WRONG_ANSWER );
							}
					}
					else  // Abort Download and Print
					{
						// Any frame in state 9 ends the read: the state returns to 6 so later
						// frames take the connected path, and the collected text is printed.
						Analyser.iConnectSequenceId = 6;
						Analyser.InLogbookMode		= false;
						Main.ui.PrintLog( Analyser.logtext );
					}
					//ENDE - if( Analyser.InLogbookMode )
				}
				else
				{
					Main.ui.EnableButtons( true );
				}
				Analyser.UploadWithAutoReconnect	= false;
			}
			//ENDE - HDLC Connect-Sequenz

		}

		#endregion Offline u. Online ProtokollAnalyse

		#region Online Protokoll-Analyse bearbeitet 16 Bit Startwert (Locic-Id)

		#region ROM -Upload

		private static void AnalyseUploadSequence( byte[] bInputFrame )
		{
			HdlcObject hdlc  = new HdlcObject( bInputFrame );
			if( Analyser.lastSendFrameType == HdlcGlobal.FrameType.I )
			{
				// No reply, an invalid frame or RNR after an I-frame steps iNumSend back and
				// resends bLastSendData until iNumRepeat runs out; with MAX_REPEATS 8 the frame is
				// resent at most 7 times.
				if( bInputFrame == null || ! hdlc.Valid  ||  hdlc.FrameType == HdlcGlobal.FrameType.RNR )
				{
					Analyser.iNumSend--;
					Analyser.iNumRepeat--;
					if( Analyser.iNumRepeat > 0 )
						Analyser.transmission.Sende( HdlcFrame.CreateIFrame( Analyser.bLastSendData ) );
					else
						Main.ui.ErrorOccured( Analyser.ERR_REPEATS_EXCEEDED );
				}
				else if( hdlc.FrameType == HdlcGlobal.FrameType.RR)
				{
					// An RR acknowledges the I-frame; the device is then polled with RR for its
					// I-frame answer.
					Analyser.iNumRepeat = Analyser.MAX_REPEATS;
					Analyser.transmission.Sende( HdlcFrame.CreateRRFrame( ) );
				}
				else
				{
					Main.ui.ErrorOccured( Analyser.ERR_WRONG_ANSWER_UPLOAD );
				}
			}
			else if( Analyser.lastSendFrameType == HdlcGlobal.FrameType.RR )
			{
				if( bInputFrame == null || ! hdlc.Valid )
				{
					Analyser.iNumRepeat--;
					if( Analyser.iNumRepeat > 0 )
						Analyser.transmission.Sende( HdlcFrame.CreateRRFrame( ) );
					else
						Main.ui.ErrorOccured( Analyser.ERR_REPEATS_EXCEEDED );
				}
				else if( hdlc.FrameType == HdlcGlobal.FrameType.RNR || hdlc.FrameType == HdlcGlobal.FrameType.RR )
				{
					// RR or RNR means the answer is not ready: wait 1000 ms, or 2500 ms after RNR,
					// and poll again, using up a repeat each time.
					Analyser.iNumRepeat--;
					if( Analyser.iNumRepeat > 0 )
					{
						Main.ui.WaitNMilliSeconds( ( hdlc.FrameType == HdlcGlobal.FrameType.RNR ) ? 2500 : 1000 );
						Analyser.transmission.Sende( HdlcFrame.CreateRRFrame( ) );
					}
					else
						Main.ui.ErrorOccured( Analyser.ERR_REPEATS_EXCEEDED );
				}
				else if( hdlc.FrameType == HdlcGlobal.FrameType.I )
				{
					Analyser.iNumRepeat = Analyser.MAX_REPEATS;
					Analyser.iNumReceive++;
					// Every I-frame answer must pass ParseReturncode, or the upload stops with an
					// error.
					bool bRet = Analyser.ParseReturncode( hdlc.InfoField );
					if( ! bRet )
					{
						Main.ui.ErrorOccured( Analyser.ERR_NO_ACK );
					}
					else
					{
						// Trace for 3 blocks: acknowledgements move the index from -1 through 0, 1
						// and 2, each sending that block; at 3, equal to iBlockCount, the 0x15
						// request goes out; at 4 the user is asked about activation, and the
						// acknowledged 0x16 request brings 5, which ends upload mode.
						Analyser.iNumActualBlock++;
						if( Analyser.iNumActualBlock == iBlockCount )
						{
							byte[] bData = HdlcFrame.CreateDataBlock( 0x15, new byte[] { 0x01 } );
							Analyser.transmission.Sende( HdlcFrame.CreateIFrame( bData ) );
						}
						else if( Analyser.iNumActualBlock > iBlockCount )
						{
							if( Analyser.InActivationMode )
							{
								// activation done,do nothing
								Analyser.InUploadMode		= false;
								Analyser.InActivationMode	= false;
							}
							else
							{
								//asking for activation request
								if( Main.ui.AskForActivation( ) )
								{
									Analyser.InActivationMode = true;
									Main.ui.ActivationRequestConfirmed( );

									byte[] bData = HdlcFrame.CreateDataBlock( 0x16, new byte[] { 0x01 } );
									Analyser.transmission.Sende( HdlcFrame.CreateIFrame( bData ) );
								}
								else
								{
									Analyser.InUploadMode		= false;
									Analyser.InActivationMode	= false;
									Main.ui.EnDisableUI( true );
								}
							}
						}
						else
						{
							// Payload is the 2-byte block index, most significant byte first, then
							// the slice at index * iBlockSize; only the last block uses
							// iEndBlockSize. Example: block 2 of 2500 bytes covers offset 2048,
							// 452 bytes.
							byte[] data = ExtInt.AsBytes( Analyser.iNumActualBlock, true, 2 );
							if( Analyser.iNumActualBlock == ( Analyser.iBlockCount - 1 ) && Analyser.iEndBlockSize > 0)
								data = ExtBytes.AppendBytes( data, ExtBytes.SubBytes( Analyser.bFirmwareData, Analyser.iNumActualBlock * Analyser.iBlockSize, Analyser.iEndBlockSize ) );
							else
								data = ExtBytes.AppendBytes( data, ExtBytes.SubBytes( Analyser.bFirmwareData, Analyser.iNumActualBlock * Analyser.iBlockSize, Analyser.iBlockSize ) );

							byte[] bData = HdlcFrame.CreateDataBlock( 0x14, data );
							Analyser.transmission.Sende( HdlcFrame.CreateIFrame( bData ) );
						}
					}
					//ENDE - else if( hdlc.FrameType == HdlcGlobal.FrameType.I )
				}
				else
				{
					Main.ui.ErrorOccured( Analyser.ERR_WRONG_ANSWER_TO_RR_UPLOAD );
				}
				//ENDE - else if( Analyser.lastSendFrameType == HdlcGlobal.FrameType.RR )
			}
			else
			{
				// The reply is judged only against lastSendFrameType; any other last frame type
				// aborts with an error.
				Main.ui.ErrorOccured( Analyser.ERR_NOT_SPECIFIED_FRAME_UPLOAD );
			}
		}
		#endregion ROM -Upload
		#region Logbuch-Download
		private static byte[] GetLogbookIndex( ushort index )
		{
			// BitConverter uses the host byte order; reversing gives most significant byte first
			// on a little-endian host, so 258 becomes 01 02.
			return ExtBytes.ReverseBytes( System.BitConverter.GetBytes( index ) );
		}

		#endregion Logbuch-Download


		#endregion Online Protokoll-Analyse bearbeitet 16 Bit Startwert (Locic-Id)

		#region Protokoll Start-, Abfrage-, Log- und Resetsequenz

		public static void StartConnectSequence( )
		{
			// Without a selected COM port nothing is sent and the state stays as it is.
			if( !String.IsNullOrEmpty( Main.ui.CB_COMPort.Text ) )
			{
				if( Analyser.transmission == null )
				{
					// The port is created only once and reused by later connects until
					// CloseConnection.
					Analyser.transmission = new Transmission( Main.ui, Main.ui.CB_COMPort.Text, 921600, 8, 1, "NONE", 50 );
					Analyser.transmission.OpenPort( );
				}
				// Restarting at state 0 makes AnalyseReceive wait for the UI answer to this
				// broadcast.
				Analyser.iConnectSequenceId	= 0;
				Analyser.transmission.Sende( HdlcFrame.CreateBroadcast( ) );
			}
		}

		#endregion Protokoll Start-, Abfrage-, Log- und Resetsequenz

		public static void ReadLogbook( )
		{
			Analyser.InLogbookMode		= true;
			// Without deviceOKK only the flag is set; AnalyseReceive then starts the read when an
			// RR arrives in state 6.
			if( deviceOKK == null )
				return;
			Analyser.iConnectSequenceId = 6;
			SendReadLogbookStatus( );
		}

		private static void		SendReadLogbookStatus( )
		{
			// The challenge is a random value from 0 to Int32.MaxValue - 1, kept in bChallenge as
			// 4 bytes, least significant first, the same bytes sent with the 0x1C request.
			Analyser.iChallenge			= ExtInt.GetRandomValue( Int32.MaxValue );
			Analyser.bChallenge				= ExtInt.AsBytes( Analyser.iChallenge, false, 0 );
			byte[] bData = HdlcFrame.CreateDataBlock( 0x1C, ExtInt.AsBytes( Analyser.iChallenge, false, 0 ) );
			// Raising the state before sending means the answer is handled in the next state, 7
			// when called from state 6.
			Analyser.iConnectSequenceId++;
			Analyser.transmission.Sende( HdlcFrame.CreateIFrame( bData ) );
		}



		#region FW-Download

		#region Answer-Analyse auf ACKs


		private static bool ParseReturncode( byte[] bData )
		{
			bool bRet = false;
			// Only a 5-byte answer with 0xfe at index 2 counts as acknowledged and colours the
			// firmware version box green or red; any other length returns false without touching
			// it.
			if( bData != null && bData.Length == 5 )
			{
				Main.ui.TB_FirmwareVer.BackColor = ( bData[ 2 ] == 0xfe ) ? System.Drawing.Color.LightGreen : System.Drawing.Color.Red;
				bRet = ( bData[ 2 ] == 0xfe ) ? true : false;
			}
			return bRet;
		}

		#endregion Answer-Analyse auf ACKs


		#endregion FW-Download

		#region Answer-Analyse der Aufgerufenen Daten

		private static string ParseOkkInfoData( byte[] bData, System.Windows.Forms.Control con = null )
		{
			if( bData == null )
				return "";

			bool	bOk		= false;
			string	sData	= "";

			if( bData.Length >= 4 )
			{
				// The trailing two bytes are a CRC in reversed order, checked over the rest.
				// Example: 10 bytes give a CRC over bytes 0 to 7 and text from bytes 3 to 7, read
				// as Windows-1252.
				byte[]	bCrc16	= ExtBytes.SubBytes( bData, bData.Length - 2, 0 );
				Array.Reverse( bCrc16 );
				bOk		= HdlcChecksum.Verify( ExtBytes.SubBytes( bData, 0, bData.Length - 2 ), bCrc16 );
				if( bOk )
					sData	= ExtBytes.AsString1252( ExtBytes.SubBytes( bData, 3, bData.Length - 5 ) );
			}

			// The control shows empty text on red when the data is shorter than 4 bytes or the CRC
			// fails; null input returns before the control is touched.
			if( con != null )
			{
				con.Text		= sData;
				con.BackColor	= ( bOk ) ? System.Drawing.SystemColors.ControlDark : System.Drawing.Color.Red;
			}
			return sData;
		}

		#endregion Answer-Analyse der Aufgerufenen Daten

		#endregion Private Hilfsmethoden
		#region Error Messages

		/// <summary>
		/// Each message is chosen per access by Main.IsDE, so a language switch applies to the next
		/// error.
		/// </summary>
		public static string ERR_NOT_SPECIFIED_FRAME_UPLOAD
		{
			get { return (Main.IsDE) ? "Fehler - nicht spezifizierte Frame-Sequemz im Upload-Modus"										:	"Error - not specified frame sequence in upload mode"; }
		}
		public static string ERR_WRONG_ANSWER_TO_RR_UPLOAD
		{
			get { return (Main.IsDE) ? "Fehler - falsche Antwort auf RR-Frame -> Upload-Sequenz wird abgebrochen"					:	"Error - wrong answer to RR frame -> upload sequence will be aborted"; }
		}
		public static string ERR_NO_ACK
		{
			get { return (Main.IsDE) ? "Fehler - Gerät antwortet nicht mit ACK"																:	"Error - device does not respond with ACK"; }
		}
		public static string ERR_WRONG_ANSWER
		{
			get { return (Main.IsDE) ? "Fehler - falsche Antwort auf I-Frame -> Log-Sequenz wird abgebrochen"						:	"Error - wrong answer to I frame -> log sequence will be aborted";}
		}
		public static string ERR_WRONG_ANSWER_UPLOAD
		{
			get { return (Main.IsDE) ? "Fehler - falsche Antwort auf I-Frame -> Upload-Sequenz wird abgebrochen"					:	"Error - wrong answer to I frame -> upload sequence will be aborted"; }
		}
		public static string ERR_REPEATS_EXCEEDED
		{
			get { return (Main.IsDE) ? "Wiederholungen überschritten"																:	"Repeats exceeded"; }
		}

		#endregion Error Messages


	}
}
