using System;
using System.Text;
using Devart.Shell;

namespace Devart.SytaTor
{
	public static class SytaTorUtils
	{
		/// <summary>
		/// The name of an object type's image (ServiceManager.Images).
		/// </summary>
		public static string GetImageByType(string typeName)
		{
			return typeName;
		}

		/// <summary>
		/// The option's value in the group; defaultValue when there is no group or it holds no such
		/// option.
		/// </summary>
		public static T GetOptionValue<T>(IOptionGroup options, string optionName, T defaultValue)
		{
			if (options == null || !options.IsOptionSupported(optionName))
			{
				return defaultValue;
			}
			object value = options.GetValue(optionName);
			return value is T typed ? typed : defaultValue;
		}

		/// <summary>
		/// The comment a generated script starts with: when, and on which connection and server.
		/// </summary>
		public static string GenerateScriptHeader(IDataConnectionSupport connection, bool includeDatabase)
		{
			StringBuilder header = new StringBuilder();
			header.AppendLine("--");
			header.AppendFormat("-- Script generated {0:yyyy-MM-dd HH:mm:ss}", DateTime.Now).AppendLine();
			header.AppendFormat("-- Connection: {0}", connection.DataConnection?.Name).AppendLine();
			header.AppendFormat("-- Server version: {0}", connection.ServerInformation.ServerVersion).AppendLine();
			if (includeDatabase)
			{
				header.AppendFormat("-- Database: {0}", connection.Database).AppendLine();
			}
			header.Append("--");
			return header.ToString();
		}
	}
}
