/*
 * Holds process-wide settings as static members, readable and writable from anywhere in the
 * program.
 */
namespace AppSetting
{
		public class Setting
		{
			public static string Host { get; set; }
			public static object HomePage = null;
			public static object MemberPage = null;
			public static object SalesPage = null;
			/// <summary>
			/// Host does not default to an entry of this list; it stays null until assigned.
			/// </summary>
			public static string[] HostList = new[] { "http://www.primary-host.example", "http://portal.secondary-host.example" };
			public static string WebSocketPort { get; set; }
    		public static bool IsCoachManager = false;
		}
}
