/*
 * Builds the user-facing failure report for the fmrt runtime and raises it as a RuntimeException.
 * Each numbered message is fetched from the "fmrt" MessageBundle in the current Culture and
 * prefixed with a TIRMnnnE code. DoErrorMessage(GlobData) reads the status, last status, error
 * text and view-overflow flag from the error data. It then appends header lines, cause-specific
 * lines, optional formatted abort text and closing lines in a fixed order, and throws the whole
 * text. Append and Appendln build onto one shared StringBuilder, so the report reflects every call
 * made since the last reset.
 */
using System;
using System.Text;
using System.Collections.Generic;
using bravavia.gen.abrt;
using bravavia.gen.localizationrt;

namespace bravavia.gen.fmrt
{
    [Serializable]
    public class ErrorMessage
    {
        public static int MSG_DEFAULT = 0;
        public static int MSG_APPL_FAILED = 30;
        public static int MSG_DATA_FOLLOW = 31;
        public static int MSG_LAST_AB_ID = 32;
        public static int MSG_LAST_AB_NAME = 33;
        public static int MSG_LAST_DB_ST = 34;
        public static int MSG_CURR_STATEMENT = 35;
        public static int MSG_VIEW_OVERFLOW = 36;
        public static int MSG_ERR_ENCOUNTERED = 37;
        public static int MSG_FATAL_DB_ERR = 38;
        public static int MSG_DB_STATUS = 39;
        public static int MSG_VALUES_MISMATCH = 40;
        public static int MSG_DATA_MISMATCH = 41;
        public static int MSG_PRESS_OK = 44;
        public static int MSG_DOESNT_MATCH = 45;
        public static int MSG_PROCESSING_TERM = 46;
        public static int MSG_DURATION_ERROR = 146;
        public static int MSG_FUNCTION_ERROR = 149;
        public static int MSG_RESTRICT_ERROR = 152;
        public static int MSG_ALLOC_FAILED = 153;
        public static int MSG_UNEXPECTED_EXCEPTION = 157;
        public static int MSG_CLIENT_COMMUNICATION = 158;
        public static int MSG_SERVER_COMMUNICATION = 159;
        public static int MSG_RETRY_EXCEEDED = 161;
        public static int MSG_ABORT_DBMS_MSG = 162;
        public static int MSG_ABORT_USER_MSG = 163;
        public static int MSG_ABORT_NO_DBMS_MSG = 164;
        public static int MSG_SERVER_ERROR = 165;

        private string _Culture;

        /// <summary>
        /// Shared buffer for every Append and Appendln call. Only the DoErrorMessage methods clear
        /// it.
        /// </summary>
        private StringBuilder _Message = new StringBuilder();
        public StringBuilder Message
        {
            get { return (_Message); }
        }

        public string Culture
        {
            get { return (_Culture); }
            set { _Culture = value; }
        }

        public ErrorMessage()
        {
        }

        /// <summary>
        /// Private, so this construction path is only usable from inside the class. Culture is
        /// still null here.
        /// </summary>
        private ErrorMessage(string message)
        {
            Append(message);
        }

        public void Append(string message)
        {
            _Message.Append(message);
        }

        /// <summary>
        /// Each Appendln variant adds a single "\n" after its text. Appendln("") therefore writes a
        /// bare line break.
        /// </summary>
        public void Appendln(string message)
        {
            Append(message);
            _Message.Append("\n");
        }

        public void Append(StringBuilder message)
        {
            _Message.Append(message.ToString());
        }

        public void Appendln(StringBuilder message)
        {
            Append(message);
            _Message.Append("\n");
        }

        public void Append(int messageNumber)
        {
            Append(messageNumber, (string[])null);
        }

        /// <summary>
        /// Looks up the text first, then zero-pads the number to three digits in the prefix. For
        /// example, 5 gives "TIRM005E: ", 31 gives "TIRM031E: " and 146 gives "TIRM146E: ". Numbers
        /// of 1000 or more are written unpadded with all their digits. A null parms array is passed
        /// through to MessageBundle unchanged.
        /// </summary>
        public void Append(int messageNumber, string[] parms)
        {
            string msg = MessageBundle.GetMessage("fmrt", messageNumber, parms, _Culture);

            if (messageNumber < 10)
            {
                _Message.Append("TIRM00" + messageNumber + "E: " + msg);
            }
            else
            {
                if (messageNumber < 100)
                {
                    _Message.Append("TIRM0" + messageNumber + "E: " + msg);
                }
                else
                {
                    _Message.Append("TIRM" + messageNumber + "E: " + msg);
                }
            }
        }

        public void Appendln(int messageNumber)
        {
            Appendln(messageNumber, (string[])null);
        }

        public void Appendln(int messageNumber, string[] parms)
        {
            Append(messageNumber, parms);
            _Message.Append("\n");
        }

        /// <summary>
        /// Clears the buffer before throwing, so the exception carries only the given text and
        /// nothing accumulated earlier.
        /// </summary>
        public void DoErrorMessage(string message)
        {
            _Message.Remove(0, _Message.Length);
            throw new RuntimeException(message);
        }

