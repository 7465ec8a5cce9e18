/*
 * Holds two read-write selections, one for calculation basis and one for illustration objects.
 */
namespace Cyvovo.Novapoint.Core.IO
{
	public interface ICalculationBasisSerializer
	{
		QuadriSelection CalculationBasisSelection
		{
			get; set;
		}

		QuadriSelection IllustrationObjectSelection
		{
			get; set;
		}
	}
}
