/*
 * Two read-only conversion file names, each paired with an Apply method taking a full file name.
 */
namespace Cyvovo.Novapoint.Core.IO
{
	public interface IConversionFileSerializer
	{
		string ConversionFileToMakeResult
		{
			get;
		}

		void ApplyConversionFileToMakeResult(string fullFileName);


		string ConversionFileToGetInput
		{
			get;
		}

		void ApplyConversionFileToGetInput(string fullFileName);
	}
}
