/*
 * Pairs a role string with an expiration time as the data of an API key request.
 */
using System;

namespace Devart.SytaTor.Copilot.Client.Admin
{
	public class ApiKeyRequest
	{
		public string Role { get; set; }

		public DateTime Expiration { get; set; }
	}
}
