/*
 * Describes one presentation task to publish: its Guid, display name, task type ID and the
 * underlying QuadriTaskDefinition.
 */
using System;
using Cyvovo.Novapoint.Core;

namespace Cyvovo.Novapoint.Extensions.EasyAccess
{
    public class NovapointPresentationTask
    {
        public Guid Guid { get; set; }
        public string Name { get; set; }
        public QuadriTaskDefinition Task { get; set; }
        public int TaskTypeID { get; set; }
    }
}
