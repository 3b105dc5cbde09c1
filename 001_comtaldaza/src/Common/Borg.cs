/*
 * Central helper that checks license options, keeps license expiry and version data in the
 * registry, queries a web service for server time, latest version, expiry and messages, and writes
 * audit and error events. The constructor builds each collaborator, refreshes the registry through
 * InitializeVersion, then starts WebCheckStatus on a background delegate call so the web round
 * trip does not block construction. Expiry checks compare the registry value Expires against a
 * local now that is never earlier than the last recorded local or server run time. Any exception
 * during construction is swallowed, which can leave later fields null.
 */
using System;
using System.Windows.Forms;
using System.ServiceProcess;

namespace com.taldaza.Common
{
	/// <summary>
	/// Borg singleton performs common services 
	/// between executables. 
	/// </summary>
	public sealed class Borg
	{
		/// <summary>
		/// Cryptkeeper vars
		/// </summary>
		private static int DORTEBEX_CRYPKEY_OPTION_RENDERER = 7;
		private static int DORTEBEX_CRYPKEY_OPTION_GAIT = 8;
		private static int DORTEBEX_CRYPKEY_OPTION_WIZARD = 15;
	
		/// <summary>
		/// Borg reads the license and see what project
		/// the person is licensed for. Also reads the windows
		/// registry to see if a registered user is allowed to
		/// use DORTEBEX.
		/// </summary>
		public User User;
		private License license;
		private com.taldaza.webservices.apaswizard webservice;
		private Registry reg;
		private DORTEBEXEventLogger eventlog;
		private delegate void Task();
		/// <summary>
		/// Days added to local now for a default expiry when Expires is missing or a newer version
		/// runs.
		/// </summary>
		private int daysOffline = 45;
		/// <summary>
		/// Warning window: WillExpireSoon is true once expiry falls within this many days of local
		/// now.
		/// </summary>
		private int daysWarning = 30;

		public Borg()
		{
			InitializeBorg();
		}

		private void InitializeBorg()
		{
			try
			{
				license = new License();
				webservice = new com.taldaza.webservices.apaswizard();
				webservice.Url="http://webservices.example/webservices/apaswizard.asmx";
				reg = new Registry();
				eventlog = new DORTEBEXEventLogger();
				User = new User();

				InitializeVersion();
                Task StartTask = new Task(this.WebCheckStatus);
				// No callback is given, so the constructor returns at once and the registry values
				// below may change while this instance is already in use.
				StartTask.BeginInvoke(null, null);
			}
			catch{}
		}
		#region License, Registry 
		/// <summary>
		/// Returns true if the license is an DORTEBEX License
		/// </summary>
		/// <param name="log">If true, log the event (failure/success) to the DORTEBEX Audit log</param>
		public bool IsLicensed(bool log)
		{
			bool status = license.CheckOption(Borg.DORTEBEX_CRYPKEY_OPTION_WIZARD);
			// The else pairs with the inner if, so nothing is written when log is false.
			if(log)
				if(!status)
					eventlog.WriteFailureAudit(Application.ProductName + " is not licensed to run on this machine.");
				else
					eventlog.WriteSuccessAudit(Application.ProductName + " version " + Application.ProductVersion + " succesfully started.");
			return status;
		}

		public bool HasExpired()
		{
			DateTime now = GetLocalNow();
			DateTime expires = GetLocalExpirationDate();
			
			// Local now > expiration date = expired
			return now > expires;
		}

		public bool WillExpireSoon()
		{
			// Example: expiry 20 days after local now; local now plus 30 days is past it, so true.
			// At 31 days it is false.
			DateTime willExpire = GetLocalNow().AddDays(daysWarning);
			DateTime expires = GetLocalExpirationDate();

			return (willExpire > expires);
		}

		/// <summary>
		/// Check if the local machine has Wizard rights to run (no webservice trip necessary)
		/// </summary>
		public bool CheckLocalCredentials()
		{
			// A missing value defaults to "False"; Boolean.Parse throws on any text that is not
			// true or false.
			return Boolean.Parse((string)reg.GetValue("Verified", "False"));
		}

		public bool CheckUser()
		{
			// An exception from the web call propagates before the registry is touched, so
			// Verified keeps its previous value.
			bool UserIsVerified = WebCheckUser(User.Email, User.Password);
			
			reg.SetValue("Verified", UserIsVerified);
			reg.SetValue("Last Verified", GetLocalNow().ToString() );
			return UserIsVerified;
		}

		private DateTime GuessNewExpirationDate()
		{
			return GetLocalNow().AddDays(daysOffline);
		}
		public DateTime GetLocalExpirationDate()
		{
			DateTime guess = GuessNewExpirationDate();
			// Without a stored Expires the default is recomputed on each call, so it stays 45 days
			// ahead of local now.
			DateTime expirationStr = Parser.ToDateTime((string)reg.GetValue("Expires", guess.ToString()));
			
			return expirationStr;
		}

