/*
 * Fills a FormatCommandManager with the built-in command set. It first empties the manager, then
 * registers a prototype command and its XML adapter for each of seven command types. Five of them
 * also get an editing control; TrimSpaces and SwapColumns get none, so FindControlForCommand
 * returns null for those two. The manager's lookups take the first match, so the order of
 * registration here is also the order in which they search.
 */
namespace PriveLiaClassLibrary.PointCloudImport
{
	public class FormatCommandInitializer
	{
		public static void InitializeCommands(FormatCommandManager manager)
		{
			// A null manager is ignored and nothing is reported.
			if (null == manager)
			{
				return;
			}

			// Clearing first means that calling this again replaces the registrations instead of
			// adding a second copy of each.
			manager.ClearCommands();

			InitRemoveLeadingLinesCommand(manager);
			InitRemoveTrailingLinesCommand(manager);
			InitRemoveColumnCommand(manager);
			InitDelimitedSeparatorCommand(manager);
			InitFixedWidthSeparatorCommand(manager);
			InitTrimSpacesCommand(manager);
			InitSwapColumnsCommand(manager);
		}

		private static void InitRemoveLeadingLinesCommand(FormatCommandManager manager)
		{
			// Prototypes go into the manager's Commands, which has no script, so their Script
			// stays null and RemoveLeadingLinesCommand.ToString shows only the name without the
			// count.
			manager.Commands.Add(new RemoveLeadingLinesCommand());
			manager.Adapters.Add(new RemoveLeadingLinesCommandXmlAdapter());
			manager.CommandControls.Add(new RemoveLeadingLinesCommandControl());
		}

		private static void InitRemoveTrailingLinesCommand(FormatCommandManager manager)
		{
			manager.Commands.Add(new RemoveTrailingLinesCommand());
			manager.Adapters.Add(new RemoveTrailingLinesCommandXmlAdapter());
			manager.CommandControls.Add(new RemoveTrailingLinesCommandControl());
		}

		private static void InitRemoveColumnCommand(FormatCommandManager manager)
		{
			manager.Commands.Add(new RemoveColumnCommand());
			manager.Adapters.Add(new RemoveColumnCommandXmlAdapter());
			manager.CommandControls.Add(new RemoveColumnCommandControl());
		}

		private static void InitDelimitedSeparatorCommand(FormatCommandManager manager)
		{
			manager.Commands.Add(new DelimitedSeparatorCommand());
			manager.Adapters.Add(new DelimitedSeparatorCommandXmlAdapter());
			manager.CommandControls.Add(new DelimitedSeparatorCommandControl());
		}

		private static void InitFixedWidthSeparatorCommand(FormatCommandManager manager)
		{
			manager.Commands.Add(new DelimitedFixedWidthCommand());
			manager.Adapters.Add(new DelimitedFixedWidthCommandXmlAdapter());
			manager.CommandControls.Add(new DelimitedFixedWidthCommandControl());
		}

		private static void InitTrimSpacesCommand(FormatCommandManager manager)
		{
			manager.Commands.Add(new TrimSpacesCommand());
			manager.Adapters.Add(new TrimSpacesCommandXmlAdapter());
		}

		private static void InitSwapColumnsCommand(FormatCommandManager manager)
		{
			manager.Commands.Add(new SwapColumnsCommand());
			manager.Adapters.Add(new SwapColumnsCommandXmlAdapter());
		}
	}
}
