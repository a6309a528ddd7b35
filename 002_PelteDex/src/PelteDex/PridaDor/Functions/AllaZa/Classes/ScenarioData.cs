namespace PelteDex.PridaDor.Functions.AllaZa.Classes;

/// <summary>
/// Represents a scenario with a name for display in the ComboBox
/// </summary>
public class ScenarioData
{
	/// <summary>
	/// Initializes a new instance of ScenarioData
	/// </summary>
	/// <param name="name">The name of the scenario</param>
	public ScenarioData(string name)
	{
		// The name is stored as given; null is allowed, and ToString then returns null.
		Name = name;
	}
	
	/// <summary>
	/// Gets or sets the name of the scenario
	/// </summary>
	public string Name { get; set; }
	
	/// <summary>
	/// Returns the name for display purposes
	/// </summary>
	/// <returns>The name of the scenario</returns>
	public override string ToString()
	{
		// The ComboBox shows this text, so renaming changes what the user sees.
		return Name;
	}
}
