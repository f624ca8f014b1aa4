/*
 * Converts any object to an XML string and back into a requested type.
 */
namespace ValteMex.VIM.Common.Serializer
{
	public interface ISerializer
	{
		string ToXmlString(object obj);
		T FromXmlString<T>(string s);
	}
}
