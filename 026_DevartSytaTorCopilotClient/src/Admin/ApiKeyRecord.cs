/*
 * Holds one API key entry: its numeric id, the key string, a license number and an expiration
 * date.
 */
using System;

namespace Devart.SytaTor.Copilot.Client.Admin
{
	public class ApiKeyRecord
	{
		public int Id { get; set; }

		public string Key { get; set; }

		public string LicenseNumber { get; set; }
		public DateTime ExpirationDate { get; set; }
	}
}
