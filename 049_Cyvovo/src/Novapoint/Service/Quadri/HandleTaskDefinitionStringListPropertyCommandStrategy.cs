/*
 * Reads and edits one string-list property stored in the last execution of a task definition: get,
 * insert, update and delete by index. Each operation finds the task by GUID, resolves the property
 * definition through getPropertyDefinition, and requires the STRING_LIST datatype and an existing
 * last execution. It then builds a GenericTaskSerializer for the task's type tag and initializes
 * it with that execution before reading the list. The three edit operations write the changed list
 * back through SetStringListProperty. Each operation returns false when any lookup, type check or
 * index check fails.
 */
using System;
using System.Collections.Generic;
using Cyvovo.Novapoint.Service.Commands;
using Cyvovo.Novapoint.Service.Server.CommandStrategies;
using TaskPropertyDefinition = Cyvovo.Novapoint.Core.TaskPropertyDefinition;
using QuadriTaskDefinition   = Cyvovo.Novapoint.Core.QuadriTaskDefinition;
using GenericTaskSerializer  = Cyvovo.Beldalio.Core.GenericTaskSerializer;
using QuadriTaskExecution    = Cyvovo.Novapoint.Core.QuadriTaskExecution;
using QuadriModel            = Cyvovo.Novapoint.Core.QuadriModel;

namespace Cyvovo.Novapoint.Service.Quadri
{
    public partial class HandleTaskDefinitionStringListPropertyCommandStrategy : ServerCommandInvokerStrategy
    {
        protected log4net.ILog m_log;

        public HandleTaskDefinitionStringListPropertyCommandStrategy()
            : base()
        {

            m_log = log4net.LogManager.GetLogger(typeof(HandleTaskDefinitionStringListPropertyCommandStrategy));
        }


        /// <summary>
        /// Returns the element at command.Index in result.PropertyValue. With the list ["a","b"],
        /// Index 1 gives "b", while Index 2 or -1 gives false and leaves the result unchanged.
        /// </summary>
        bool getPropertyValue(QuadriModel model,
            HandleTaskDefinitionStringListPropertyCommand command,
            HandleTaskDefinitionStringListPropertyCommandResult result)
        {
			Guid tTaskGuid = command.TaskGUID;
			QuadriTaskDefinition tTaskDefinition = model.TaskTree.TaskIndex.FindTaskDefinition(tTaskGuid);
            if(null == tTaskDefinition)
            {
                return false;
            }

			TaskPropertyDefinition tTaskPropertyDefinition =
                this.getPropertyDefinition(tTaskDefinition, command);
            if(null == tTaskPropertyDefinition)
            {
                return false;
            }
            // Any other datatype is rejected before the serializer is asked for a string list.
            if(tTaskPropertyDefinition.Datatype != Core.TaskPropertyType.STRING_LIST)
            {
                return false;
            }
            QuadriTaskExecution tTaskExecution = tTaskDefinition.LastExecution;
            if (tTaskExecution == null)
            {
                return false;
            }

			GenericTaskSerializer tTaskSerializer = 
                new GenericTaskSerializer(tTaskDefinition.TaskTypeTag);

			// The serializer must be initialized with the execution before any property can be
			// read from it.
			tTaskSerializer.Initialize(tTaskExecution);
            List<string> tStrList = tTaskSerializer.GetStringListProperty(tTaskPropertyDefinition);
            if(null == tStrList)
            {
                return false;
            }
            // The range is checked up front, so a bad index gives false rather than an exception.
            if(command.Index < 0 || tStrList.Count <= command.Index)
            {
                return false;
            }
            result.PropertyValue = tStrList[command.Index];
            m_log.DebugFormat("Property value: {0} found at index {1}", result.PropertyValue, command.Index);
            return true;
        }

