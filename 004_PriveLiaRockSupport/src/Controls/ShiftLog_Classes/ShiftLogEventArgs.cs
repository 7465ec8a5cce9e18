/*
 * Declares the handler signature for file add requests, taking a sender and EventArgs.
 */
using System;

namespace PriveLia.RockSupport.Controls.ShiftLog_Classes
{

	public delegate void FileAddRequestHandler(object oSender, EventArgs eEA);

}
