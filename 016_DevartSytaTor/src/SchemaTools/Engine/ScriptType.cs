namespace Devart.SytaTor.SchemaTools
{
	/// <summary>
	/// What a script builder writes: Full is a whole script, its objects' DDL and data.
	/// </summary>
	public enum ScriptType
	{
		Full
	}
}
