/*
 * Defines string keys for indication properties and gathers most of them into the Properties
 * array.
 */
namespace ValteMex.VIM.Common.Constants
{
	public class IndicationProperties
	{
		public static readonly string InstanceType = "InstanceType";
		public static readonly string Action = "Action";
		public static readonly string Name = "Name";
		public static readonly string Success = "Success";
		public static readonly string ResourceType = "ResourceType";
		public static readonly string NewValue = "NewValue";
		public static readonly string OldValue = "OldValue";
		public static readonly string ManagedObjectType = "ManagedObjectType";
		public static readonly string FailureMessage = "FailureMssage";
		public static readonly string AlertName = "AlertName";

		/// <summary>
		/// Holds nine keys in a fixed order; InstanceType is not included, so code walking this
		/// array never sees it.
		/// </summary>
		public static readonly string[] Properties = new[]
			{
				Action,
				Name,
				Success,
				ResourceType,
				NewValue,
				OldValue,
				ManagedObjectType,
				FailureMessage,
				AlertName
			};

	}
}
