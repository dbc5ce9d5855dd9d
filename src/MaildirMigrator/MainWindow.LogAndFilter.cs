/*
 * Builds a quoted, comma-separated summary row from a MAPI message, appends log lines to a file
 * and then to the on-screen log through AddLogRow, and decides whether a message passes the user's
 * filters. IsEmailFiltered reads the filter checkboxes, text boxes and date pickers declared here,
 * counts how many criteria are enabled and how many match, and accepts a message only when every
 * enabled criterion matches. Errors in every method are swallowed rather than raised to callers.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace MaildirMigrator
{
    partial class MainWindow
    {
		/// <summary>
		/// Filter controls read by IsEmailFiltered: CheckBox1 with TextBox3 filters the subject,
		/// CheckBox5 with TextBox5 the passed strFlWhereTo string, CheckBox2 with TextBox4 the To
		/// line, and CheckBox3 with DateTimePicker1 and DateTimePickerSent a day range.
		/// </summary>
		private System.Windows.Forms.CheckBox CheckBox5;
		private System.Windows.Forms.TextBox TextBox5;
		private System.Windows.Forms.CheckBox CheckBox3;
		private System.Windows.Forms.TextBox TextBox4;
		private System.Windows.Forms.DateTimePicker DateTimePickerSent;
		private System.Windows.Forms.TextBox TextBox3;
		private System.Windows.Forms.DateTimePicker DateTimePicker1;
		private System.Windows.Forms.CheckBox CheckBox1;
		private System.Windows.Forms.CheckBox CheckBox2;


		// Create list of mbox contents
		private string BuildMboxListInfo(Aspose.Email.Mapi.MapiMessage msg)
        {
			// Each of the six fields below is appended as a quoted value plus a trailing comma,
			// and a field that throws still appends an empty quoted pair, so the columns keep
			// their positions; a message whose Cc throws still ends with an empty pair and a
			// comma.
			string strContent = "";
			try
			{
				System.Char c = (char)34; // quote
				System.Char d = (char)44; // comma

				// Sent Date
				try
				{
					System.DateTime sentDate = msg.DeliveryTime;
					strContent = "" + strContent + c.ToString() + sentDate + c.ToString() + d.ToString();
				}
				catch
				{
					strContent = "" + strContent + c.ToString() + c.ToString() + d.ToString();
				}

				// Subject
				try
				{
					strContent = "" + strContent + c.ToString() + msg.Subject.Replace(StringTable.Get(32536), "") + c.ToString() + d.ToString();
				}
				catch
				{
					strContent = "" + strContent + c.ToString() + c.ToString() + d.ToString();
				}

				// Body
				try
				{
					string strBody = msg.Body;
					strBody = strBody.Replace(StringTable.Get(32536), "");
					// The body is capped at 32500 characters, so a 40000-character body keeps only
					// its first 32500.
					if (strBody.Length > 32500) strBody = strBody.Remove(32500);
					strContent = "" + strContent + c.ToString() + strBody + c.ToString() + d.ToString();
				}
				catch
				{
					strContent = "" + strContent + c.ToString() + c.ToString() + d.ToString();
				}

				// From
				try
				{
					string strValue = msg.SenderEmailAddress;
					strValue = strValue.Replace(StringTable.Get(32536), "");
					strValue = strValue.Replace(StringTable.Get(34430), StringTable.Get(34433));
					strContent = "" + strContent + c.ToString() + strValue + c.ToString() + d.ToString();
				}
				catch
				{
					strContent = "" + strContent + c.ToString() + c.ToString() + d.ToString();
				}

				// To
				try
				{
					string strValue = msg.DisplayTo;
					strValue = strValue.Replace(StringTable.Get(32536), "");
					strValue = strValue.Replace(StringTable.Get(34430), StringTable.Get(34433));
					strContent = "" + strContent + c.ToString() + strValue + c.ToString() + d.ToString();
				}
				catch
				{
					strContent = "" + strContent + c.ToString() + c.ToString() + d.ToString();
				}

				// Cc
				try
				{
					string strValue = msg.DisplayCc;
					strValue = strValue.Replace(StringTable.Get(32536), "");
					strValue = strValue.Replace(StringTable.Get(34430), StringTable.Get(34433));
					strContent = "" + strContent + c.ToString() + strValue + c.ToString() + d.ToString();
				}
				catch
				{
					strContent = "" + strContent + c.ToString() + c.ToString() + d.ToString();
				}
			}
			catch
			{
			}
			// If the outer block fails, whatever part of the row was built so far is returned.
			return strContent;
		}

		private void WriteToLogFile(string logMessage)
		{
			try
			{
				FileStream FS = null;

				// The log file sits under strLogPath with a name taken from the string table.
				string strFile = strLogPath + StringTable.Get(5107);
				FileInfo FI;
				FI = new FileInfo(strFile);
				// A missing file is created; an existing one is opened in append mode, so earlier
				// entries stay.
				if (!FI.Exists)
				{
					FS = FI.Create();
				}
				else
				{
					FS = new FileStream(strFile, FileMode.Append);
				}

				StreamWriter sw = new StreamWriter(FS);
				sw.WriteLine(logMessage);
				// Closing the writer flushes the line to disk; AddLogRow only runs after the write
				// succeeds, because any exception jumps past it.
				sw.Close();
				AddLogRow(logMessage);
			}
			catch
			{}
		}

		// Filter emails
		bool IsEmailFiltered(Aspose.Email.Mapi.MapiMessage msg, string strFlWhereTo, DateTime FlDate)
		{
			string strSubject = msg.Subject;
			string strWhereTo = string.Empty;
			try
			{
				strWhereTo = strFlWhereTo;
			}
			catch {}
			string strTo = string.Empty;
			try
			{
				strTo = msg.DisplayTo;
			}
			catch {}

			// flDate keeps the passed date unless its string form equals a table string, in which
			// case the message's delivery day is used.
			DateTime flDate = FlDate;
			if (FlDate.ToString() != StringTable.Get(34436)) flDate = FlDate; else flDate = msg.DeliveryTime.Date;

			// iQty counts the enabled criteria and iMatchCnt counts those that matched; an
			// exception after iQty is raised leaves that criterion counted but unmatched.
			int iQty = 0;
			int iMatchCnt = 0;
			try
			{
				if (CheckBox1.Checked)
				{
					iQty = iQty + 1;
					if (strSubject.Length > 0)
					{
						// Characters that are not allowed in file names are turned into
						// underscores before the search, and the search text itself is left as
						// typed.
						strSubject = strSubject.Trim();
						strSubject = strSubject.Replace(':', '_');
						strSubject = strSubject.Replace('*', '_');
						strSubject = strSubject.Replace('?', '_');
						strSubject = strSubject.Replace('>', '_');
						strSubject = strSubject.Replace('<', '_');
						strSubject = strSubject.Replace('|', '_');
						strSubject = strSubject.Replace('\"', '_');
						strSubject = strSubject.Replace('\\', '_');
						strSubject = strSubject.Replace('/', '_');
						strSubject = strSubject.Replace('\t', '_');
						strSubject = strSubject.Replace('\n', '_');
					}
					string strLook = TextBox3.Text;
					// An enabled criterion with an empty field or an empty search box counts as a
					// miss.
					if ((strSubject.Length > 0) && (strLook.Length > 0))
					{
						// Lower-casing both sides makes this a case-insensitive substring test, so
						// "Invoice" matches "re: invoice 12".
						if (strSubject.ToLower().IndexOf(strLook.ToLower(), 0) != -1)
						{ // positive
							iMatchCnt = iMatchCnt + 1;
						}
					}
				}
			}
			catch {}

			try
			{
				// This criterion tests the caller's strFlWhereTo string rather than a field of the
				// message.
				if (CheckBox5.Checked)
				{
					iQty = iQty + 1;
					if (strWhereTo.Length > 0)
					{
						strWhereTo = strWhereTo.Trim();
						strWhereTo = strWhereTo.Replace(':', '_');
						strWhereTo = strWhereTo.Replace('*', '_');
						strWhereTo = strWhereTo.Replace('?', '_');
						strWhereTo = strWhereTo.Replace('>', '_');
						strWhereTo = strWhereTo.Replace('<', '_');
						strWhereTo = strWhereTo.Replace('|', '_');
						strWhereTo = strWhereTo.Replace('\"', '_');
						strWhereTo = strWhereTo.Replace('\\', '_');
						strWhereTo = strWhereTo.Replace('/', '_');
						strWhereTo = strWhereTo.Replace('\t', '_');
						strWhereTo = strWhereTo.Replace('\n', '_');
					}
					string strLook = TextBox5.Text;
					if ((strWhereTo.Length > 0) && (strLook.Length > 0))
					{
						if (strWhereTo.ToLower().IndexOf(strLook.ToLower(), 0) != -1)
						{ // positive
							iMatchCnt = iMatchCnt + 1;
						}
					}
				}
			}
			catch {}

			try
			{
				if (CheckBox2.Checked)
				{
					iQty = iQty + 1;
					if (strTo.Length > 0)
					{
						strTo = strTo.Trim();
						strTo = strTo.Replace(':', '_');
						strTo = strTo.Replace('*', '_');
						strTo = strTo.Replace('?', '_');
						strTo = strTo.Replace('>', '_');
						strTo = strTo.Replace('<', '_');
						strTo = strTo.Replace('|', '_');
						strTo = strTo.Replace('\"', '_');
						strTo = strTo.Replace('\\', '_');
						strTo = strTo.Replace('/', '_');
						strTo = strTo.Replace('\t', '_');
						strTo = strTo.Replace('\n', '_');
					}
					string strLook = TextBox4.Text;
					if ((strTo.Length > 0) && (strLook.Length > 0))
					{
						if (strTo.ToLower().IndexOf(strLook.ToLower(), 0) != -1)
						{ // positive
							iMatchCnt = iMatchCnt + 1;
						}
					}
				}
			}
			catch {}

			try
			{
				if (CheckBox3.Checked)
				{
					iQty = iQty + 1; // "sent date"
					System.DateTime dtFrom = DateTimePicker1.Value;
					System.DateTime dtTill = DateTimePickerSent.Value;

					// Times are dropped, so the range is inclusive by whole day: DateTimePicker1
					// gives the lower bound and DateTimePickerSent the upper; from 1 March to 31
					// March accepts an email from 31 March at 23:00.
					System.DateTime dTill = new DateTime(dtFrom.Year, dtFrom.Month, dtFrom.Day);
					System.DateTime dEmail = new DateTime(flDate.Year, flDate.Month, flDate.Day);
					Int32 iRetVal = DateTime.Compare(dEmail, dTill);
					if (iRetVal >= 0)
					{ // positive
						System.DateTime dFrom = new DateTime(dtTill.Year, dtTill.Month, dtTill.Day);
						iRetVal = DateTime.Compare(dEmail, dFrom);
						if (iRetVal <= 0)
						{ // positive
							iMatchCnt = iMatchCnt + 1;
						}
					}
				}
			}
			catch {}

			// With no criteria enabled, every message passes.
			if (iQty == 0) return true;

			// All enabled criteria must match: with two enabled and one matched, 1 differs from 2
			// and the message is rejected.
			if (iMatchCnt > 0)
			{
				if (iQty == iMatchCnt)
				{
					return true;
				}
			}
			return false;
		}
    }
}
