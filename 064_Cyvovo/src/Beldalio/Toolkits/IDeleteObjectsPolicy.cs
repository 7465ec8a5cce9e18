/*
 * Policy for deleting features and net elements from the selected tasks of a task definition; two
 * methods check for read-only items first, and two delete and return the deleted ids through a ref
 * list.
 */
using Cyvovo.Beldalio.Core;
using System.Collections.Generic;
using QuadriTaskDefinition = Cyvovo.Novapoint.Core.QuadriTaskDefinition;

namespace Cyvovo.Beldalio.Toolkits
{
    public interface IDeleteObjectsPolicy
    {
        bool ContainsReadOnlyFeaturesForTasks(QuadriTaskDefinition taskDefinition, List<int> selectedTasks);

        bool ContainsReadOnlyNetElementsForTasks(QuadriTaskDefinition taskDefinition, List<int> selectedTasks);

        bool DeleteFeaturesFromTasks(QuadriTaskDefinition taskDefinition, List<int> selectedTasks, ref List<int> deletedFeatureIds);

        bool DeleteNetElementsFromTasks(QuadriTaskDefinition taskDefinition, List<int> selectedTasks, ref List<int> deletedNetElementIds);

    }
}
