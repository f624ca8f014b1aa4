/*
 * Carries a stored credential record and compares two records by a named column for sorting.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.VIM.Common.Models
{
	/// <summary>
	/// Class used for transferring database Credential information over WCF.
	/// </summary>
	[DataContract(Namespace = Constants.DataContractNamespace)]
	[Serializable]
	public class Credential
	{
		[DataMember]
		public long ID { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string Username { get; set; }

		[DataMember]
		public string Password { get; set; }

		/// <summary>
		/// Picks the column from orderBy without regard to case, so orderBy must not be null. Any
		/// unrecognised name, such as "id", falls back to comparing ID. For descending order the
		/// sign is flipped: "alice" against "bob" gives a negative value, which becomes positive.
		/// </summary>
		public int CompareTo(Credential c2, string orderBy, bool ascending)
		{
			int i;

			switch (orderBy.ToUpperInvariant())
			{
				case "DESCRIPTION":
					i = this.Description.CompareTo(c2.Description);
					break;

				case "USERNAME":
					i = this.Username.CompareTo(c2.Username);
					break;

				case "PASSWORD":
					i = this.Password.CompareTo(c2.Password);
					break;

				default:
					i = this.ID.CompareTo(c2.ID);
					break;
			}

			if (!ascending)
				i = -i;

			return i;
		}
	}
}
