/*
 * Contract for objects that expose a readable and writable string Id.
 */
namespace AlneRia.Core
{
	public interface IRequireId
	{
		string Id { get; set; }
	}
}
