/*
 * Writes messages to the Windows event log. Each public method picks an entry type and an event ID
 * and passes through WriteEvent, which registers the source under the log if it does not exist yet
 * and then writes the entry.
 */
using System.Diagnostics;

namespace com.taldaza.Common
{
	/// <summary>
	/// Writes entries to the "DORTEBEX" Windows event log under the "DORTEBEX/Wizard" source.
	/// </summary>
	public class DORTEBEXEventLogger {
		
		#region Constructors

		public DORTEBEXEventLogger() {
			
		}
		
		#endregion
		
		#region Private static initialization
		private static string logName = "DORTEBEX";
		private static string source = "DORTEBEX/Wizard";
		#endregion
		
		#region Public class methods
		public void WriteInformation(string description) {
			this.WriteEvent(description, EventLogEntryType.Information);
		}
		public void WriteInformation(string description, int eventID) {
			this.WriteEvent(description, EventLogEntryType.Information, eventID);
		}
		public void WriteError(string description) {
			this.WriteEvent(description, EventLogEntryType.Error);
		}
		/// <summary>
		/// Success audits use event ID 101 and failure audits use 666, while the overloads that
		/// take no ID write 0.
		/// </summary>
		public void WriteSuccessAudit(string description) {
			this.WriteEvent(description, EventLogEntryType.SuccessAudit, 101);
		}
		public void WriteFailureAudit(string description) {
			this.WriteEvent(description, EventLogEntryType.FailureAudit, 666);
		}
		#endregion
		
		#region Private methods
		private void WriteEvent(string description, EventLogEntryType type) {
			this.WriteEvent(description, type, 0);
		}
		private void WriteEvent(string description, EventLogEntryType type, int eventID) {
			
			// Creating a source writes to the registry, which normally needs administrative
			// rights; once the source exists, later calls skip this step.
			if (!EventLog.SourceExists(source)) {
				EventLog.CreateEventSource(source, logName);
			}

			EventLog myLog = new System.Diagnostics.EventLog();
			myLog.Source = source;

			myLog.WriteEntry(description, type, eventID);
		}
		#endregion
	}
}