        /// <summary>
        /// Inserts command.PropertyValue into the list. A negative Index appends. Otherwise
        /// List.Insert is used, where Index equal to Count also appends. With ["a","b"], Index -1
        /// gives ["a","b",v], Index 0 gives [v,"a","b"], and Index 5 throws
        /// ArgumentOutOfRangeException, which is caught and returns false before anything is
        /// written.
        /// </summary>
        bool newPropertyValue(QuadriModel model,
            HandleTaskDefinitionStringListPropertyCommand command)
        {
            Guid tTaskGuid = command.TaskGUID;
            QuadriTaskDefinition tTaskDefinition = 
                model.TaskTree.TaskIndex.FindTaskDefinition(tTaskGuid);
            if(null == tTaskDefinition)
            {
                return false;
            }

            TaskPropertyDefinition tTaskPropertyDefinition =
                this.getPropertyDefinition(tTaskDefinition, command);
            if(null == tTaskPropertyDefinition)
            {
                return false;
            }
            if(tTaskPropertyDefinition.Datatype != Core.TaskPropertyType.STRING_LIST)
            {
                return false;
            }
            QuadriTaskExecution tTaskExecution = tTaskDefinition.LastExecution;
            if(tTaskExecution == null)
            {
                return false;
            }

            GenericTaskSerializer tTaskSerializer = 
                new GenericTaskSerializer(tTaskDefinition.TaskTypeTag);

            tTaskSerializer.Initialize(tTaskExecution);
            List<string> tStrList = tTaskSerializer.GetStringListProperty(tTaskPropertyDefinition);
            try
            {
                if(null == tStrList)
                {
                    // A property with no list yet is treated as empty, so the first value can
                    // still be added.
                    tStrList = new List<string>();
                }
                if(command.Index < 0)
                {
                    tStrList.Add(command.PropertyValue);
                }
                else
                {
                    tStrList.Insert(command.Index, command.PropertyValue);
                }
                // Writing the list back through the serializer stores the change in the execution.
                tTaskSerializer.SetStringListProperty(tTaskPropertyDefinition, tStrList);
                m_log.Debug("New property value set.");
            }
            catch(System.ArgumentOutOfRangeException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Replaces the element at command.Index. The List indexer throws
        /// ArgumentOutOfRangeException for a negative index or one at or past Count; that exception
        /// is caught and gives false. When the property has no list, nothing is written.
        /// </summary>
        bool updatePropertyValue(QuadriModel model,
            HandleTaskDefinitionStringListPropertyCommand command)
        {
            Guid tTaskGuid = command.TaskGUID;
            QuadriTaskDefinition tTaskDefinition = 
                model.TaskTree.TaskIndex.FindTaskDefinition(tTaskGuid);
            if(null == tTaskDefinition)
            {
                return false;
            }

            TaskPropertyDefinition tTaskPropertyDefinition =
                this.getPropertyDefinition(tTaskDefinition, command);
            if(null == tTaskPropertyDefinition)
            {
                return false;
            }
            if(tTaskPropertyDefinition.Datatype != Core.TaskPropertyType.STRING_LIST)
            {
                return false;
            }
            QuadriTaskExecution tTaskExecution = tTaskDefinition.LastExecution;
            if(tTaskExecution == null)
            {
                return false;
            }

            GenericTaskSerializer tTaskSerializer = 
                new GenericTaskSerializer(tTaskDefinition.TaskTypeTag);

            tTaskSerializer.Initialize(tTaskExecution);
            List<string> tStrList = tTaskSerializer.GetStringListProperty(tTaskPropertyDefinition);
            try
            {
                if(null != tStrList)
                {
                    tStrList[command.Index] = command.PropertyValue;
                    tTaskSerializer.SetStringListProperty(tTaskPropertyDefinition, tStrList);                
                    m_log.Debug("Property value updated.");
                }
            }
            catch(System.ArgumentOutOfRangeException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes the element at command.Index after an explicit range check, and later elements
        /// move down one place. With ["a","b","c"], Index 1 leaves ["a","c"], and Index 3 returns
        /// false.
        /// </summary>
        bool deletePropertyValue(QuadriModel model,
            HandleTaskDefinitionStringListPropertyCommand command)
        {
			Guid tTaskGuid = command.TaskGUID;
			QuadriTaskDefinition tTaskDefinition =  model.TaskTree.TaskIndex.FindTaskDefinition(tTaskGuid);
            if(null == tTaskDefinition)
            {
                return false;
            }

			TaskPropertyDefinition tTaskPropertyDefinition =
                this.getPropertyDefinition(tTaskDefinition, command);

            if(null == tTaskPropertyDefinition)
            {
                return false;
            }

            if(tTaskPropertyDefinition.Datatype != Core.TaskPropertyType.STRING_LIST)
            {
                return false;
            }

            QuadriTaskExecution tTaskExecution = tTaskDefinition.LastExecution;
            if(tTaskExecution == null)
            {
                return false;
            }

            GenericTaskSerializer tTaskSerializer = 
                new GenericTaskSerializer(tTaskDefinition.TaskTypeTag);

            tTaskSerializer.Initialize(tTaskExecution);
            List<string> tStrList = tTaskSerializer.GetStringListProperty(tTaskPropertyDefinition);
            if(null == tStrList)
            {
                return false;
            }
            if(command.Index < 0 || tStrList.Count <= command.Index)
            {
                return false;
            }
            // Removal comes before the write-back, so the stored list holds one element fewer.
            tStrList.RemoveAt(command.Index);
            tTaskSerializer.SetStringListProperty(tTaskPropertyDefinition, tStrList);
            m_log.Debug("Property deleted.");
            return true;
        }
    }
}
