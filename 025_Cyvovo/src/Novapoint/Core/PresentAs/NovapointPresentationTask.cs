/*
 * Holds a presentation task's id, display name, stored task definition and numeric task type as
 * plain settable properties.
 */
using System;
using Cyvovo.Novapoint.Core.IO.TaskSerializers;

namespace Cyvovo.Novapoint.Core.PresentAs
{
    public class NovapointPresentationTask
    {
        public Guid Guid { get; set; }
        public string Name { get; set; }
        public QuadriTaskDefinition Task { get; set; }
        public int TaskTypeID { get; set; }
    }
}
