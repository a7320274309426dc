/// <summary>
/// A configuration type that adds nothing to ConfigurationWardrobe.
/// </summary>
public class ConfigurationMakeUp : ConfigurationWardrobe { }