        /// <summary>
        /// When status is two spaces and both the error-encountered and view-overflow flags are a
        /// single space, it returns quietly without throwing. In every other case it ends by
        /// throwing the assembled report.
        /// </summary>
        public void DoErrorMessage(GlobData globData)
        {
            if (globData.GetErrorData().GetStatus().Equals("  ") &&
                    globData.GetErrorData().GetErrorEncountered() == ' ' &&
                    globData.GetErrorData().GetViewOverflow() == ' ')
            {
                return;
            }

            // Culture is taken from the state data before any lookup, so every numbered line in
            // this report is localised the same way.
            _Culture = globData.GetStateData().Culture;

            _Message.Remove(0, _Message.Length);

            Appendln(MSG_APPL_FAILED);
            Appendln(MSG_DATA_FOLLOW);
            Appendln(MSG_LAST_AB_ID, new string[] { globData.GetStateData().GetCurrentABId() });
            Appendln(MSG_LAST_AB_NAME, new string[] { globData.GetStateData().GetCurrentABName() });

            // The last-DB-statement and current-statement lines are left out only when an error
            // was encountered with last status "AE". In that case the allocation-failure branch
            // below reports the error instead.
            if (globData.GetErrorData().GetErrorEncountered() == 'Y' &&
                globData.GetErrorData().GetLastStatus().Equals("AE"))
            {
            }
            else
            {
                Appendln(MSG_LAST_DB_ST, new string[] { Convert.ToString(globData.GetDBMSData().GetActionId()) });
                Appendln(MSG_CURR_STATEMENT, new string[] { globData.GetStateData().GetLastStatementNumber() });
            }
            if (globData.GetErrorData().GetViewOverflow() != ' ')
            {
                Appendln(MSG_VIEW_OVERFLOW);
            }
            if (globData.GetErrorData().GetErrorEncountered() == 'Y')
            {
                Appendln(MSG_ERR_ENCOUNTERED);
                // Last statuses "IE" and "DE" share one branch. It reports the function name under
                // either the function-error or the duration-error number, followed by the raw
                // error text.
                bool isFunction = globData.GetErrorData().GetLastStatus().Equals("IE");
                bool isDuration = globData.GetErrorData().GetLastStatus().Equals("DE");
                if (isFunction || isDuration)
                {
                    if (isFunction)
                    {
                        Appendln(MSG_FUNCTION_ERROR, new string[] { globData.GetErrorData().GetFunctionName() });
                    }
                    else
                    {
                        Appendln(MSG_DURATION_ERROR, new string[] { globData.GetErrorData().GetFunctionName() });
                    }
                    Appendln(globData.GetErrorData().GetErrorMessage());
                }
                else if (globData.GetErrorData().GetLastStatus().Equals("AE"))
                {
                    Appendln(MSG_ALLOC_FAILED);
                    Appendln(globData.GetErrorData().GetErrorMessage());
                }
                else if (globData.GetErrorData().GetLastStatus().Equals("UE"))
                {
                    Appendln(MSG_UNEXPECTED_EXCEPTION);
                    Appendln(globData.GetErrorData().GetErrorMessage());
                }
                else if (globData.GetErrorData().GetLastStatus().Equals("CC"))
                {
                    Appendln(MSG_CLIENT_COMMUNICATION);
                    Appendln(globData.GetErrorData().GetErrorMessage());
                }
                else if (globData.GetErrorData().GetLastStatus().Equals("SC"))
                {
                    Appendln(MSG_SERVER_COMMUNICATION);
                    Appendln(globData.GetErrorData().GetErrorMessage());
                }
                else if (globData.GetErrorData().GetLastStatus().Equals("SE"))
                {
                    Appendln(MSG_SERVER_ERROR);
                    Appendln(globData.GetErrorData().GetErrorMessage());
                }
            }

            // Status "FE" and status "DB" produce the same two lines: the fatal-database message
            // and the last status.
            if (globData.GetErrorData().GetStatus().Equals("FE"))
            {
                Appendln(MSG_FATAL_DB_ERR);
                Appendln(MSG_DB_STATUS, new string[] { globData.GetErrorData().GetLastStatus() });
            }
            else if (globData.GetErrorData().GetStatus().Equals("DB"))
            {
                Appendln(MSG_FATAL_DB_ERR);
                Appendln(MSG_DB_STATUS, new string[] { globData.GetErrorData().GetLastStatus() });
            }
            else
            {
                if (globData.GetErrorData().GetStatus().Equals("AB"))
                {
                    Appendln(MSG_ABORT_DBMS_MSG);
                    // For status "AB", an empty last status adds the no-DBMS-message line before
                    // the status line is printed.
                    if (globData.GetErrorData().GetLastStatus().Equals(""))
                    {
                        Appendln(MSG_ABORT_NO_DBMS_MSG);
                    }
                    Appendln(MSG_DB_STATUS, new string[] { globData.GetErrorData().GetLastStatus() });

                }
                else if (globData.GetErrorData().GetStatus().Equals("AM"))
                {
                    Appendln(MSG_ABORT_USER_MSG);
                    FormatAbortMsg(globData);
                    Appendln(MSG_DB_STATUS, new string[] { globData.GetErrorData().GetLastStatus() });
                }
                else if (globData.GetErrorData().GetStatus().Equals("RT"))
                {
                    Appendln(MSG_RETRY_EXCEEDED);
                    Appendln(MSG_DB_STATUS, new string[] { globData.GetErrorData().GetLastStatus() });
                }
            }
            // These last-status codes add a single mismatch or restriction line. Three of them
            // include the DBMS attribute id as the parameter.
            if (globData.GetErrorData().GetLastStatus().Equals("IA"))
            {
                Appendln(MSG_DATA_MISMATCH, new string[] { Convert.ToString(globData.GetDBMSData().GetAttributeId()) });
            }
            else if (globData.GetErrorData().GetLastStatus().Equals("BT"))
            {
                Appendln(MSG_DOESNT_MATCH, new string[] { Convert.ToString(globData.GetDBMSData().GetAttributeId()) });
            }
            else if (globData.GetErrorData().GetLastStatus().Equals("BP"))
            {
                Appendln(MSG_VALUES_MISMATCH, new string[] { Convert.ToString(globData.GetDBMSData().GetAttributeId()) });
            }
            else if (globData.GetErrorData().GetLastStatus().Equals("RE"))
            {
                Appendln(MSG_RESTRICT_ERROR);
            }
            // Expanded, the raw error text is added when any of these holds. The last status is
            // "DB" and the status is not "AM". Or the last status is "DT", "DF" or "NU". Or the
            // status is "AB" and the last status is not two spaces. For example, status "AB" with
            // last status "XX" adds the text, while status "AM" with last status "DB" does not.
            if (!((!globData.GetErrorData().GetLastStatus().Equals("DB") || globData.GetErrorData().GetStatus().Equals("AM"))
                    && (!globData.GetErrorData().GetLastStatus().Equals("DT"))
                    && (!globData.GetErrorData().GetLastStatus().Equals("DF"))
                    && (!globData.GetErrorData().GetLastStatus().Equals("NU"))
                    && ((!globData.GetErrorData().GetStatus().Equals("AB"))
                            || (globData.GetErrorData().GetLastStatus().Equals("  ")))))
            {
                Appendln(globData.GetErrorData().GetErrorMessage());
            }
            Appendln(MSG_PROCESSING_TERM);
            Appendln(MSG_PRESS_OK);

            // The exception text is the whole buffer. The buffer is not cleared here, so it still
            // holds the report after the throw.
            throw new RuntimeException(_Message.ToString());
        }

