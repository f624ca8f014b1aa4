using System.Collections.Generic;

namespace ValteMex.Common.Snmp
{
	/// <summary>
	/// Holds the instances returned in an SNMP response.
	/// </summary>
	public class Response
	{
		private IList<Instance> m_OIDs;

		/// <summary>
		/// Initializes a new instance of the <see cref="Response"/> class.
		/// </summary>
		public Response()
		{
			// Created once and handed out as is, so OIDs is never null and callers add to it
			// directly.
			m_OIDs = new List<Instance>();
		}

		#region Public Properties

		/// <summary>
		/// Gets the OIDs.
		/// </summary>
		/// <value>The OIDs.</value>
		public IList<Instance> OIDs
		{
			get
			{
				return m_OIDs;
			}
		}

		#endregion Public Properties
	}
}
