/*
 * Interface whose one method, ReadFromTemplate, takes no arguments and returns nothing.
 */
namespace Cyvovo.Beldalio.TaskUpgrading
{
    internal interface TaskUpgradeFromTemplateUtil
    {
        void ReadFromTemplate();
    }
}