        /// <summary>
        /// Splits the user abort text into lines for the report. Codes 10, 12 and 13 end the
        /// current line, a tab becomes four spaces, and a NUL character stops the scan. Each piece
        /// goes through FormatAbortMsgSegment for wrapping, and the method always ends with a line
        /// break.
        /// </summary>
        private void FormatAbortMsg(GlobData globData)
        {
            string message = globData.GetErrorData().GetErrorMessage();
            char[] cs = message.ToCharArray();
            bool stop = false;
            int start = 0;
            int i = 0;
            for (i = start; i < message.Length; i++)
            {
                switch (Convert.ToInt32(cs[i]))
                {
                    case 10:
                    case 12:
                    case 13:

                        if (start < i)
                        {
                            FormatAbortMsgSegment(message.Substring(start, i - start));
                        }
                        Appendln("");
                        i++;
                        start = i;
                        break;
                    // A tab appends the pending text plus four spaces without a line break, so the
                    // text after it continues on the same line.
                    case 9:
                        if (start < i)
                        {
                            FormatAbortMsgSegment(message.Substring(start, i - start) + "    ");
                        }
                        else
                        {
                            FormatAbortMsgSegment("    ");
                        }
                        i++;
                        start = i;
                        break;
                    // NUL ends scanning at once. The loop breaks on the stop flag, and only the
                    // remainder check below still runs.
                    case 0:
                        stop = true;
                        --i;
                        break;
                    default:
                        break;
                }
                if (stop)
                {
                    break;
                }
            }

            if (start < i && start < message.Length)
            {
                FormatAbortMsgSegment(message.Substring(start, i - start));
            }
            Appendln("");
        }

        /// <summary>
        /// Wraps at 79 characters by recursion. Every full 79-character chunk ends with a line
        /// break, and the final shorter piece is appended without one. For example, 200 characters
        /// become lines of 79 and 79, followed by 42 characters with no break.
        /// </summary>
        private void FormatAbortMsgSegment(string s)
        {
            if (s.Length > 79)
            {
                Appendln(s.Substring(0, 79));
                FormatAbortMsgSegment(s.Substring(79));
            }
            else
            {
                Append(s);
            }
        }
    }
}
