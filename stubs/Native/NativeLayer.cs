// Stands in for the phone's native layer (ads, analytics, store, game services, sharing) behind ExternalInterfaceHandler.
using System;

namespace NativeBridge
{
	/// <summary>
	/// Prints each request as one "[native]" line and gives the answer the phone would give, or null
	/// when the request gets no answer.
	/// </summary>
	public static class NativeLayer
	{
		/// <summary>
		/// Whether in-app purchases come back paid; false unless a test sets it.
		/// </summary>
		public static bool PurchasesPaid;

		public static string Send(string request, string data)
		{
			Console.WriteLine(string.IsNullOrEmpty(data) ? "[native] " + request : "[native] " + request + " " + data);
			switch (request)
			{
				case "Show_Video_Ads":
				case "FacebookShare":
				case "TwitterShare":
				case "GooglePlusShare":
					return "true";
				case "InAppConsumable":
					return PurchasesPaid ? "true" : "false";
				case "RateApplication":
					return "false";
				case "ApplicationQuit":
					UnityEngine.Application.Quit();
					return null;
				default:
					return null;
			}
		}
	}
}
