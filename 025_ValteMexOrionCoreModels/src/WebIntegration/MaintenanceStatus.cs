/*
 * Names a product by its full and short names together with the date its maintenance expires, as a
 * data contract.
 */
using System;
using System.Runtime.Serialization;

namespace ValteMex.Orion.Core.Models.WebIntegration
{
	[DataContract(Name = "MaintenanceStatus", Namespace = "http://schemas.valtemex.com/2008/Orion/Web/Integration")]
	public class MaintenanceStatus
	{
		[DataMember(Name="ProductName")]
		public string ProductName { get; set; }

		[DataMember(Name="ShortName")]
		public string ShortName { get; set; }

		[DataMember(Name="ExpirationDate")]
		public DateTime ExpirationDate { get; set; }
	}
}
