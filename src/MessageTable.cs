/*
 * A fixed table of eight user-facing strings, file names and format patterns, filled once by the
 * static constructor. Callers read them through the Messages array using the named index
 * constants.
 */
using System;

namespace SmartReg
{
	class MessageTable
	{
		/// <summary>
		/// Every index constant below must stay under this size. Adding an entry without raising it
		/// makes the static constructor throw, which breaks any later use of the class.
		/// </summary>
		const int N_ENTRIES = 8;

        internal const int TrialExpiredIndex = 0;
        internal const int PurchaseMessageIndex = 1;

        internal const int AppNameIndex = 2;
        internal const int ChangeLogIndexFileIndex = 3;
        internal const int ChangeLogDataFileIndex = 4;
        internal const int TimestampFormatIndex = 5;
        internal const int UndoPromptIndex = 6;
        internal const int RedoPromptIndex = 7;

        /// <summary>
        /// The array is static and writable, so any code in the assembly can replace an entry after
        /// startup.
        /// </summary>
        internal static String[] Messages = new string[N_ENTRIES];
        static MessageTable()
        {
            Messages[TrialExpiredIndex] = "Thank you for trying SmartReg. Your trial period has expired. \n\nTo continue using SmartReg, please purchase the full version";
            Messages[PurchaseMessageIndex] = " from www.northwindlabs.example.";
            Messages[AppNameIndex] = "SmartReg";
            Messages[ChangeLogIndexFileIndex] = "ChangeLog.idx";
            Messages[ChangeLogDataFileIndex] = "ChangeLog.dat";
            // This DateTime pattern gives a fourteen-digit timestamp with no separators.
            Messages[TimestampFormatIndex] = "yyyyMMddHHmmss";
            // Both prompts hold a {0} placeholder for String.Format to fill with the operation's
            // description.
            Messages[UndoPromptIndex] = "This will undo the following operation: {0}.\n\nDo you want to continue?";
            Messages[RedoPromptIndex] = "This will redo the following operation: {0}.\n\nDo you want to continue?";                        
        }
    }
}
