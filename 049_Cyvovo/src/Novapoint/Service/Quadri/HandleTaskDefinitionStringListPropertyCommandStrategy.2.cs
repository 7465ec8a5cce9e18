using System.Linq;
using Cyvovo.Novapoint.Service.Commands;
using TaskPropertyDefinition = Cyvovo.Novapoint.Core.TaskPropertyDefinition;
using QuadriTaskDefinition   = Cyvovo.Novapoint.Core.QuadriTaskDefinition;
using GenericTaskSerializer  = Cyvovo.Beldalio.Core.GenericTaskSerializer;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public partial class HandleTaskDefinitionStringListPropertyCommandStrategy
    {
        /// <summary>
        /// The property of the command's name in the task's type; null when the type has none of that name.
        /// </summary>
        TaskPropertyDefinition getPropertyDefinition(QuadriTaskDefinition taskDefinition, HandleTaskDefinitionStringListPropertyCommand command)
        {
            return new GenericTaskSerializer(taskDefinition.TaskTypeTag).Definition.Properties.FirstOrDefault(property => property.Name == command.PropertyName);
        }
    }
}
