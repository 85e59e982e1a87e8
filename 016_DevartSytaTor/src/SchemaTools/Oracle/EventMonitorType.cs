namespace Devart.SytaTor.SchemaTools.Oracle
{
	/// <summary>
	/// What the Event Monitor watches: DBMS_ALERT alerts or DBMS_PIPE pipes.
	/// </summary>
	internal enum EventMonitorType
	{
		Alerts,
		Pipes
	}
}