		private DateTime GetLocalNow()
		{
			DateTime now = DateTime.Now;
			
			// Missing values default to DateTime.MinValue, which never wins the comparisons below.
			DateTime last_run_local = Parser.ToDateTime((string)reg.GetValue("Last Run", DateTime.MinValue.ToString()));
			DateTime last_run_server = Parser.ToDateTime((string)reg.GetValue("Last Run Server", DateTime.MinValue.ToString()));

			// Local now is the latest of the system clock, Last Run and Last Run Server, so moving
			// the clock back cannot move it earlier; a clock two days behind Last Run yields Last
			// Run.
			if(now < last_run_local) now = last_run_local;
			if(now < last_run_server) now = last_run_server;
			return now;
		}
		/// <summary>
		/// Returns true if the license is a renderer license
		/// </summary>
		public bool IsLicensedRenderer()
		{
			return license.CheckOption(Borg.DORTEBEX_CRYPKEY_OPTION_RENDERER);
		}

		/// <summary>
		/// Returns true if the license is a gait license
		/// </summary>
        public bool IsLicensedGait()
        {
            return license.CheckOption(Borg.DORTEBEX_CRYPKEY_OPTION_GAIT);
        }
		#endregion

		#region Web Methods
		public bool WebCheckSystem(string category, string id)
		{
			bool verified = webservice.CheckSystem(category, id);
			return verified;
		}

		public bool WebCheckUser(string email, string password)
		{
			bool verified = webservice.CheckUser(email, password);
			return verified;
		}
		
		private string WebGetLatestVersion()
		{
			string version = webservice.GetLatestVersion();
			return version;
		}
		private bool WebIsVersionSupported(string version)
		{
			bool supported = webservice.IsVersionSupported(version);
			return supported;
		}
		private DateTime WebGetVersionExpiresBy(string version)
		{
			DateTime expires = webservice.GetVersionExpiresBy(version);
			return expires;
		}
		public string WebGetVersionMessage()
		{
			string message = webservice.GetVersionMessage(Application.ProductVersion);
			return message;
		}
		public DateTime WebGetDateTimeNow()
		{
			DateTime now = webservice.GetDateTimeNow();
			return now;
		}
		#endregion

		#region Internal Methods
		public string GetLocalApplicationVersionExpirationMessage()
		{
			string message = (	"There is a critical update available for DORTEBEX/Wizard version " + Application.ProductVersion + 
								".<br>Example Vendor Ltd. recommends that you update by " + 
								WebGetVersionExpiresBy(Application.ProductVersion).ToLongDateString() + 
								".");
			// A version message stored by WebCheckStatus replaces the built text, but the web
			// service is still called first to build the default, so a failed call throws here.
			message = reg.GetValue("Version Message", message).ToString();
			message = message.Replace("<br>", Environment.NewLine);
			return message;
		}
		public void LogError(string error)
		{
			eventlog.WriteError(error);
		}

		public void LogExit()
		{
			eventlog.WriteInformation(Application.ProductName +" - Application Exit", 102);
		}

		private void StartDORTEBEXService()
		{
			try
			{
				ServiceController service = new ServiceController("DORTEBEX Service");
				service.Start();
			}
			catch {}
		}

		public bool IsLatestVersion()
		{
			// Version strings are compared with string CompareTo; with no Latest Version stored
			// the default is the current version and the result is true.
			return (Application.ProductVersion.CompareTo(reg.GetValue("Latest Version", Application.ProductVersion))) >= 0;
		}

		private void InitializeVersion()
		{
			// A version that compares above the stored Version gets a fresh default expiry before
			// the run time is recorded.
			if(Application.ProductVersion.CompareTo(reg.GetValue("Version", Application.ProductVersion)) > 0)
				reg.SetValue("Expires", GuessNewExpirationDate());
			
			// Last Run only moves forward because GetLocalNow never returns less than the previous
			// Last Run. The final write persists Expires, storing the computed default if none
			// existed.
			reg.SetValue("Last Run", GetLocalNow());
			reg.SetValue("Version", Application.ProductVersion);
			reg.SetValue("Expires", GetLocalExpirationDate());
		}
		public void WebCheckStatus()
		{
			try
			{
				// Each write depends on its web call; a failure stops the remaining writes but
				// keeps those already made, and the exception is discarded. The server's expiry
				// replaces any local guess.
				reg.SetValue("Last Run Server", WebGetDateTimeNow());	
				reg.SetValue("Latest Version", WebGetLatestVersion());
				reg.SetValue("Expires", WebGetVersionExpiresBy(Application.ProductVersion));
				reg.SetValue("Version Message", WebGetVersionMessage());
			}
			catch {}
		}
		#endregion

		#region Protocol Scramble
		public static int Scramble(object param)
		{
			// Integer division truncates toward zero, so hash codes that differ by less than 69
			// can give the same value.
			return param.GetHashCode()/69;
		}
		public static bool VerifyUserRequest(string email, string password, int challenge)
		{
			// The challenge must come from Scramble of email and password concatenated in that
			// order.
			return (challenge == Borg.Scramble(email + password));
		}

		#endregion
	}
}
