namespace Bamboo
{
	/// <summary>
	/// Represents an object that has a name and a description.
	/// </summary>
	public interface INamable
	{
		/// <summary>
		/// Gets or sets the name of the object.
		/// </summary>
		string Name { get; set; }

		/// <summary>
		/// Gets or sets the description of the object.
		/// </summary>
		string Description { get; set; }
	}
}
