/*
 * Defines a client-to-server purchase message and the string event names that messages report.
 * CSBuyInApp returns CS_BUY_IAP from GetEvent, and SC_BUY_IAP names the matching reply.
 */
namespace LanleFen
{
	public class CSBuyInApp : CSMessage
	{
		public string itemID;

		private int price;

		private string currency;

		private int vipPoint;

		private string where;

		public string transactionID;

		public string purchaseToken;

		/// <summary>
		/// The name the server routes this message by.
		/// </summary>
		public override string GetEvent()
		{
			return Events.CS_BUY_IAP;
		}
	}
	/// <summary>
	/// Names use a CS_ or SC_ prefix to mark the sending side.
	/// </summary>
	public class Events
	{
		public const string CHAT = "chat";

		public const string CS_INIT_SESSION = "cs_init_session";

		public const string SC_INIT_SESSION = "sc_init_session";

		public const string CS_UPDATE_ACCOUNT = "cs_update_account";

		public const string SC_UPDATE_ACCOUNT_RSP = "sc_update_account_rsp";

		public const string SC_CLIENT_CONFIG = "sc_client_config";

		public const string CS_BUY_IAP = "cs_buy_iap";

		/// <summary>
		/// The string value ends in _rsp, but the constant name does not.
		/// </summary>
		public const string SC_BUY_IAP = "sc_buy_iap_rsp";

		public const string CS_END_LEVEL = "cs_end_level";

		public const string SC_END_LEVEL = "sc_end_level_rsp";
	}
}
