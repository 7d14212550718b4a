using System;

namespace ObdeVik
{
	/// <summary>
	/// COSEM-Device mit Sap und Adresse und ToString-Methode für Debug-Ausgabe
	/// </summary>
	public class Device
    {
		/// <summary>
		/// Gets or sets the address.
		/// </summary>
		/// <value>The address.</value>
		public byte[] Address {
			get;
			set;
		}
		/// <summary>
		/// Gets or sets the sap.
		/// </summary>
		/// <value>The sap.</value>
		public byte Sap {
			get;
			set;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="ObdeVik.Device"/> class.
		/// </summary>
		/// <param name="address">Address.</param>
		/// <param name="protocol">Protocol.</param>
		public Device( byte[] address, byte protocol )
		{
			Address	= address;
			Sap	= protocol;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="ObdeVik.Device"/> class.
		/// </summary>
		public Device( )
		{
			Address	= null;
			Sap		= 0x00;
		}
		/// <summary>
		/// Determines whether this instance is TlsSap.
		/// </summary>
		/// <returns><c>true</c> if this instance is TlsSap; otherwise, <c>false</c>.</returns>
		public bool IsTlsSap( )
		{
			// SAPs 0x01, 0x02 and 0x07 count as TLS SAPs. Every other value returns false.
			return (Sap == 0x01 || Sap == 0x02 || Sap == 0x07 )? true : false;
		}
		/// <summary>
		/// Determines whether this instance is FW Update Sap.
		/// </summary>
		/// <returns><c>true</c> if this instance is FW Update Sap; otherwise, <c>false</c>.</returns>
		public bool IsFwUpdateSap( )
		{
			// Only SAP 0x08 is treated as the firmware update SAP.
			return (Sap == 0x08 )? true : false;
		}

		/// <summary>
		/// Returns a <see cref="System.String" /> that represents the Address and Sap of this instance.
		/// </summary>
		/// <returns>A <see cref="System.String" /> that represents the Address and Sap of this instance.</returns>
		public override string ToString()
		{
			string str	= "";
			if( Address != null )
			{
				str += "Address=" + BitConverter.ToString( Address );
			}
			else
			{
				str += "Address=null";
			}
			// The SAP is printed as two hex digits. Example: 0x70 gives "Sap=70".
			str += ", Sap=" + BitConverter.ToString( new byte[] { this.Sap } );
			return str;
		}
	}

}
