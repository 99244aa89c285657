/*
 * Plain path, name and type strings, with no serialization attributes.
 */
namespace LaunchPad.Common.DataContracts
{
	public class Node
	{
		public string Path { get; set; }
		public string Name { get; set; }
		public string Type { get; set; }
	}
}
